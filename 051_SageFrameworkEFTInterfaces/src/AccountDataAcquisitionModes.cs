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
        None
    }
}
