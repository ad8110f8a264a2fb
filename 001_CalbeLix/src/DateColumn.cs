/*
 * Shows a read-only column of dates for a Grid or a GridView. Each cell's value is parsed with
 * DateTime.Parse, formatted with StringFormat (and with Culture when it is set), and drawn in
 * ColumnFont over the row's background. A FormatMappingName column can change the text color
 * through a Color={hex} entry. An owner's ColumnPaintCtrl callback can change the text, font,
 * brush and format just before drawing. The constructors measure a sample date string to set the
 * preferred size, so the owner must already be on a form; header and width changes keep a minimum
 * width and save the width in the registry.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Microsoft.Win32;

namespace Dalrilin
{
    public class DateColumn : DataGridColumnStyle
    {
        public Grid grid;
        public GridView gridview;
        public int ListNumber;

        public Font ColumnFont;
        /// <summary>
        /// Preferred cell size, measured once from "9999-99-99" in ColumnFont with 2 pixels added
        /// to the width.
        /// </summary>
        Size colsize;
        private int MinWidth = 20;

        /// <summary>
        /// Passed to DateTime.ToString; a null or empty value gives the general date and time
        /// format.
        /// </summary>
        public string StringFormat;
        /// <summary>
        /// When null, the output is formatted with the current culture.
        /// </summary>
        public CultureInfo Culture;

        /// <summary>
        /// Horizontal alignment of the date text inside its rectangle.
        /// </summary>
        public StringAlignment StringAlignment;
        /// <summary>
        /// Left inset of the text rectangle, also taken off its width.
        /// </summary>
        public int CellPadding;

        public string FormatMappingName;

        /// <summary>
        /// Leaves the owner, font and colsize unset and wires no handlers, so GetPreferredSize
        /// returns an empty size.
        /// </summary>
        public DateColumn(PropertyDescriptor pcol)
        {
        }

        public DateColumn(Grid grid, Font font)
        {
            this.ColumnFont = font;
            this.grid = grid;

            // FindForm must return the hosting form, so this constructor only works once the grid
            // sits on a form; the Graphics object is released right after measuring.
            Graphics g = Graphics.FromHwnd(this.grid.FindForm().Handle);
            SizeF size = g.MeasureString("9999-99-99", ColumnFont);
            g.Dispose();
            // Example: a sample measuring 70.6 by 13.2 gives colsize 72 by 13, because each side
            // is truncated before 2 is added to the width.
            colsize = new Size((int)size.Width + 2, (int)size.Height);

            this.WidthChanged += new EventHandler(CheckWidth);
            this.HeaderTextChanged += new EventHandler(CalcMinWidth);
        }

        public DateColumn(GridView grid, Font font)
        {
            this.ColumnFont = font;
            this.gridview = grid;

            // Same measurement as the Grid constructor, made against the GridView's form.
            Graphics g = Graphics.FromHwnd(gridview.FindForm().Handle);
            SizeF size = g.MeasureString("9999-99-99", ColumnFont);
            g.Dispose();
            colsize = new Size((int)size.Width + 2, (int)size.Height);

            this.WidthChanged += new EventHandler(CheckWidth);
            this.HeaderTextChanged += new EventHandler(CalcMinWidth);
        }

        protected override void Abort(int RowNum)
        {
        }

        protected override bool Commit(CurrencyManager DataSource, int RowNum)
        {
            return true;
        }

        protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible)
        {
        }

        /// <summary>
        /// Row height comes from the owner so date rows match the other columns; it is 12 pixels
        /// with no owner.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            if (grid != null)
            {
                return grid.RowHeight;
            }

            if (gridview != null)
            {
                return gridview.RowHeight;
            }

            return 12;
        }

        protected override int GetPreferredHeight(Graphics g, object Value)
        {
            return GetMinimumHeight();
        }

        /// <summary>
        /// Every value gets the same size, measured in the constructor.
        /// </summary>
        protected override Size GetPreferredSize(Graphics g, object Value)
        {
            return colsize;
        }

        private void PrintDate(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            bool Selected = false;
            SolidBrush ForeBrush;
            SolidBrush fillBrush;

            // A row is selected only when the owner allows selection and the row is the current
            // cell's row; gridview is consulted only when grid is null.
            if (grid != null)
            {
                if (grid.Selectable == true)
                {
                    if (RowNum == grid.CurrentCell.RowNumber)
                    {
                        Selected = true;
                    }
                }
            }
            else if (gridview != null)
            {
                if (gridview.Selectable == true)
                {
                    if (RowNum == gridview.CurrentCell.RowNumber)
                    {
                        Selected = true;
                    }
                }
            }

            // Selected rows use the selection colors for both text and fill; other rows use the
            // table's fore color, with odd rows on the alternating back color.
            if (Selected == true)
            {
                ForeBrush = new SolidBrush(DataGridTableStyle.SelectionForeColor);
                fillBrush = new SolidBrush(DataGridTableStyle.SelectionBackColor);
            }
            else
            {
                ForeBrush = new SolidBrush(DataGridTableStyle.ForeColor);
                if ((RowNum & 1) == 1)
                {
                    fillBrush = new SolidBrush(DataGridTableStyle.AlternatingBackColor);
                }
                else
                {
                    fillBrush = new SolidBrush(DataGridTableStyle.BackColor);
                }
            }

            g.FillRectangle(fillBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            fillBrush.Dispose();
            Object ob;

            // The value comes from the bound column, else from the GridView's dataView at
            // ListNumber, else it is null; there is no lookup in a Grid's dataView here.
            try
            {
                ob = GetColumnValueAtRow(Source, RowNum);
            }
            catch (Exception)
            {
                try
                {
                    ob = gridview.dataView[RowNum][this.ListNumber];
                }
                catch
                {
                    ob = null;
                }
            }

            // Check the FormatMappingCOlumn for color code
            if (!String.IsNullOrEmpty(FormatMappingName))
            {
                try
                {
                    // The mapping is always read from the GridView's dataView; when there is no
                    // GridView the lookup throws, the catch ignores it and the default text color
                    // stays.
                    string format = gridview.dataView[RowNum][FormatMappingName].ToString();

                    string key = "Color={";
                    if (format.Contains(key) == true)
                    {
                        // Example: "Color={#FF8000}" yields hexcolor "#FF8000" and hex 0xFF8000,
                        // which is forced opaque; eight digits such as "80FF8000" keep their own
                        // alpha byte.
                        int keybegin = format.IndexOf(key) + key.Length;
                        int length = format.IndexOf("}", keybegin);
                        string hexcolor = format.Substring(keybegin, length - keybegin).Trim();
                        int hex = int.Parse(hexcolor.Replace("#", ""), NumberStyles.HexNumber);
                        if (hexcolor.Replace("#", "").Length <= 6) hex |= unchecked((int)0xFF000000); // no alpha given: opaque
                        Color color = Color.FromArgb(hex);
                        // Replaces the fore brush chosen above; the plain drawing path keeps this
                        // color on selected rows, while both callback paths switch to the
                        // selection color after the callback.
                        ForeBrush = new SolidBrush(color);
                    }
                }
                catch (Exception)
                {
                }
            }


            if (ob != null && ob != DBNull.Value)
            {
                string s;

                // DateTime.Parse reads the stored text with the current culture and Culture only
                // shapes the output; text that cannot be parsed throws out of this method.
                if (Culture != null)
                {
                    DateTime dt = DateTime.Parse(ob.ToString());
                    s = dt.ToString(StringFormat, Culture);
                }
                else
                {
                    s = DateTime.Parse(ob.ToString()).ToString(StringFormat);
                }

                // Only the horizontal alignment is set; vertical placement keeps the StringFormat
                // default.
                StringFormat form = new StringFormat();
                form.Alignment = StringAlignment;

                // Example: X 10, Width 80 and CellPadding 3 give a text rectangle that starts at
                // 13 and is 77 wide.
                RectangleF rect = new RectangleF(
                    Bounds.X + this.CellPadding,
                    Bounds.Y,
                    Bounds.Width - this.CellPadding,
                    Bounds.Height);

                // A Grid callback is used ahead of a GridView one; the callback gets the formatted
                // text, font, brush, format and the row's item array, and may replace any of them
                // before drawing.
                if (grid != null && grid.ColumnPaintCtrl != null)
                {
                    // arguments for printing humbers in Callback control
                    Grid.ColumnPaintCtrlArgs args = new Grid.ColumnPaintCtrlArgs();
                    args.strval = s;
                    args.font = this.ColumnFont;
                    args.draw = ForeBrush;
                    args.format = form;
                    args.data = grid.dataView[RowNum].Row.ItemArray;
                    // Column metadata for Grid callbacks comes from the Grid's Connection at
                    // ListNumber; GridView callbacks get this column style instead.
                    args.column = grid.Connection.Columns[this.ListNumber];
                    args.grid = grid;

                    // calling CallBack function
                    grid.ColumnPaintCtrl(this, args);

                    // drawing string
                    if (Selected == true)
                    {
                        // The selection color replaces whatever brush the callback chose, so
                        // selected rows in this path draw in the selection fore color.
                        args.draw = new SolidBrush(DataGridTableStyle.SelectionForeColor);
                    }

                    g.DrawString(args.strval, args.font, args.draw, rect, args.format);
                }
                else if (gridview != null && gridview.ColumnPaintCtrl != null)
                {
                    // arguments for printing humbers in Callback control
                    GridView.ColumnPaintCtrlArgs args = new GridView.ColumnPaintCtrlArgs();
                    args.strval = s;
                    args.font = this.ColumnFont;
                    args.draw = ForeBrush;
                    args.format = form;
                    args.data = gridview.dataView[RowNum].Row.ItemArray;
                    args.grid = gridview;
                    args.style = this;

                    // calling CallBack function
                    gridview.ColumnPaintCtrl(this, args);

                    // drawing string
                    if (Selected == true)
                    {
                        // Same rule as the Grid path: selection fore color overrides the
                        // callback's brush.
                        args.draw = new SolidBrush(DataGridTableStyle.SelectionForeColor);
                    }

                    g.DrawString(args.strval, args.font, args.draw, rect, args.format);
                }
                else
                {
                    // With no callback, the text is drawn in the column font with the current fore
                    // brush, mapped or default.
                    g.DrawString(s, ColumnFont, ForeBrush, rect, form);
                }
                form.Dispose();
            }
            // Disposed on every path, including cells with no value.
            ForeBrush.Dispose();
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            PrintDate(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Boolean AlignToRight)
        {
            PrintDate(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, Boolean AlignToRight)
        {
            PrintDate(g, Bounds, Source, RowNum);
        }


        /// <summary>
        /// Raises the width to MinWidth when it is smaller, then stores the width for each owner
        /// that has a non-empty prefs path, with the header text as the value name.
        /// </summary>
        private void CheckWidth(object sender, EventArgs e)
        {
            if (this.Width < MinWidth)
            {
                this.Width = MinWidth;
            }

            if (grid != null && grid.RegisterPrefsPath != null && grid.RegisterPrefsPath != "")
            {
                RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(grid.RegisterPrefsPath);
                registryKey.SetValue(this.HeaderText, this.Width);
                registryKey.Close();
            }

            if (gridview != null && gridview.RegisterPrefsPath != null && gridview.RegisterPrefsPath != "")
            {
                RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(gridview.RegisterPrefsPath);
                registryKey.SetValue(this.HeaderText, this.Width);
                registryKey.Close();
            }
        }

        /// <summary>
        /// The lower limit becomes the header text's width in ColumnFont, truncated, with 20 pixels
        /// as the floor; for example, a header measuring 54.7 gives 54 and one measuring 12 gives
        /// 20.
        /// </summary>
        private void CalcMinWidth(object sender, EventArgs e)
        {
            Graphics g;
            SizeF size;

            if (grid != null)
            {
                g = Graphics.FromHwnd(grid.FindForm().Handle);
                size = g.MeasureString(this.HeaderText, ColumnFont);
                g.Dispose();
            }
            else if (gridview != null)
            {
                g = Graphics.FromHwnd(gridview.FindForm().Handle);
                size = g.MeasureString(this.HeaderText, ColumnFont);
                g.Dispose();
            }
            else
            {
                size = new SizeF(20, 12);
            }

            if (size.Width < 20)
            {
                MinWidth = 20;
            }
            else
            {
                MinWidth = (int)size.Width;
            }
        }
    }
}
