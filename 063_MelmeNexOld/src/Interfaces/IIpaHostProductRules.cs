using System.Windows;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Have a class per-product that determines
    /// whether a particular window id has an
    /// top-level-window rule in IPA
    /// </summary>
    public interface IIpaHostProductRules
    {
        /// <summary>
        /// Host app calls into IPA with top-level-window ids
        /// to know whether to create InProductAdvisor class:
        /// </summary>
        bool RuleExistsForInProductAdvisor(string windowIdentifier);

        /// <summary>
        /// Get the startup button image path
        /// </summary>
        void GetIpaStartupButtonImgPath(out string imgPath, out int width);

        /// <summary>
        /// Get the startup messae image path and metadata
        /// </summary>
        void GetIpaStartupMessageImgPath(out string imgPath, out int width,
            out string topBorderPath, out int topBorderHeight,
            out string bottomBorderPath, out int bottomBorderHeight,
            out int lowScreenResolutionThreshold, out int lowResolutionWidth,
            out string lowResTopBorderPath, out string lowResbottomBorderPath);

        /// <summary>
        /// Get the rule path name and metadata
        /// </summary>
        void GetMessagePathname(string topWindowIdentifier,
                                IFieldWindowIdentification fieldElement,
                                out string messagePathname, out int width,
                                out string topBorderPath, out int topBorderHeight,
                                out string bottomBorderPath, out int bottomBorderHeight, 
                                out int lowScreenResolutionThreshold, out int lowResolutionWidth,
                                out string lowResTopBorderPath, out string lowResbottomBorderPath);

        /// <summary>
        /// Event to control when the IPA appears
        /// </summary>
        void InProductAdvisorCreated();

        /// <summary>
        /// Event to close the manually created IPA
        /// </summary>
        void InProductAdvisorClose();

        /// <summary>
        /// Sets the "-previewStartup" window app setting (used to force
        /// the IPA into button or message mode.  Should never *set* it to
        /// "Dynamic."
        /// </summary>
        /// <param name="windowIdentifier">window id</param>
        /// <param name="startAsButton">true = button, false = message</param>
        void SetWindowStartsAsButtonSetting(string windowIdentifier, bool startAsButton);

        /// <summary>
        /// Reads the "-previewStartup" window app setting (used to force
        /// the IPA into button or message mode.  Otherwise it indicates
        /// that the setting should be DynamicStart.
        /// </summary>
        bool GetWindowStartsAsButtonSetting(string windowIdentifier);
    }
}
