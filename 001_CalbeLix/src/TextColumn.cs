/*
 * Paints a read-only Grid or GridView column as text, formatting each cell value with an optional
 * composite format string and padding. Every Paint overload goes through PrintWrapped, which fills
 * the striped or selected background and reads the cell value with fallbacks. It may also take a
 * text colour from another column. It then draws the text itself, or after the owner's
 * ColumnPaintCtrl handler has adjusted it. Width changes are clamped to a header-based minimum and
 * saved to the current user's registry.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Dalrilin
{
  public class TextColumn : DataGridColumnStyle {
    public Grid grid;
    public GridView gridview;
    public int ListNumber;
    public Font ColumnFont;
    public string StringFormat;
    public StringAlignment StringAlignment;
    public int CellPadding;
    public string FormatMappingName;

    /// <summary>
    /// Lower bound for the column width; it stays 20 until CalcMinWidth measures a header text.
    /// </summary>
    int MinWidth = 20;

    public TextColumn(PropertyDescriptor pcol) {
    }
    public TextColumn(Grid grid, Font font) {
      this.grid = grid;
      Init(font);
    }
    public TextColumn(GridView grid, Font font) {
      gridview = grid;
      Init(font);
    }

    void Init(Font font) {
      ColumnFont = font;
      // The width rules take effect only through these owner constructors; the PropertyDescriptor
      // constructor attaches neither handler.
      WidthChanged += new System.EventHandler(CheckWidth);
      HeaderTextChanged += new System.EventHandler(CalcMinWidth);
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
      return 12;
    }
    protected override int GetPreferredHeight(Graphics g, object Value) {
      return GetMinimumHeight();
    }
    protected override Size GetPreferredSize(Graphics g, object Value) {
      // Sizes to one value's measured text: the width is floored at 10 and padded by 2, so text
      // 33.8 wide by 13.2 high gives 35 by 13. Value must not be null, since its ToString is
      // called.
      SizeF size = g.MeasureString(Value.ToString(), ColumnFont);
      if (size.Width < 10) {
        size.Width = 10;
      }
      // As a side effect, the owner control is made at least as tall as the measured text.
      if (grid != null) {
        if (grid.Height < (int)size.Height) {
          grid.Height = (int)size.Height;
        }
      } else if (gridview != null && gridview.Height < (int)size.Height) {
        gridview.Height = (int)size.Height;
      }
      return new Size((int)size.Width + 2, (int)size.Height);
    }

    void PrintWrapped(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum) {
      SolidBrush draw, background;
      bool CurrentRecord = false;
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
        draw = new SolidBrush(DataGridTableStyle.SelectionForeColor);
        background = new SolidBrush(DataGridTableStyle.SelectionBackColor);
      } else {
        draw = new SolidBrush(DataGridTableStyle.ForeColor);
        
        if ((RowNum & 1) == 1) {
          background = new SolidBrush(DataGridTableStyle.AlternatingBackColor);
        } else {
          background = new SolidBrush(DataGridTableStyle.BackColor);
        }
      }
      g.FillRectangle(background, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
      background.Dispose();

      // Falls back from the column binding to the grid's dataView, then to the gridview's, and
      // finally to null. Whichever owner is unset throws, and the next step is tried.
      object o;
      try {
        o = GetColumnValueAtRow(Source, RowNum);
      } catch (System.Exception) {
        try {
          o = grid.dataView[RowNum][ListNumber];
        } catch (System.Exception) {
          try {
            o = gridview.dataView[RowNum][ListNumber];
          } catch {
            o = null;
          }
        }
      }

      // A Color={...} entry in the mapping column replaces the text brush: {#FF8000} parses to
      // 0xFF8000 and gets alpha FF. With more than six hex digits, the given value is used as is.
      // The mapping is always read from the gridview's dataView, and any failure leaves the
      // default brush.
      if (!string.IsNullOrEmpty(FormatMappingName)) {
        try {
          string s = gridview.dataView[RowNum][FormatMappingName].ToString();
          string pre = "Color={";
          if (s.Contains(pre)) {
            int i = s.IndexOf(pre) + pre.Length;
            int f = s.IndexOf("}", i);
            string sub = s.Substring(i, f - i).Trim();
            int colorcode = System.Int32.Parse(sub.Replace("#", ""), System.Globalization.NumberStyles.HexNumber);
            if (sub.Replace("#", "").Length <= 6) colorcode |= unchecked((int)0xFF000000); // no alpha given: opaque
            System.Drawing.Color color = System.Drawing.Color.FromArgb(colorcode);

            draw = new SolidBrush(color);
          }
        } catch (System.Exception) {
        }
      }

      // Null and DBNull cells show only the background.
      if (o != null && o != System.DBNull.Value) {
        string str;
        if (StringFormat == null) {
          str = o.ToString();
        } else {
          // Example: StringFormat "{0:N2}" with a value of 3.5 gives "3.50" in a culture that uses
          // a dot separator.
          str = string.Format(StringFormat, o);
        }
        StringFormat format = new StringFormat();
        format.Alignment = StringAlignment;
        // Text starts CellPadding pixels in from the left edge and loses the same width on the
        // right.
        RectangleF layoutRectangle = new RectangleF(Bounds.X + CellPadding, Bounds.Y, Bounds.Width - CellPadding, Bounds.Height);

        // When the owner has a ColumnPaintCtrl handler, it receives the text, font, brush, format
        // and the row's raw values, and may change any of them. The grid version also gets the
        // column definition at ListNumber; the gridview version gets this style.
        if (grid != null && grid.ColumnPaintCtrl != null) {
          // Put parameters into an "Event" object for the event handler.
          Grid.ColumnPaintCtrlArgs ce = new Grid.ColumnPaintCtrlArgs();
          ce.strval = str;
          ce.font = ColumnFont;
          ce.draw = draw;
          ce.format = format;
          ce.data = grid.dataView[RowNum].Row.ItemArray;
          ce.column = grid.Connection.Columns[ListNumber];
          ce.grid = grid;

          // Invoke the currently assigned event handler.
          grid.ColumnPaintCtrl(this, ce);

          // Uses these returned values to actually do the work.
          if (CurrentRecord)
            ce.draw = new SolidBrush(DataGridTableStyle.SelectionForeColor);
          // The selected row always draws in the selection text colour, whatever brush the handler
          // set.
          g.DrawString(ce.strval, ce.font, ce.draw, layoutRectangle, ce.format);
          return;
        }//grid
        else if (gridview != null && gridview.ColumnPaintCtrl != null) {
          // Put parameters into an "Event" object for the event handler.
          GridView.ColumnPaintCtrlArgs ce = new GridView.ColumnPaintCtrlArgs();
          ce.strval = str;
          ce.font = ColumnFont;
          ce.draw = draw;
          ce.format = format;
          ce.data = gridview.dataView[RowNum].Row.ItemArray;
          ce.grid = gridview;
          ce.style = this;

          // Invoke the currently assigned event handler.
          gridview.ColumnPaintCtrl(this, ce);

          // Uses these returned values to actually do the work.
          if (CurrentRecord)
            ce.draw = new SolidBrush(DataGridTableStyle.SelectionForeColor);
          g.DrawString(ce.strval, ce.font, ce.draw, layoutRectangle, ce.format);
          return;
        }//gridview
        else {
          g.DrawString(str, ColumnFont, draw, layoutRectangle, format);
        }
      }//not null
    }
    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum) {
      PrintWrapped(g, Bounds, Source, RowNum);
    }
    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, bool AlignToRight) {
      PrintWrapped(g, Bounds, Source, RowNum);
    }
    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight) {
      PrintWrapped(g, Bounds, Source, RowNum);
    }
    void CheckWidth(object sender, System.EventArgs e) {
      // Fixed minimum column size for editing purposes
      if (Width < MinWidth) {
        Width = MinWidth;
      }
      // Saves the width under HKEY_CURRENT_USER at RegisterPrefsPath, with HeaderText as the value
      // name. A null or empty path skips saving, and each owner is checked separately.
      if (grid != null && grid.RegisterPrefsPath != null && grid.RegisterPrefsPath != "") {
        RegistryKey rk = Registry.CurrentUser.CreateSubKey(grid.RegisterPrefsPath);
        rk.SetValue(HeaderText, Width);
        rk.Close();
      }
      if (gridview != null && gridview.RegisterPrefsPath != null && gridview.RegisterPrefsPath != "") {
        RegistryKey rk = Registry.CurrentUser.CreateSubKey(gridview.RegisterPrefsPath);
        rk.SetValue(HeaderText, Width);
        rk.Close();
      }
    }
    void CalcMinWidth(object sender, System.EventArgs e) {
      SizeF size;
      Graphics g;
      if (grid != null) {
        g = Graphics.FromHwnd(grid.FindForm().Handle);
        size = g.MeasureString(HeaderText, ColumnFont);
        g.Dispose();
      } else if (gridview != null) {
        g = Graphics.FromHwnd(gridview.FindForm().Handle);
        size = g.MeasureString(HeaderText, ColumnFont);
        g.Dispose();
      }
      else
        size = new SizeF(20, 12);

      // With no owner the header is not measured and a width of 20 applies. Otherwise MinWidth is
      // the truncated header width, at least 20.
      if (size.Width < 20) {
        MinWidth = 20;
      } else {
        MinWidth = (int)size.Width;
      }
    }
  }
}
