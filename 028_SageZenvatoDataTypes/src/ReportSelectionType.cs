/*
 * External or internal report and import/export choices, numbered 0 to 3.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum ReportSelectionType
    {
        ExternalReport,
        ExternalImportExport,
        InternalReport,
        InternalImportExport
    }
}
