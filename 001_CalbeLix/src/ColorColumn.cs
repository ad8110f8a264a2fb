/*
 * Draws a column of color swatches for a Grid or a GridView. Every cell is first filled with its
 * row's background, and a row that has a value also gets a 20-pixel-wide box in the color that
 * value encodes as a 32-bit ARGB integer. All three Paint overloads go to PrintColor, which
 * ignores the brushes and alignment passed in and takes its colors from the table style. Edit does
 * nothing and Commit always returns true, so the column only displays values. Width changes are
 * held at MinWidth or more and, when the owner has a RegisterPrefsPath, stored in the current
 * user's registry under the header text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.Globalization;

namespace Dalrilin
{
    public class ColorColumn : DataGridColumnStyle
    {
        /// <summary>
        /// Each owner constructor sets only one of grid and gridview; GetMinimumHeight and the
        /// selection check look at grid first.
        /// </summary>
        public Grid grid;
        public GridView gridview;
        /// <summary>
        /// Column index for the fallback lookups in an owner's dataView, used when
        /// GetColumnValueAtRow throws.
        /// </summary>
        public int ListNumber;

        /// <summary>
        /// Lower limit that CheckWidth enforces; CalcMinWidth sets it again whenever the header
        /// text changes.
        /// </summary>
        private int MinWidth = 20;

        /// <summary>
        /// Subtracted from the cell width before the swatch is centred.
        /// </summary>
        public int CellPadding;

        /// <summary>
        /// Name of a column in the GridView's dataView that may hold a Color={...} entry; it is
        /// only read when non-empty.
        /// </summary>
        public string FormatMappingName;

        /// <summary>
        /// Sets neither owner and wires no width handlers, so row height falls back to 12 pixels.
        /// </summary>
        public ColorColumn(PropertyDescriptor pcol)
        {
        }

        public ColorColumn(Grid grid)
        {
            this.grid = grid;

            Init();
        }

        public ColorColumn(GridView grid)
        {
            this.gridview = grid;

            Init();
        }

        /// <summary>
        /// Both owner constructors call this to hook width clamping and the minimum-width
        /// recalculation.
        /// </summary>
        void Init()
        {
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
        /// Row height comes from the owner so the swatch rows line up with the other columns; it is
        /// 12 pixels when neither owner is set.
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
        /// Preferred width is the fixed 20-pixel swatch width.
        /// </summary>
        protected override Size GetPreferredSize(Graphics g, object Value)
        {
            return new Size(20, GetMinimumHeight());
        }

        private void PrintColor(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            bool Selected = false;
            SolidBrush fillBrush;

            // A row counts as selected only when the owner allows selection and the row is the
            // current cell's row; gridview is checked only when grid is null.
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

            if (Selected == true)
            {
                fillBrush = new SolidBrush(DataGridTableStyle.SelectionBackColor);
            }
            else
            {
                // Unselected odd rows get the alternating back color, for example row 3, while row
                // 4 gets the plain back color.
                if ((RowNum & 1) == 1)
                {
                    fillBrush = new SolidBrush(DataGridTableStyle.AlternatingBackColor);
                }
                else
                {
                    fillBrush = new SolidBrush(DataGridTableStyle.BackColor);
                }
            }

            // The background is filled before the value is read, so a cell with no value still
            // shows its row color.
            g.FillRectangle(fillBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            fillBrush.Dispose();

            Object ob;

            // The value is tried in three places in turn: the bound column, the Grid's dataView,
            // then the GridView's; each failure, including a null owner, falls through to the
            // next, and the last failure leaves null.
            try
            {
                ob = GetColumnValueAtRow(Source, RowNum);
            }
            catch (Exception)
            {
                try
                {
                    ob = grid.dataView[RowNum][this.ListNumber];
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
            }

            // Check the FormatMappingCOlumn for color code
            if (!String.IsNullOrEmpty(FormatMappingName))
            {
                try
                {
                    string format = gridview.dataView[RowNum][FormatMappingName].ToString();

                    string key = "Color={";
                    if (format.Contains(key) == true)
                    {
                        // Example: "Size=2;Color={#00FF00}" gives keybegin just past the brace,
                        // hexcolor "#00FF00" and hex 0x00FF00; a missing closing brace makes
                        // Substring throw, and the empty catch swallows it.
                        int keybegin = format.IndexOf(key) + key.Length;
                        int length = format.IndexOf("}", keybegin);
                        string hexcolor = format.Substring(keybegin, length - keybegin).Trim();
                        int hex = int.Parse(hexcolor.Replace("#", ""), NumberStyles.HexNumber);
                        Color color = Color.FromArgb(hex);
                        new SolidBrush(color);
                    }
                }
                catch (Exception)
                {
                }
            }


            // Paint colors
            if (ob != null && ob != DBNull.Value)
            {
                int colorvalue = 0;

                // Text that is not an integer leaves colorvalue at 0 and is painted with
                // Color.FromArgb(0); a stored -65536 (0xFFFF0000) paints opaque red.
                int.TryParse(ob.ToString(), out colorvalue);

                SolidBrush colorBrush = new SolidBrush(Color.FromArgb(colorvalue));

                // Swatch is centred in the padded width, for example Bounds.X 100, Width 60 and
                // CellPadding 4 give 100 + 28 - 10 = 118, so the box spans 118 to 138, with one
                // pixel above it and two below.
                RectangleF rect = new RectangleF(
                    Bounds.X + (Bounds.Width - this.CellPadding) / 2 - 10,
                    Bounds.Y + 1,
                    20,
                    Bounds.Height - 3);

                g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
                g.FillRectangle(colorBrush, rect.X, rect.Y, rect.Width, rect.Height);
                colorBrush.Dispose();
            }
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            PrintColor(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Boolean AlignToRight)
        {
            PrintColor(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, Boolean AlignToRight)
        {
            PrintColor(g, Bounds, Source, RowNum);
        }


        /// <summary>
        /// Raises the width to MinWidth when it is smaller, then saves the width for each owner
        /// that has a non-empty prefs path.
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
                // The registry value is named after the header text, so columns with the same
                // header under one path share one stored width.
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
        /// The size used here is fixed at 20 by 12, so MinWidth always becomes 20 and does not
        /// depend on the header text.
        /// </summary>
        private void CalcMinWidth(object sender, EventArgs e)
        {
            SizeF size = new SizeF(20, 12);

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
