using System;
using Bratalin.NuForms.Payees;

namespace Bratalin.NuForms.AufInterop
{
    /// <summary>
    /// BindTo has the form "RECORDTYPE-FIELD", and the exporters split it on the dash.
    /// </summary>
    public class PayeeToAufExportBinding : ExportBinding
    {
        // Type of binding this is
        public PayeeToAufBindingType BindingType { get; set; }

        // 2-character PIM code for payee ("" if no PIMS are used in API)
        public string PimCode {get;set;}

        // Show all the properties
        public override string ToString()
        {
         	 // The string is only for display. Nothing parses it back.
         	 return string.Format("AufField = {0}, SourceClassName = {1}, PropertyExpr = {2}, BindingType = {3}, PimCode = {4}",
                    this.BindTo, this.ClassName, this.PropertyExpr, this.BindingType, this.PimCode);
        }
    }
}
