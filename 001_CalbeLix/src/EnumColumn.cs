/*
 * Paints a read-only Grid or GridView column whose cells hold small integer codes, showing the
 * matching entry of a name table instead of the number. The constructor measures every name once
 * to fix the preferred size, and every Paint overload goes through PrintEnum. PrintEnum fills the
 * background, reads the cell value and may take a text colour from another column. It then draws
 * the name itself, or first lets the owner's ColumnPaintCtrl handler adjust the text, font, brush
 * and format. The width handlers clamp the column to a header-based minimum and save each width to
 * the current user's registry.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Dalrilin
{
  public class EnumColumn : DataGridColumnStyle {
    public Grid grid;
    public GridView gridview;
    public int ListNumber;
    public Font ColumnFont;
    /// <summary>
    /// Lookup table indexed by the cell value; codes outside 0..Length-1 are not drawn.
    /// </summary>
    string[] NamesTab;
    /// <summary>
    /// Preferred size fixed by the constructor and returned unchanged by GetPreferredSize.
    /// </summary>
    Size colsize;
    public string StringFormat;
    public StringAlignment StringAlignment;
    public int CellPadding;
    /// <summary>
    /// Name of a column whose text may carry a Color={...} hex colour for this cell's text. It is
    /// read from the gridview's dataView.
    /// </summary>
    public string FormatMappingName;

    /// <summary>
    /// Lower bound enforced by CheckWidth. It stays 20 until a header text change makes
    /// CalcMinWidth measure the header.
    /// </summary>
    int MinWidth = 20;

    public EnumColumn(PropertyDescriptor pcol) {
    }
    // The column size is measured once here rather than on every painted row.

    public EnumColumn(Grid grid, Font font, string[] NamesTab) {
      ColumnFont = font;
      this.grid = grid;
      this.NamesTab = NamesTab;
      Graphics g;
      if (this.grid != null) {
        g = Graphics.FromHwnd(this.grid.FindForm().Handle);
      } else if (gridview != null) {
        g = Graphics.FromHwnd(gridview.FindForm().Handle);
      } else {
        // With no owner nothing can be measured, so a fixed 60 by 12 size is used and the handlers
        // are still attached.
        this.colsize = new Size(60, 12);
        WidthChanged += new System.EventHandler(CheckWidth);
        HeaderTextChanged += new System.EventHandler(CalcMinWidth);
        return;
      }
      // Takes the widest and tallest of all measured names, truncated to whole pixels; an empty
      // table leaves both at 0.
      int maxwidth = 0;
      int maxheight = 0;
      for (int i = 0; i < NamesTab.Length; i++)  {
        SizeF tabsize = g.MeasureString(NamesTab[i], ColumnFont);
        if (maxwidth < (int)tabsize.Width) {
          maxwidth = (int)tabsize.Width;
        }
        if (maxheight < (int)tabsize.Height) {
          maxheight = (int)tabsize.Height;
        }
      }
      g.Dispose();
      // Example: names measuring 37.6 and 52.3 wide give maxwidth 52 and a preferred width of 54.
      // Anything under 10 is raised to 10 first.
      if (maxwidth < 10) {
        maxwidth = 10;
      }
      if (grid != null) {
        // Grows the owner control itself, not its rows, so it is at least as tall as the tallest
        // name. colsize then takes that control height.
        if (grid.Height < maxheight) {
          grid.Height = maxheight;
        }
        colsize = new Size(maxwidth + 2, grid.Height);
      }
      else if (gridview != null) {
        if (gridview.Height < maxheight) {
          gridview.Height = maxheight;
        }
        colsize = new Size(maxwidth + 2, gridview.Height);
      }
      WidthChanged += new System.EventHandler(CheckWidth);
      HeaderTextChanged += new System.EventHandler(CalcMinWidth);
    }

    public EnumColumn(GridView grid, Font font, string[] NamesTab) {
      ColumnFont = font;
      gridview = grid;
      this.NamesTab = NamesTab;
      // The gridview must already sit on a form, since that form's handle supplies the Graphics
      // used for measuring.
      Graphics g = Graphics.FromHwnd(gridview.FindForm().Handle);
      int maxwidth = 0;
      int maxheight = 0;
      for (int i = 0; i < NamesTab.Length; i++) {
        SizeF tabsize = g.MeasureString(NamesTab[i], ColumnFont);
        if (maxwidth < (int)tabsize.Width) {
          maxwidth = (int)tabsize.Width;
        }
        if (maxheight < (int)tabsize.Height) {
          maxheight = (int)tabsize.Height;
        }
      }
      g.Dispose();
      if (maxwidth < 10) {
        maxwidth = 10;
      }
      if (gridview.Height < maxheight) {
        gridview.Height = maxheight;
      }
      colsize = new Size(maxwidth + 2, gridview.Height);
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
      return colsize;
    }


    void PrintEnum(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum) {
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

      // Reads through the column binding first. If that throws, it falls back to the gridview's
      // dataView at column ListNumber, and to null if that also fails, which leaves only the
      // background painted.
      object o;
      try {
        o = GetColumnValueAtRow(Source, RowNum);
      } catch (System.Exception) {
        try {
          o = gridview.dataView[RowNum][ListNumber];
        } catch {
          o = null;
        }
      }

      // Example: a mapping cell containing Color={#336699} yields hex 336699, which has six
      // digits, so alpha FF is added for ARGB 0xFF336699. Eight digits keep their own alpha. Any
      // parse failure is swallowed, and the default brush stays.
      if (!string.IsNullOrEmpty(FormatMappingName)) {
        try {
          string s = gridview.dataView[RowNum][FormatMappingName].ToString();
          string pre = "Color={";
          if (s.Contains(pre)) {
            int i = s.IndexOf(pre) + pre.Length;
            int f = s.IndexOf("}", i);
            string sub = s.Substring(i, f - i).Trim();
            int colorcode = System.Int32.Parse(sub.Replace("#",""), System.Globalization.NumberStyles.HexNumber);
            if (sub.Replace("#","").Length <= 6) colorcode |= unchecked((int)0xFF000000); // no alpha given: opaque
            System.Drawing.Color color = System.Drawing.Color.FromArgb(colorcode);

            draw = new SolidBrush(color);
          }
        } catch (System.Exception) {
        }
      }

      // The cell value must be a boxed short, because unboxing any other type throws. Codes
      // outside the table range draw nothing.
      if (o != null && o != System.DBNull.Value && (short)o >= 0 && (short)o < NamesTab.Length) {
        string str = NamesTab[(short)o];
        if (StringFormat != null) {
          // StringFormat here is a composite format string with the name as argument 0, for
          // example "[{0}]".
          str = string.Format(StringFormat, str);
        }
        StringFormat format = new StringFormat();
        format.Alignment = StringAlignment;
        // Shifts the text right by CellPadding and narrows it by the same amount: bounds X 100,
        // width 80 and padding 4 give X 104, width 76.
        RectangleF layoutRectangle = new RectangleF(Bounds.X + CellPadding, Bounds.Y, Bounds.Width - CellPadding, Bounds.Height);

        // The grid handler also receives this row's column definition from Connection.Columns at
        // ListNumber, while the gridview handler instead receives this style object.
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
          // Draws with whatever text, font and format the handler left in ce. On the current row,
          // the brush was just reset to the selection colour regardless of the handler's choice.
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
          // Same as the grid branch: the handler's values are used, except for the brush on the
          // selected row.
          g.DrawString(ce.strval, ce.font, ce.draw, layoutRectangle, ce.format);
          return;
        }//gridview
        else {
          g.DrawString(str, ColumnFont, draw, layoutRectangle, format);
        }
      }//not null
    }

    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum) {
      PrintEnum(g, Bounds, Source, RowNum);
    }


    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, bool AlignToRight) {
      PrintEnum(g, Bounds, Source, RowNum);
    }

    protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight) {
      PrintEnum(g, Bounds, Source, RowNum);
    }
    void CheckWidth(object sender, System.EventArgs e) {
      // Fixed minimum column size for editing purposes
      if (Width < MinWidth) {
        Width = MinWidth;
      }
      // Each width is saved under HKEY_CURRENT_USER at the owner's RegisterPrefsPath, with the
      // header text as the value name, and the key is created if missing. A null or empty path
      // skips saving.
      if (grid != null && grid.RegisterPrefsPath != null && grid.RegisterPrefsPath !="") {
        RegistryKey rk = Registry.CurrentUser.CreateSubKey(grid.RegisterPrefsPath);
        rk.SetValue(HeaderText, Width);
        rk.Close();
      }
      if (gridview != null && gridview.RegisterPrefsPath != null && gridview.RegisterPrefsPath != "")	{
        RegistryKey rk = Registry.CurrentUser.CreateSubKey(gridview.RegisterPrefsPath);
        rk.SetValue(HeaderText, Width);
        rk.Close();
      }
    }
    void CalcMinWidth(object sender, System.EventArgs e) {
      SizeF size ;
      Graphics g ;
      if (grid != null) {
        g = Graphics.FromHwnd(grid.FindForm().Handle);
        size = g.MeasureString(HeaderText, ColumnFont);
        g.Dispose();
      } else if (gridview != null) {
        g = Graphics.FromHwnd(gridview.FindForm().Handle);
        size = g.MeasureString(HeaderText, ColumnFont);
        g.Dispose();
      } else
        size = new SizeF(20, 12);

      // The minimum width is the measured header width, truncated, but never below 20 pixels.
      if (size.Width < 20) {
        MinWidth = 20;
      } else {
        MinWidth = (int)size.Width;
      }
    }
  }
}
