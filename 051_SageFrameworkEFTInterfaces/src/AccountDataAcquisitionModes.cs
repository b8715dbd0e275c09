namespace Sage.Framework.EFT.Interfaces
{
    /// <summary>
    /// Implicit values 0 to 5, so Undefined is the default. Inserting a member renumbers the ones
    /// after it.
    /// </summary>
    public enum AccountDataAcquisitionModes
    {
        Undefined,
        Swipe,
        Manual,
        ManualWithoutPrompt,
        ManualWithAccountDataReference,
        None,
        // Names the client and the program use for the modes above, and the modes that have no
        // number above.
        Swiped = Swipe,
        MSR = Swipe,
        MSRWithManualBackup = Manual,
        NoPrompt = ManualWithoutPrompt,
        StoredAccountData = ManualWithAccountDataReference,
        Stored = ManualWithAccountDataReference,
        NamedReference = ManualWithAccountDataReference,
        Automatic = 6,
        CardPresent,
        SemiAutomatic,
        PrimaryAccountNumberAndExpirationDate
    }
}
