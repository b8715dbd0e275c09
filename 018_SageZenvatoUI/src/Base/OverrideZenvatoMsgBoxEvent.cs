using System;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Lets a subscriber replace the text of a message box before it is shown (ApplicationSession and
    /// company tiering put their own text in place of the read-only message).
    /// </summary>
    public class OverrideZenvatoMsgBoxEventArgs : EventArgs
    {
        public OverrideZenvatoMsgBoxEventArgs(string message, bool showHelp)
        {
            Message = message;
            ShowHelp = showHelp;
        }

        public string Message { get; set; }

        public bool ShowHelp { get; set; }
    }

    public static class OverrideZenvatoMsgBoxEvent
    {
        public static event EventHandler<OverrideZenvatoMsgBoxEventArgs> OverrideMessage;

        /// <summary>Runs the subscribers on the text; returns the text to show.</summary>
        internal static string Apply(object sender, string message, ref bool showHelp)
        {
            var handler = OverrideMessage;
            if (handler == null || message == null)
                return message;
            var args = new OverrideZenvatoMsgBoxEventArgs(message, showHelp);
            handler(sender, args);
            showHelp = args.ShowHelp;
            return args.Message;
        }
    }
}
