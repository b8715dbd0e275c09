/*
 * Lays out a time frame selector with From and To inputs that are plain combo boxes, so values are
 * picked from lists rather than a calendar, all exposed through IDateControl_PeriodView.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions;

[DesignTimeVisible(true)]
public partial class DateControl_TimeFramePeriodRange : ReportUserControlBase, IDateControl_PeriodView
{
    public DateControl_TimeFramePeriodRange()
      : base()
    {
    }

    /// <summary>
    /// Creates the three combo boxes; until then each accessor returns null.
    /// </summary>
    public override void InitializeThisControl()
    {
        this.InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    public ComboBox DateSelector
    {
      get { return m_rangeSelector; }
    }

    public ComboBox FromDate
    {
      get { return m_fromDate; }
    }

    public ComboBox ToDate
    {
      get { return m_toDate; }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
