namespace Sage.Zenvato.Payroll.UI
{
    /// <summary>How the payroll settings wizard is opened (its launch argument).</summary>
    public enum PayrollModuleOptions
    {
        None = 0,
        /// <summary>Opened after the payroll fields were reclassified, to review them.</summary>
        PayrollUpgrade = 1,
    }
}
