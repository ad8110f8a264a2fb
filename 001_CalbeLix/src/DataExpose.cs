/*
 * Three adapters move one column value between a data row and a WinForms control. TextExpose
 * serves text controls and check boxes, EnumExpose serves combo boxes, and DateExpose serves date
 * pickers. SetValue turns null or DBNull into the control's empty state. GetValue turns that empty
 * state back into null and otherwise converts to the requested ValueType. Editable and Visible
 * pass straight through to the wrapped control.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Dalrilin
{
	/// <summary>
	/// Wartość kolumny w tekście kontrolki (TextBox, Label) albo w stanie CheckBoxa
	/// </summary>
	public class TextExpose : DataExpose
	{
		public Control mText;
		/// <summary>
		/// Text shown for a null value; when it is not empty, GetValue reads that exact text back
		/// as null, so with "-" a field showing "-" yields null.
		/// </summary>
		public string NullValue = "";
		/// <summary>
		/// Holds either a composite format containing '{' (used with string.Format) or a bare
		/// specifier such as "N2" (passed to IFormattable.ToString and, for DateTime, to
		/// ParseExact).
		/// </summary>
		public string StringFormat;
		Regex filter;

		public TextExpose(Control DataView)
		{
			mText = DataView;
		}

		/// <summary>
		/// Every call hooks one more KeyPress handler. The regex is tested against one character at
		/// a time, so "[0-9]" lets digits through and swallows letters.
		/// </summary>
		public void SetFilter(string pattern)
		{
			filter = new Regex(pattern);
			mText.KeyPress += new KeyPressEventHandler(FilterKeyPress);
		}

		void FilterKeyPress(object sender, KeyPressEventArgs e)
		{
			// Control keys such as Backspace always pass; setting Handled drops the typed
			// character.
			if (!Char.IsControl(e.KeyChar) && !filter.IsMatch(e.KeyChar.ToString()))
				e.Handled = true;
		}

		public void SetValue(object data, Type ValueType)
		{
			if (mText is CheckBox)
			{
				((CheckBox) mText).Checked = data != null && data != DBNull.Value && Convert.ToBoolean(data);
				return;
			}
			if (data == null || data == DBNull.Value)
				mText.Text = NullValue;
			else if (StringFormat == null)
				mText.Text = data.ToString();
			else if (StringFormat.IndexOf('{') >= 0)
				mText.Text = string.Format(StringFormat, data);
			else if (data is IFormattable)
				mText.Text = ((IFormattable) data).ToString(StringFormat, null);
			else
				mText.Text = data.ToString();
		}

		/// <summary>
		/// For strings, empty text comes back as "" rather than null unless it equals a non-empty
		/// NullValue; for other types, whitespace-only text is null.
		/// </summary>
		public object GetValue(Type ValueType)
		{
			if (mText is CheckBox)
				return Convert.ChangeType(((CheckBox) mText).Checked, ValueType);
			string text = mText.Text;
			if (ValueType == typeof(string))
				return (text == NullValue && NullValue != "") ? null : text;
			if (text.Trim() == "" || text == NullValue)
				return null;
			try
			{
				if (ValueType == typeof(DateTime) && StringFormat != null && StringFormat.IndexOf('{') < 0)
					return DateTime.ParseExact(text, StringFormat, null);
				if (ValueType == typeof(decimal) || ValueType == typeof(double) || ValueType == typeof(float))
					return Convert.ChangeType(decimal.Parse(text, NumberStyles.Any), ValueType);
				return Convert.ChangeType(text, ValueType);
			}
			catch (FormatException)
			{
				return null;
			}
			catch (OverflowException)
			{
				return null;
			}
		}

		public bool Editable
		{
			// TextBoxBase controls are toggled through ReadOnly, so their text stays selectable;
			// other controls are disabled.
			get { return (mText is TextBoxBase) ? !((TextBoxBase) mText).ReadOnly : mText.Enabled; }
			set
			{
				if (mText is TextBoxBase)
					((TextBoxBase) mText).ReadOnly = !value;
				else
					mText.Enabled = value;
			}
		}

		public bool Visible
		{
			get { return mText.Visible; }
			set { mText.Visible = value; }
		}
	}

	/// <summary>
	/// Pozycja ComboBoxa: indeks dla wyliczeń, tekst dla napisów, wybrany identyfikator dla kolumny relacji
	/// </summary>
	public class EnumExpose : DataExpose
	{
		ComboBox combo;

		public EnumExpose(ComboBox DataView)
		{
			combo = DataView;
		}

		/// <summary>
		/// A string is matched by exact item text, and a miss gives index -1, which clears the
		/// selection; a long goes through SelectedValue; any other type is taken as the item index.
		/// </summary>
		public void SetValue(object data, Type ValueType)
		{
			if (data == null || data == DBNull.Value)
				combo.SelectedIndex = -1;
			else if (ValueType == typeof(string))
				combo.SelectedIndex = combo.FindStringExact(data.ToString());
			else if (ValueType == typeof(long))
				combo.SelectedValue = data;
			else
				combo.SelectedIndex = Convert.ToInt32(data);
		}

		public object GetValue(Type ValueType)
		{
			if (combo.SelectedIndex < 0)
				return null;
			if (ValueType == typeof(string))
				return combo.Text;
			if (ValueType == typeof(long))
				return combo.SelectedValue == null ? null : (object) Convert.ToInt64(combo.SelectedValue);
			// For example, index 2 with ValueType int returns 2.
			return Convert.ChangeType(combo.SelectedIndex, ValueType);
		}

		public bool Editable
		{
			get { return combo.Enabled; }
			set { combo.Enabled = value; }
		}

		public bool Visible
		{
			get { return combo.Visible; }
			set { combo.Visible = value; }
		}
	}

	/// <summary>
	/// Data w DateTimePickerze; pusta wartość to odznaczone pole wyboru
	/// </summary>
	public class DateExpose : DataExpose
	{
		DateTimePicker picker;

		public DateExpose(DateTimePicker DataView)
		{
			picker = DataView;
		}

		public void SetValue(object data, Type ValueType)
		{
			if (data == null || data == DBNull.Value)
			{
				// On null the picker shows today's date but unchecked, and only the check state
				// marks the value as empty.
				picker.Value = DateTime.Today;
				picker.Checked = false;
				return;
			}
			picker.Value = Convert.ToDateTime(data);
			picker.Checked = true;
		}

		public object GetValue(Type ValueType)
		{
			// Without ShowCheckBox the check state is ignored, so a value stored as null comes
			// back as today's date.
			if (picker.ShowCheckBox && !picker.Checked)
				return null;
			return picker.Value;
		}

		public bool Editable
		{
			get { return picker.Enabled; }
			set { picker.Enabled = value; }
		}

		public bool Visible
		{
			get { return picker.Visible; }
			set { picker.Visible = value; }
		}
	}
}
