/*
 * Draws a fixed 20-pixel row-marker column for a Grid or GridView. The current row gets a filled
 * triangle when the owner is selectable, and every other row gets only its background. Init sizes
 * the triangle from the owner's font height, and all three Paint overloads route to DrawArrow. The
 * editing overrides do nothing, and Commit always reports success.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalrilin
{
  public class ArrowColumn : DataGridColumnStyle {
    public Grid grid;
    public GridView gridview;
    public int ListNumber;
    /// <summary>
    /// Triangle geometry in pixels, set once by Init. The height is the font height, the width is
    /// half of that rounded up, and the left offset centres the triangle in the 20-pixel column.
    /// </summary>
    int ArrowLeft, ArrowWidth, ArrowHeight;

    public ArrowColumn(PropertyDescriptor pcol) {
    }
    public ArrowColumn(Grid grid) {
      this.grid = grid;
      Init((int)grid.Font.GetHeight());
    }
    public ArrowColumn(GridView grid) {
      gridview = grid;
      Init((int)gridview.Font.GetHeight());
    }
    void Init(int height) {
      ArrowHeight = height;
      // Example: a font height of 13 gives ArrowWidth (13+1)/2 = 7 and ArrowLeft (20-7)/2 = 6.
      ArrowWidth = (ArrowHeight + 1)/2;
      ArrowLeft = (20 - ArrowWidth)/2;
      // CheckWidth pins the column back to 20 pixels whenever its width changes, so a resize has
      // no lasting effect.
      WidthChanged += new System.EventHandler(CheckWidth);
    }
    protected override void Abort(int RowNum) {
    }
    protected override bool Commit(CurrencyManager DataSource, int RowNum) {
      return true;
    }
    protected override void Edit(CurrencyManager Source, int Rownum, Rectangle Bounds, bool ReadOnly, string InstantText, bool CellIsVisible) {
    }
    // Uses the row height set in the grid's or gridview's properties
    protected override int GetMinimumHeight() {
      if (grid != null) {
        return grid.RowHeight;
      } else if (gridview != null) {
        return gridview.RowHeight;
      }
      // Neither owner is set after the PropertyDescriptor constructor, so this fixed 12 is used
      // then.
      return 12;
    }
    protected override int GetPreferredHeight(Graphics g, object Value) {
      return GetMinimumHeight();
    }
    protected override Size GetPreferredSize(Graphics g, object Value) {
      return new Size(20, GetMinimumHeight());
    }

    void DrawArrow(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum) {
      SolidBrush c;
      
      bool CurrentRecord = false;
      // Only a selectable owner marks a row. The grid is checked first, so when it is set the
      // gridview is not consulted.
      if (grid != null) {
        if (grid.Selectable) {
          if (RowNum == grid.CurrentCell.RowNumber) {
            CurrentRecord = true;
          }
        }
      } else if (gridview != null && gridview.Selectable) {
        if (RowNum == gridview.CurrentCell.RowNumber) {
          CurrentRecord = true;
        }
      }

      if (CurrentRecord) {
        c = new SolidBrush(DataGridTableStyle.SelectionBackColor);

        g.FillRectangle(c, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
        c.Dispose();
        Point[] arrow = new Point[3];
        int x = Bounds.X + ArrowLeft;
        // Centres the triangle vertically: a 20-high cell with a 13-high arrow puts its top 3
        // pixels down. The three points form a triangle pointing right.
        int y = Bounds.Y + (Bounds.Height - ArrowHeight)/2;

        arrow[0] = new Point(x, y);
        arrow[1] = new Point(x, y + ArrowHeight);
        arrow[2] = new Point(x + ArrowWidth, y + ArrowHeight/2);

        g.FillPolygon(Brushes.Black, arrow);
        return;
      }
      // Odd rows use the alternating colour and even rows the plain background, so the stripes
      // match the table style.
      if ((RowNum & 1) == 1) {
        c = new SolidBrush(DataGridTableStyle.AlternatingBackColor);
      } else {
        c = new SolidBrush(DataGridTableStyle.BackColor);
      }
      g.FillRectangle(c, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
      c.Dispose();
    }
    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum) {
      DrawArrow(g, Bounds, Source, RowNum);
    }
    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, bool AlignToRight) {
      DrawArrow(g, Bounds, Source, RowNum);
    }
    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight) {
      DrawArrow(g, Bounds, Source, RowNum);
    }
    void CheckWidth(object sender, System.EventArgs e) {
      Width = 20;
    }
  }
}
