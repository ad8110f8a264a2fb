/*
 * A dialog that asks for a reporting period, either a whole month or a free from/to range, and
 * hands it back through GetDateFrom and GetDateTo. The constructor stores the starting values,
 * FrmOkresLoad shows the controls that fit the mode, the ValueChanged handlers keep the start no
 * later than the end, and CmdOKClick copies the chosen dates back. If the dialog is cancelled, the
 * getters return the constructor's values.
 */
using System;
using System.Windows.Forms;

namespace RuchTowarow
{
  public partial class frmOkres : Form
  {
    DateTime m_dtDateFrom;
    DateTime m_dtDateTo;
    bool m_bSelectMonth;

    public frmOkres(bool A_bSelectMonth, DateTime A_dtDateFrom, DateTime A_dtDateTo)
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();
      // In month mode A_dtDateTo is ignored and both bounds come from A_dtDateFrom's month. The
      // time of day is kept.
      m_bSelectMonth = A_bSelectMonth;
      if (m_bSelectMonth == true)
      {
        // Subtracting Day-1 days lands on day 1. For day 17, this is AddDays(-16).
        m_dtDateFrom = A_dtDateFrom.AddDays(-1 * A_dtDateFrom.Day + 1);
        // Adds the days left in the month. For day 17 of a 30-day month, AddDays(13) gives day 30.
        m_dtDateTo = A_dtDateFrom.AddDays(DateTime.DaysInMonth(A_dtDateFrom.Year, A_dtDateFrom.Month) - A_dtDateFrom.Day);
      }
      else
      {
        m_dtDateFrom = A_dtDateFrom;
        m_dtDateTo = A_dtDateTo;
      }
    }

    void FrmOkresLoad(object sender, EventArgs e)
    {
      if (m_bSelectMonth == true)
      {
        Text = "Dowolny miesiąc";
        lDateFrom.Visible = false;
        lDateTo.Visible = false;
        dtpDateFrom.Visible = false;
        dtpDateTo.Visible = false;
        lMiesiac.Visible = true;
        dtpMiesiac.Visible = true;
        dtpMiesiac.Value = m_dtDateFrom;
      }
      else
      {
        Text = "Dowolny okres";
        lDateFrom.Visible = true;
        lDateTo.Visible = true;
        dtpDateFrom.Visible = true;
        dtpDateTo.Visible = true;
        lMiesiac.Visible = false;
        dtpMiesiac.Visible = false;
        dtpDateTo.Value = m_dtDateTo;
        dtpDateFrom.Value = m_dtDateFrom;
      }
    }

    void DtpDateFromValueChanged(object sender, EventArgs e)
    {
      if (dtpDateFrom.Value > dtpDateTo.Value)
      {
        dtpDateFrom.Value = dtpDateTo.Value;
      }
      // Setting MinDate on the end picker stops the user from choosing an end before the start.
      dtpDateTo.MinDate = dtpDateFrom.Value;
    }

    void DtpDateToValueChanged(object sender, EventArgs e)
    {
      if (dtpDateTo.Value < dtpDateFrom.Value)
      {
        dtpDateTo.Value = dtpDateFrom.Value;
      }
      // This mirrors the other handler: the start picker cannot go past the chosen end.
      dtpDateFrom.MaxDate = dtpDateTo.Value;
    }

    void CmdOKClick(object sender, EventArgs e)
    {
      if (m_bSelectMonth == true)
      {
        // The picker shows only month and year, so its day is the stored day (initially 1). The
        // same first-day and last-day arithmetic as in the constructor turns it into full-month
        // bounds.
        m_dtDateFrom = dtpMiesiac.Value.AddDays(-1 * dtpMiesiac.Value.Day + 1);
        m_dtDateTo = dtpMiesiac.Value.AddDays(DateTime.DaysInMonth(dtpMiesiac.Value.Year, dtpMiesiac.Value.Month) - dtpMiesiac.Value.Day);
      }
      else
      {
        m_dtDateFrom = dtpDateFrom.Value;
        m_dtDateTo = dtpDateTo.Value;
      }
      // The designer gives this button DialogResult.OK, which callers can check before reading the
      // getters.
      Close();
    }

    void CmdCancelClick(object sender, EventArgs e)
    {
      // Stored dates are left untouched, so the getters return the constructor's normalized
      // values.
      Close();
    }

    public DateTime GetDateFrom()
    {
      return m_dtDateFrom;
    }

    public DateTime GetDateTo()
    {
      return m_dtDateTo;
    }

  }
}
