namespace Sage.Framework.EFT.Interfaces
{
    // a wrapper for the older DLL, here so we do not have to change the reference
    public interface IEFTHelp
    {
        /// <summary>
        /// Takes the enum id, and the int values map to help topics.
        /// </summary>
        void ShowMessageHelp(EFTMessageHelpIds helpID);
        void ShowProgramHelp(EFTProgramHelpIds helpID);
    }
}
