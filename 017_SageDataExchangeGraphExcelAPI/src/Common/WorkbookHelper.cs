/*
 * Builds a workbook file name from the resource name, the security category suffix and ".xlsx",
 * joined without separators; a null category uses the Default suffix.
 */
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.GraphExcelAPI.Common
{
    public static class WorkbookHelper
    {
        public static string GetFilename(string resourceName, SecurityCategory securityCategory)
        {
            return string.Format("{0}{1}{2}",
                resourceName,
                GetSuffix(securityCategory),
                OverDriveSchema.excelExtension);
        }

        private static object GetSuffix(SecurityCategory securityCategory)
        {
            // The object cast makes this a plain reference check, so any overloaded == on
            // SecurityCategory is bypassed.
            if ((object)securityCategory == null)
                return SecurityCategory.Default.Suffix;

            return securityCategory.Suffix;
        }
    }
}
