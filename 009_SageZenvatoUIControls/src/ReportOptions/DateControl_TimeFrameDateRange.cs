/*
 * Pairs a time frame combo box with From and To date pickers and hands all three out through
 * IDateControl_DateView so other code can load the choices and read the chosen dates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions;

[DesignTimeVisible(true)]
public partial class DateControl_TimeFrameDateRange : ReportUserControlBase, IDateControl_DateView
{
    public DateControl_TimeFrameDateRange()
      : base()
    {
    }

    /// <summary>
    /// Nothing is created by the constructor; the three accessors return null until this builds the
    /// controls.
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
