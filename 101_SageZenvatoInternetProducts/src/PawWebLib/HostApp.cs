using System;
using System.Runtime.InteropServices;


namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// This interface provides access to the host flavor's runtime information.
    /// </summary>
    [Guid(COMInterfaceDefs.IHostAppGuid)]
    public interface IHostApp
    {
        /// <summary>
        /// DispIds are the identifiers COM callers bind to, so existing numbers must not change; 7
        /// is not used in this interface.
        /// </summary>
        [DispId(1)]
        Object GetCurrentUserPreference(String strAddinID, String strKey, Object varDefault);

        [DispId(2)]
        void SetCurrentUserPreference(String strAddinID, String strKey, Object varValue);

        [DispId(3)]
        String ProductType { get; }

        [DispId(4)]
        String ProductID { get; }

        [DispId(5)]
        String ProductHostFlavor { get; }

        [DispId(6)]
        String ProductVersionYear { get; }

        [DispId(8)]
        void ShowHelp(String HelpFile, int ContextID);

        /// <summary>
        /// Returns three parallel pairs of lists, where each service name lines up by position with
        /// the date in the matching array.
        /// </summary>
        [DispId(9)]
        void GetObsoleteServiceList(out String[] varObsoleteWarningServices,
                        out DateTime[] varObsoleteWarningDates,
                        out String[] varObsoleteServices,
                        out DateTime[] varObsoleteDates,
                        out String[] varRetiredWarningServices,
                        out DateTime[] varRetiredWarningDates);

        /// <summary>
        /// This function set the flags of multiple messages that we only want to show once for the current installation
        /// ID 1 is for the CRM Price Level.
        /// </summary>
        [DispId(10)]
        void SetOneTimeMsgFlag(String MsgId, int value);

        /// <summary>
        /// This function resets all the obsolescence data - most useful for repeatedly testing upgrade from V1 watching obsolete versions
        /// </summary>
        [DispId(11)]
        void SetObsolescenceGracePeriod();

        /// <summary>
        /// This function should be used to check if a particular feature of a module is obsolete
        /// It will also display appropriate message to the user, just like leaving a module or starting a grace period does
        /// To elimintate hassles, never show this for the first time the feature is obsolete, only on subsequent logins
        /// </summary>
        [DispId(12)]
        Boolean IsFeatureObsolete(String feature);

        /// <summary>
        /// Companion to IsFeatureObsolete and takes the same kind of feature name.
        /// </summary>
        [DispId(13)]
        Boolean IsFeatureRetired(String feature);

        [DispId(14)]
        String CurrentCompanyName { get; }

        [DispId(15)]
        String HelpPath { get; }

        [DispId(16)]
        String CurrentMultipleFlavorName { get; }

        [DispId(17)]
        IAppObj AppObj { get; }

        [DispId(18)]
        String ProductVersion { get; }

        /// <summary>
        /// Index-based alternative to GetObsoleteServiceList for callers that cannot receive out
        /// arrays.
        /// </summary>
        [DispId(19)]
        IObsoleteInfo GetObsoleteServices();
    };

    /// <summary>
    /// Members below carry no explicit DispId, so their order in this interface is part of the
    /// contract.
    /// </summary>
    [GuidAttribute(COMInterfaceDefs.IObsInfoGuid)]
    public interface IObsoleteInfo 
    {
        String ObsoleteWarningServices(int index);
        DateTime ObsoleteWarningDates(int index);
        String ObsoleteServices(int index);
        DateTime ObsoleteDates(int index);
        String RetiredWarningServices(int index);
        DateTime RetiredWarningDates(int index);
        /// <summary>
        /// Each list reports its own length; callers should use the length of the list they index
        /// rather than assume the pairs match.
        /// </summary>
        int ObsoleteWarningServicesLength { get; }
        int ObsoleteWarningDatesLength { get; }
        int ObsoleteServicesLength { get; }
        int ObsoleteDatesLength { get; }
        int RetiredWarningServicesLength { get; }
        int RetiredWarningDatesLength { get; }
    };
}
