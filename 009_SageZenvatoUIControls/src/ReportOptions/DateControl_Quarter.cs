/*
 * Shows one labelled quarter combo box and exposes it through IDateControl_QuarterView so other
 * code can fill it and read the selection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls.ReportOptions;

[DesignTimeVisible(true)]
public partial class DateControl_Quarter : ReportUserControlBase, IDateControl_QuarterView
{
    public DateControl_Quarter()
      : base()
    {
    }

    /// <summary>
    /// The combo box is created here rather than in the constructor, so QuarterSelector is null
    /// before this call.
    /// </summary>
    public override void InitializeThisControl()
    {
        this.InitializeComponent();
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    public ComboBox QuarterSelector
    {
      get { return m_quarterSelector; }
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
