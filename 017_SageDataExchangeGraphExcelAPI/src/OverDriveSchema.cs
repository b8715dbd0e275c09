/*
 * Holds string constants for the workbook's file extension, folders, sheets and columns, plus a
 * length limit for security group names, used on the Excel side alongside the standard resource
 * model.
 */
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.GraphExcelAPI
{
    /// <summary>
    /// Excel specific data model and constants used that is not part of standard resource model.
    /// </summary>
    public class OverDriveSchema
    {
        public const string excelExtension = ".xlsx";
        public const string verbs = "_verbs";
        public const string verb = "verb"; //the Verb attribute
        public const string groupPrefix = "Sage - ";
        public const string sageFolder = "sageData";
        public const string sageArtefactsFolder = "sageArtefacts";
        public const string backupFolder = "backup";
        public const string checkResource = "company";
        public const string securityGroupNameResourcePrefix = "SecurityGroupNameSuffix_";
        public const string roleDescriptionPrefix = "RoleDescription_";
        public const int securityGroupNameMaxLength = 128;

        /// <summary>
        /// Sheet names; the change request and change result sheets are named "verbRequest" and
        /// "verbResponse", which differ from their constant names.
        /// </summary>
        public const string sheetContacts = "contact";
        public const string sheetCustomers = "customer";
        public const string sheetSuppliers = "supplier";
        public const string sheetNotifications = "notification";
        public const string sheetChangeRequests = "verbRequest";
        public const string sheetChangeResults = "verbResponse";
        public const string sheetSettings = "setting";

        /// <summary>
        /// System column names; sysverb has the same value "verb" as the verb constant above, so
        /// the two are interchangeable as strings.
        /// </summary>
        public const string sysuuid = "uuid";
        public const string sysaction = "action";
        public const string sysverb = "verb";
        public const string sysid = "id";
        public const string sysisdeleted = "isDeleted";
        public const string syspayload = "payload";
        public const string syshash = "hash";
        public const string syscreated = "created";
        public const string syslastModified = "lastModified";

        /// <summary>
        /// Link columns: fieldLinkedTo holds "linkId", so its name and value differ.
        /// </summary>
        public const string fieldLinkType = "linkType";
        public const string fieldLinkedTo = "linkId";
        public const string extensionProperties = "extensionProperties";

        //Notifications
        public const string message = "message";

        //Change Results
        public const string clientId = "clientId";
        /// <summary>
        /// Column names for the change results sheet, alongside clientId above.
        /// </summary>
        public const string userId = "userId";
        public const string verbState = "state";
        public const string verbMessages = "messages";

        //Settings
        public const string settingsKey = "name";
        /// <summary>
        /// Settings rows are key/value pairs held in the columns "name" and "value".
        /// </summary>
        public const string settingsValue = "value";
    }
}
