/*
 * Builds one command-line style string of label:"value" pairs that describes a cloud backup
 * operation for the program that creates and uploads the backup. The long GetArguments overload
 * writes the labels in a fixed order and passes each value through FormatArgument. FormatArgument
 * escapes the value, wraps it in double quotes and adds a trailing space. The one-argument
 * overload sends only the operation and leaves every other value empty. The constants repeat the
 * label texts that GetArguments writes as literals, so a label changed in one place must be
 * changed in the other.
 */
namespace Sage.Zenvato.UI.SageOverDrive
{
    using System.IO;

    /// <summary>
    /// This class is used for populating the arguments to create and upload a cloud backup.
    /// </summary>
    public static class CloudBackupArguments
    {
        // argument names
        public const string OPERATION_ARGUMENT_STRING = "Operation";
        /// <summary>
        /// The IsSageDriveInUse label carries the isCompanyPaused argument of GetArguments, and
        /// FlavorCode carries the flavor argument.
        /// </summary>
        public const string COMPANY_GUID_ARGUMENT_STRING = "CompanyGuid";
        public const string COMPANY_NAME_ARGUMENT_STRING = "CompanyName";
        public const string COMPANY_PATH_ARGUMENT_STRING = "CompanyPath";
        public const string SERVER_NAME_ARGUMENT_STRING = "ServerName";
        public const string DATABASE_NAME_ARGUMENT_STRING = "DatabaseName";
        public const string MMF_NAME_ARGUMENT_STRING = "MMFName";
        public const string CURRENT_USERNAME_STRING = "CurrentUserName";
        public const string IS_SAGE_DRIVE_IN_USE_STRING = "IsSageDriveInUse";
        public const string COMPANY_FLAVOR_CODE = "FlavorCode";
        /// <summary>
        /// DashboardMMF and DashboardSize are optional parameters, with default values of an empty
        /// string and 0.
        /// </summary>
        public const string DASHBOARD_MMF_NAME_STRING = "DashboardMMF";
        public const string DASHBOARD_MMF_SIZE = "DashboardSize";
        public const string CUSTOMERID = "CustomerId";
        public const string PRODUCTLINE = "ProductLine";

        /// <summary>
        /// Get the correctly formatted arguments
        /// </summary>
        public static string GetArguments(OverDriveInterface.ProcessOperation selectedOperation, string companyGuid, string companyName, string companyPath, string dbServer,
            string dbName, string mmfName, string currentUser, string flavor, string customerId, string productLine, bool isCompanyPaused = false, string dashboardMMFName = "", int dashboardMMFSize = 0)
        {
            // FormatArgument replaces backslashes before it replaces quotes, so the backslash
            // added in front of a quote is not doubled again. For example, the name a"b\c becomes
            // CompanyName:"a\"b\\c" . A null value throws in string.Replace. An empty or null
            // companyPath is written as "" without calling Path.GetFullPath, which throws on an
            // empty string. Any other path is made absolute against the current directory.
            return "Operation:"
                + FormatArgument(selectedOperation.ToString()) +
                "CompanyGuid:"
                + FormatArgument(companyGuid) +
                "CompanyName:"
                + FormatArgument(companyName) +
                "CompanyPath:"
                + (string.IsNullOrEmpty(companyPath) ? FormatArgument("") : FormatArgument(Path.GetFullPath(companyPath)))
                + "ServerName:" +
                FormatArgument(dbServer)
                + "DatabaseName:"
                + FormatArgument(dbName)
                + "MMFName:"
                + FormatArgument(mmfName)
                + "CurrentUserName:"
                + FormatArgument(currentUser)
                + "IsSageDriveInUse:"
                + FormatArgument(isCompanyPaused.ToString())
                + "FlavorCode:"
                + FormatArgument(flavor)
                + "CustomerId:"
                + FormatArgument(customerId)
                + "ProductLine:"
                + FormatArgument(productLine)
                + "DashboardMMF:"
                + FormatArgument(dashboardMMFName)
                + "DashboardSize:"
                + FormatArgument(dashboardMMFSize.ToString());
        }

        /// <summary>
        /// Get the correctly formatted arguments
        /// </summary>
        public static string GetArguments(OverDriveInterface.ProcessOperation selectedOperation)
        {
            // The ten string values are all empty, so the defaults apply: IsSageDriveInUse:"False"
            // , DashboardMMF:"" and DashboardSize:"0" . Every label still appears in the output.
            return GetArguments(selectedOperation, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Prepares and adds quotes to argument
        /// </summary>
        public static string FormatArgument(string myString)
        {
            //must escape backslashes in the string, then add the quote characters

            return "\"" + myString.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\" ";
        }
    }
}
