/*
 * Modal message boxes ask the user whether a delete or move may go ahead, and each method returns
 * true only when the affirmative button is pressed. Every box has a Help button tied to a topic in
 * the application's help file.
 */
using System.Runtime.InteropServices;
using Sage.Zenvato.InternetProducts.Properties;
using System.Windows.Forms;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IptQuestions))]
    [Guid("6DEA5B5C-4F9F-49AC-8832-60C885FAB544")]
    [ProgId("InternetProducts25.ptQuestions")]
    public class ptQuestions : IptQuestions
    {
        #region Can Delete/Move

        public bool CanDelete(StreamID stream, int count)
        {
            bool bAnswer = false;
            var caption = "Ledgerline Books";
            // The help path is the application's HelpPath with the help file name appended after a
            // backslash.
            var helpFile = ZenvatoApp.Instance.HelpPath + "\\msghelp.chm";
            // Processed items get an OK/Cancel prompt that includes count, while any other stream
            // gets a Yes/No prompt whose text does not use count.
            if (stream == StreamID.eProcessed)
            {
                // Passing 0 as MessageBoxOptions adds no options, and the help file, TopicId
                // navigator and topic string open that topic when Help is pressed.
                bAnswer = DialogResult.OK == MessageBox.Show(
                    string.Format(Resources.ptQuestions_CanDelete, count.ToString()),
                    caption,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1
                    , 0
                    , helpFile
                    , HelpNavigator.TopicId
                    , "22132");


            }
            else
            {
                bAnswer = DialogResult.Yes == MessageBox.Show(
                  Resources.ptQuestions_CanDeleteUnprocessed,
                  caption,
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Question,
                  MessageBoxDefaultButton.Button1
                    , 0
                    , helpFile
                    , HelpNavigator.TopicId
                    , "22131");


            }
            return bAnswer;
        }

        public bool CanMove()
        {
            var helpFile = ZenvatoApp.Instance.HelpPath + "\\msghelp.chm";
            var caption = "Ledgerline Books";
            // This prompt uses the same help topic as the unprocessed-delete prompt.
            var bAnswer = DialogResult.Yes == MessageBox.Show(
              Resources.ptQuestions_CanMove,
              caption,
              MessageBoxButtons.YesNo,
              MessageBoxIcon.Question,
              MessageBoxDefaultButton.Button1,
               0,
               helpFile,
                HelpNavigator.TopicId,
                "22131");

            return bAnswer;
        }

        #endregion
    }
}
