/*
 * Names report output modes; enNoPrint is 0, the default.
 */
namespace Sage.Zenvato.Common
{
    public enum ReportPrintingMethods
    {
        enNoPrint,
        enPrint,
        enPreview,
        enEmail,
        enFormsDesigner
    }
}
