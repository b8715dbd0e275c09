/*
 * Holds the GUID and ProgID strings that give the COM-visible classes and interfaces their
 * registered identities. Classes elsewhere use these in Guid attributes, as AppObjClass does with
 * AppObjClassGuid and ObsoleteInfo with ObsInfoGuid. Because these are const, their values are
 * compiled into each assembly that uses them, so a change needs those assemblies rebuilt. Changing
 * any value also changes the COM identity that registered clients look up.
 */
namespace Sage.Zenvato.InternetProducts
{
    class COMInterfaceDefs
    {
        #region Component Constants

        /// <summary>
        /// Every ProgID is made by appending a name to this prefix; for example, PawWebProgID
        /// becomes "InternetProducts33.PawWeb".
        /// </summary>
        private const string ProgIdPrefix = "InternetProducts33.";

        // Library GUID (to be deprecated)
        public const string LibraryGuid = "598B04ED-8D56-4729-BDCF-CAB147F47B87";

        // AppObj class
        public const string IAppObjGuid = "E8138BC1-26DE-4AEA-81BA-93F98D5B159A";
        /// <summary>
        /// Entries are mostly grouped as an interface GUID prefixed with I, followed by the class
        /// GUID it belongs to.
        /// </summary>
        public const string AppObjClassGuid = "F7C057E8-4580-4240-8DD2-20C3DDEDB61B";

        // HostApp class
        public const string IHostAppGuid = "E5417282-C17C-4143-BC04-2A22483A0588";
        public const string HostAppClassGuid = "7F5783BD-AE7B-4FE0-A066-A05E3889A305";

        // PawWeb object
        public const string IPawWebGuid = "B4E002A3-128E-4E33-A826-A2BD23F284D0";
        public const string PawWebGuid = "E6A6B5E3-2D73-406A-8701-0F939AA7541A";
        public const string PawWebProgID = ProgIdPrefix + "PawWeb";

        // ObsoleteInfo object
        public const string IObsInfoGuid = "FEE57F37-16ED-4AE2-BDC7-A6C51B5AFF29";
        public const string ObsInfoGuid = "D764CD38-2C86-4278-B798-EC8E40968B73";

        // Calendar control (to be deprecated)
        public const string IptCalendarGuid = "1D1B4112-6A81-41D0-AA02-9B23F95DE5C6";
        public const string ptCalendarGuid = "EC6485CA-CA9B-45D7-81AD-7D37BEAD1C86";
        public const string ptCalendarProgID = ProgIdPrefix + "ptCalendar";

        // Common Dialog control (to be depricated)
        public const string IptCommonDialogGuid = "64B60597-2643-46AF-BFA9-ECE790CA2E3C";
        public const string ptCommonDialogGuid = "6E9AFF6B-F8F0-4B37-9BAD-34FBE7DF3E83";
        public const string ptCommonDialogProgID = ProgIdPrefix + "ptCommonDialog";

        // Common Dialog Support (to be depricated)
        public const string CommonDialogCtlClassGuid = "FE794648-C685-4B32-9B3D-D8F630C3A7C4";
        /// <summary>
        /// Here the class GUID comes before the interface GUID, the reverse of the other groups.
        /// </summary>
        public const string ICommonDialogCtlClassGuid = "ED796473-2CBE-4CA6-9781-27521797F8D7";

        // PTToday object
        public const string IPTTodayGuid = "DCE80517-A181-415A-BC04-B1D6E712032E";
        public const string PTTodayGuid = "FCC72FA5-B0E5-40CF-ACAB-60F55D70BBAB";

        // Context Menu objects
        public const string IptMenuItemGuid = "2EEE75D4-A9E4-4A62-8727-133D491C10B9";
        public const string ptMenuItemGuid = "4FACAEE3-6E36-44B2-8F2A-58E87F653663";
        public const string IptContextMenuGuid = "74A1693A-AA0B-4D49-8402-7C33344EB3B3";
        /// <summary>
        /// The context menu has a third identifier, for its events interface, next to its class and
        /// interface GUIDs.
        /// </summary>
        public const string IptContextMenu_EventsGuid = "7EE0CE66-FEE1-4E65-8EA7-DB27699AFD5E";
        public const string ptContextMenuGuid = "D08CCC97-ED46-4B53-B4D3-BDC2270E765C";
        public const string ptContextMenuProgID = ProgIdPrefix + "ptContextMenu";

        #endregion
    }
}
