/*
 * Each instance holds a display text and up to two arbitrary values for a combo box entry.
 * ToString returns only the text, so a ComboBox without a DisplayMember shows the text and keeps
 * both values hidden. DataInterface.SelectItem finds an entry by comparing the string form of
 * Value.
 */
namespace RuchTowarow
{
    /// <summary>
    /// Zapewnia dodanie elementu do pudla combobox w postaci tekstu i wartości.
    /// </summary>
    public class ComboItem
    {
        private object _Value;
        private object _Value2;
        private string _Text = string.Empty;

        public ComboItem() { }

        public ComboItem(string text)
        {
            _Text = text;
        }

        public ComboItem(string text, object val)
        {
            _Text = text;
            _Value = val;
        }

        public ComboItem(string text, object val, object val2)
        {
            _Text = text;
            _Value = val;
            _Value2 = val2;
        }


        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }


        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public object Value2
        {
            get { return _Value2; }
            set { _Value2 = value; }
        }


        /// <summary>
        /// An item built with the parameterless constructor shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return _Text;
        }
    }
}
