// Stands in for WPF's System.Windows.MessageBox (PresentationFramework), which TaskHandler uses to
// show a failed task's exception; the dialog is the Windows Forms one.
namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            System.Windows.Forms.MessageBox.Show(messageBoxText);
        }
    }
}
