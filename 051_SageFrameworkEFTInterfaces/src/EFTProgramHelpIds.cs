/*
 * Numbers the program help topics from 1 for IEFTHelp.ShowProgramHelp.
 */
namespace Sage.Framework.EFT.Interfaces
{
    public enum EFTProgramHelpIds : int
    {
        MSRSwipeDialogHelp = 1,
        MSRSwipeErrorDialogHelp,
        ManualEntryDialogHelp,
        ManualEntryCVVHelp
    }
}
