/*
 * Presents a pay-date range as a range combo box plus From and To date pickers, handing each out
 * through the IDateControl_DateView properties so outside code can fill them and read the chosen
 * dates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions;

[DesignTimeVisible(true)]
public partial class DateControl_PayOnDateRange : ReportUserControlBase, IDateControl_DateView
{
    public DateControl_PayOnDateRange()
      : base()
    {
    }

    /// <summary>
    /// The combo box and pickers exist only after this call, since the constructor builds nothing,
    /// so each accessor returns null before it.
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

    public ZenvatoDateTimePicker FromDate
    {
      get { return m_fromDate; }
    }

    public ZenvatoDateTimePicker ToDate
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
