/*
 * Opens a help topic, trying online help first. If that reports failure, it opens the local
 * compiled help file at the same topic, passing the numeric topic ID as a decimal string.
 */
using Sage.Zenvato.Common;
using static Sage.Zenvato.Common.MessageHelp;
using System.Windows.Forms;

namespace Sage.OverDrive.Engine
{
    public static class OverDriveHelperMethods
    {
        private static readonly string HelpFile = "Welvivio.chm";

        public static void ShowHelp(Control parent, HelpID topicId)
        {
            if (!WebHelp.DoOnlineHelp(WebHelp.AliasHelpFile.CorporateHelp, (long)topicId))
            {
                string helpId = ((int)topicId).ToString();
                // The file name is appended directly with no separator, so HelpPath must already
                // end with one.
                string helpPath = ZenvatoPaths.HelpPath + HelpFile;

                Help.ShowHelp(parent, helpPath, HelpNavigator.TopicId, helpId);
            }
        }
    }
}
