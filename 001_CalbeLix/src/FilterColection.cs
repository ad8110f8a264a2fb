/*
 * Keeps Filter objects for one DataView and combines their expressions into its RowFilter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Dalrilin
{
	public class FilterColection : CollectionBase
	{
		public DataView mother;

		public FilterColection(DataView mother)
		{
			this.mother = mother;
		}

		public virtual Filter Add()
		{
			Filter op = new Filter(this);

			List.Add(op);

			return op;
		}

		/// <summary>
		/// Example: filters "A=1", "" and "B&gt;2" give "(A=1) AND (B&gt;2)"; if no filter is
		/// non-empty, RowFilter is cleared.
		/// </summary>
		public void Rebuild()
		{
			string filterstr = "";
			foreach(Filter filter in this)
			{
				string fs = filter.FilterString;
				if (fs != null && fs != "")
				{
					if (filterstr != "")
						filterstr += " AND ";

					filterstr += "(" + fs + ")";
				}
			}

			mother.RowFilter = filterstr;
		}
	}
}
