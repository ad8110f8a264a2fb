/*
 * Static event handlers meant to be attached to TextBox events, so each one casts sender to
 * TextBox and throws for any other control. Enter selects the whole text. The KeyPress handlers
 * filter keys as they are typed. The Leave handlers check the text that ended up in the box and
 * either normalise it or clear it. Long_ and Double_ handlers work in pairs: KeyPress limits the
 * typing and Leave catches what the key filter could not. TrimAll is a separate helper for
 * strings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;




namespace RuchTowarow
{
    public class ControlTools
    {
        /// <summary>
        /// Selecting everything on entry means the first typed key replaces the old value.
        /// </summary>
        public static void TextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).Select(0, ((TextBox)sender).Text.Length);
        }

        /// <summary>
        /// Marks the characters %, ', ; and [ as handled so they never reach the box, and lets
        /// every other key through.
        /// </summary>
        public static void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool handle = false;
            switch (e.KeyChar)
            {
                case '%':
                case '\'':
                case ';':
                case '[':
                    handle = true;
                    break;
            }
            e.Handled = handle;
        }


        public static void Long_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool handle = false;
            // Allows only digits and backspace (char 8). For example, '-' (below '0') or a letter
            // (above '9') is swallowed, as are control keys such as Ctrl+V.
            if ((e.KeyChar < '0' && e.KeyChar != (char)8) || e.KeyChar > '9')
                handle = true;
            e.Handled = handle;
        }

        /// <summary>
        /// The trimmed text is kept only if int.TryParse accepts it and is cleared otherwise, so
        /// the box ends up empty or holding an integer. Empty text stays empty.
        /// </summary>
        public static void Long_Leave(object sender, EventArgs e)
        {
            string text = ((TextBox)sender).Text;
            int value = 0;
            text = text.Trim();
            if (text.Length > 0)
            {
                if (!int.TryParse(text, out value))
                    text = "";
            }
            ((TextBox)sender).Text = text;
        }

        /// <summary>
        /// A parsed number is rounded to two decimals and written back in the current culture's
        /// format. For example, " 3,14159 " becomes 3,14 under a comma-decimal culture. Text that
        /// does not parse clears the box.
        /// </summary>
        public static void Double_Leave(object sender, EventArgs e)
        {
            string text = ((TextBox)sender).Text;
            double value = 0;
            text = text.Trim();
            if (text.Length > 0)
            {
                if (!double.TryParse(text, out value))
                    text = "";
                else
                    text = Math.Round(value, 2).ToString();
            }
            ((TextBox)sender).Text = text;
        }

        public static void Double_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool handle = false;
            // The checks below look at the whole current text and ignore the caret position and
            // any selection.
            string text = ((TextBox)sender).Text.Trim();
            double x = 0;
            switch (e.KeyChar)
            {
                // A dot is accepted only when there is no comma yet and the text is empty or
                // parses as a number. It is then turned into a comma, so both keys insert the same
                // separator.
                case '.':
                    {
                        if (text.IndexOf(',') < 0)
                        {
                            if (text.Length > 0 && !double.TryParse(text, out x))
                                handle = true;
                            else
                                e.KeyChar = ',';
                        }
                        else
                            handle = true;

                        break;
                    }
                case ',':
                    {
                        // A comma is swallowed if the text already has one, or if non-empty text
                        // does not parse.
                        if (text.IndexOf(',') < 0)
                        {
                            if (text.Length > 0)
                            {
                                if (!double.TryParse(text, out x))
                                    handle = true;
                            }
                        }
                        else
                            handle = true;
                        break;
                    }
                default:
                    {
                        // Outside the separators only digits and backspace pass. A minus sign is
                        // swallowed here just as in Long_KeyPress.
                        if ((e.KeyChar < '0' && e.KeyChar != (char)8) || e.KeyChar > '9')
                            handle = true;
                        break;
                    }
            }
            e.Handled = handle;
        }



        /// <summary>
        /// Copies every character except Unicode separators, which include ordinary and
        /// non-breaking spaces and line and paragraph separators. For example, "1 234,5" gives
        /// "1234,5"; tabs are not separators and stay.
        /// </summary>
        public static string TrimAll(string tekst)
        {
            string result = "";
            for (int i = 0; i < tekst.Length; i++)
            {
                if (!char.IsSeparator(tekst, i))
                {
                    result = result + tekst[i];
                }
            }
            return result;
        }
    }


}
