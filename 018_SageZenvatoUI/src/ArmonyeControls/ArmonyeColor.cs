using System.Drawing;

namespace Sage.Zenvato.UI.ArmonyeControls
{
    /// <summary>
    /// The colours of the program's Armonye control look, only those the windows use (the Sage Drive welcome
    /// dialog's heading and band). The first commit gives no value for them; the mid green is the green of
    /// the cloud onboarding wizard (009's SimpleCloudWizard).
    /// </summary>
    public static class ArmonyeColor
    {
        public static readonly Color MidGreen = Color.FromArgb(0, 128, 93);
    }
}
