/*
 * Holds one labelled date picker for a pay end date and exposes it as FromDate through
 * IDateControl_DateView; DateSelector and ToDate have nothing behind them here and return null, so
 * callers using that interface must check for null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.ReportOptions;

[DesignTimeVisible(true)]
public partial class DateControl_PayEndDate : ReportUserControlBase, IDateControl_DateView
{
    public DateControl_PayEndDate()
      : base()
    {
    }

    /// <summary>
    /// FromDate stays null until this builds the picker, since the constructor creates nothing.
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
      get { return null; }
    }

    public ZenvatoDateTimePicker FromDate
    {
      get { return m_fromDate; }
    }

    public ZenvatoDateTimePicker ToDate
    {
      get { return null; }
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
