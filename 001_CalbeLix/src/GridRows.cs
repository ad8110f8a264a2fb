/*
 * Stores one RowState per grid row in an array that can grow, shrink and have ranges set.
 */
using System;

namespace Dalrilin
{
	public class GridRows
	{
		public RowState[] State;

		public int Count 
		{
			get
			{
				return State.Length;
			}
		}

		public GridRows(int Count)
		{
			State = new RowState[Count];
		}

		/// <summary>
		/// Copies the first min(old, new) entries; added slots hold RowState's default, so going
		/// from 3 to 5 keeps 3 and adds 2.
		/// </summary>
		public void Resize(int NewSize)
		{
			int rowsize = State.Length;
			if (NewSize < State.Length)
			{
				rowsize = NewSize;
			}

			RowState[] newState = new RowState[NewSize];
			for (int i = 0; i < rowsize; i++)
			{
				newState[i] = State[i];
			}

			State = newState;
		}

		public void Add(RowState NewState)
		{
			int index = State.Length;
			Resize(index + 1);
			State[index] = NewState;
		}

		/// <summary>
		/// The range is inclusive; a start past the end does nothing, and an end past it is clamped
		/// to the last row.
		/// </summary>
		public void SetState(RowState NewState, int StartIndex, Int32 EndIndex)
		{
			if (StartIndex >= State.Length)
			{
				return;
			}

			if (EndIndex >= State.Length)
			{
				EndIndex = State.Length - 1;
			}

			for (int i = StartIndex; i <= EndIndex; i++)
			{
				State[i] = NewState;
			}
		}

		public void SetState(RowState NewState)
		{
			SetState(NewState, 0, State.Length);
		}
	}
}
