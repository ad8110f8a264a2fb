/*
 * Shows one image per row in a Grid or GridView column, chosen from an ImageList by the row's
 * integer value. Init sizes the column to the widest and tallest image in the list, and that size
 * is both the preferred size and the minimum row height. Each Paint overload calls DrawImage,
 * which fills the row background, turns the value into an index, then places the image inside the
 * padded cell. The image is centred vertically and aligned horizontally by ImageAlignment, and
 * clipped when the cell is smaller. Width changes are held at a minimum derived from the header
 * and image widths and saved in the registry when the owner gives a path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace Dalrilin
{
    public class ImageColumn : DataGridColumnStyle
    {
        public Grid grid;
        public GridView gridview;
        public int ListNumber;

        /// <summary>
        /// Largest image width and height found by Init; 0 by 0 for an empty list.
        /// </summary>
        private Size colsize;
        private int MinWidth = 20;

        /// <summary>
        /// Near, Center or Far placement, used only when the image is narrower than the padded
        /// cell.
        /// </summary>
        public StringAlignment ImageAlignment;
        /// <summary>
        /// Inset taken from both the left and right sides of the cell.
        /// </summary>
        public int CellPadding;

        public ImageList Images;

        public string FormatMappingName;

        /// <summary>
        /// Leaves Images null and wires no handlers.
        /// </summary>
        public ImageColumn(PropertyDescriptor pcol)
        {
        }

        public ImageColumn(Grid grid, ImageList images)
        {
            this.grid = grid;
            Init(images);
        }

        public ImageColumn(GridView grid, ImageList images)
        {
            this.gridview = grid;
            Init(images);
        }

        /// <summary>
        /// Reads Images.Images directly, so the list passed to a constructor must not be null.
        /// </summary>
        void Init(ImageList images)
        {
            this.Images = images;

            int width = 0;
            int height = 0;

            // Width and height maxima are taken separately, so images of 16x32 and 32x16 give a
            // 32x32 column size.
            for (int i = 0; i < Images.Images.Count; i++)
            {
                if (width < Images.Images[i].Width)
                {
                    width = Images.Images[i].Width;
                }

                if (height < Images.Images[i].Height)
                {
                    height = Images.Images[i].Height;
                }
            }

            this.colsize = new Size(width, height);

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
        /// Row height follows the tallest image, not the owner's row height as in the text columns.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            return colsize.Height;
        }

        protected override int GetPreferredHeight(Graphics g, object Value)
        {
            return GetMinimumHeight();
        }

        protected override Size GetPreferredSize(Graphics g, object Value)
        {
            return colsize;
        }

        private void DrawImage(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            bool Selected = false;
            SolidBrush fillBrush;

            // A row is selected only when the owner allows selection and the row is the current
            // cell's row; gridview is checked only when grid is null.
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
                if ((RowNum & 1) == 1)
                {
                    fillBrush = new SolidBrush(DataGridTableStyle.AlternatingBackColor);
                }
                else
                {
                    fillBrush = new SolidBrush(DataGridTableStyle.BackColor);
                }
            }

            // The background is filled first, so a cell with no value or an unknown value type
            // still shows its row color.
            g.FillRectangle(fillBrush, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
            fillBrush.Dispose();

            Object ob;

            // The value comes from the bound column, else the GridView's dataView at ListNumber,
            // else it is null.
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

            if (ob != null && ob != DBNull.Value)
            {
                // Find the image
                int index = 0;
                // The index depends on the value's runtime type: Int16 and Int32 are used as they
                // are and Int64 is narrowed to Int32; any other type shows a message box and
                // leaves only the background.
                switch (ob.GetType().ToString())
                {
                    case "System.Int16":
                        index = (Int16)ob;
                        break;
                    case "System.Int32":
                        index = (Int32)ob;
                        break;
                    case "System.Int64":
                        index = (Int32)(Int64)ob;
                        break;
                    default:
                        MessageBox.Show("Unknown type of number in ImageColumn");
                        return;
                }

                // An index outside the list throws DalrilinException from inside painting, with
                // the column's header text in the message.
                if (index < 0 || index >= Images.Images.Count)
                {
                    throw new DalrilinException("Images index in column " + this.HeaderText + " is out of range");
                }

                // Horizontal space is the cell minus CellPadding on each side; for example, X 0,
                // Width 50 and padding 5 give x 5 and width 40.
                int x = Bounds.X + this.CellPadding;
                int width = Bounds.Width - 2 * this.CellPadding;

                int y = Bounds.Y;
                int height = Bounds.Height;

                int xpos = x;
                int ypos = y;

                int iwidth = Images.Images[index].Width;
                int iheight = Images.Images[index].Height;

                // An image taller than the cell is cut to the cell height from its top edge; a
                // shorter one is centred, so a 16-pixel image in a 20-pixel cell starts 2 pixels
                // down.
                if (height < iheight)
                {
                    iheight = height;
                }
                else
                {
                    ypos = y + (height - iheight) / 2;
                }

                // A wider image is cut to the padded width and starts at x; otherwise Near keeps
                // x, Center puts a 16-pixel image at 5 + (40 - 16) / 2 = 17, and Far at 5 + 40 -
                // 16 = 29.
                if (width < iwidth)
                {
                    iwidth = width;
                }
                else if (this.ImageAlignment == StringAlignment.Center)
                {
                    xpos = x + (width - iwidth) / 2;
                }
                else if (this.ImageAlignment == StringAlignment.Far)
                {
                    xpos = x + width - iwidth;
                }

                // The image keeps its natural size; the rectangle only sets its position and
                // clipping.
                g.DrawImageUnscaledAndClipped(Images.Images[index], new Rectangle(xpos, ypos, iwidth, iheight));

            }
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum)
        {
            DrawImage(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Boolean AlignToRight)
        {
            DrawImage(g, Bounds, Source, RowNum);
        }

        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, Boolean AlignToRight)
        {
            DrawImage(g, Bounds, Source, RowNum);
        }


        /// <summary>
        /// Raises the width to MinWidth when it is smaller, then saves the width for each owner
        /// that has a non-empty prefs path, named by the header text.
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
        /// Measures the header in the owner's font, not in a column font.
        /// </summary>
        private void CalcMinWidth(object sender, EventArgs e)
        {
            Graphics g;
            SizeF size;

            if (grid != null)
            {
                g = Graphics.FromHwnd(grid.FindForm().Handle);
                size = g.MeasureString(this.HeaderText, grid.Font);
                g.Dispose();
            }
            else if (gridview != null)
            {
                g = Graphics.FromHwnd(gridview.FindForm().Handle);
                size = g.MeasureString(this.HeaderText, gridview.Font);
                g.Dispose();
            }
            else
            {
                size = new SizeF(20, 12);
            }

            // A header narrower than 20 pixels gives 20 even when the images are wider. Otherwise
            // the larger of header and image width wins: a 25-pixel header with 32-pixel images
            // gives 32, and a 40-pixel header gives 40.
            if (size.Width < 20)
            {
                MinWidth = 20;
            }
            else if (size.Width < colsize.Width)
            {
                MinWidth = colsize.Width;
            }
            else
            {
                MinWidth = (int)size.Width;
            }
        }

    }
}
