using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.BusinessLogic.Advisor
{
    /// <summary>A tip the user saved (bookmarked) on a window, as the saved-tips menu lists it.</summary>
    public class AdvisorMessage
    {
        public AdvisorMessage(AdviceMessageHistory history)
        {
            MessageGuid = history.MessageGuid;
            RuleTitle = history.Title;
            // The history keeps the display action as Base64 of its UTF-8 XML; the menu hands on the XML.
            DisplayActionPayload = string.IsNullOrEmpty(history.DisplayActionPayload)
                ? string.Empty
                : Encoding.UTF8.GetString(Convert.FromBase64String(history.DisplayActionPayload));
        }

        public Guid MessageGuid { get; }
        public string RuleTitle { get; }
        public string DisplayActionPayload { get; }
    }

    public class BookmarksClearedEventArgs : EventArgs
    {
        public BookmarksClearedEventArgs(int windowTitleHash)
        {
            WindowTitleHash = windowTitleHash;
        }

        public int WindowTitleHash { get; }
    }

    public delegate void BookmarksClearedEventHandler(object sender, BookmarksClearedEventArgs args);

    /// <summary>
    /// The current user's saved tips by window, for the saved-tips icon of the program's windows.
    /// </summary>
    public class AdvisorNotificationModel
    {
        private static readonly AdvisorNotificationModel s_instance = new AdvisorNotificationModel();

        private AdvisorNotificationModel()
        {
        }

        public static AdvisorNotificationModel Instance => s_instance;

        /// <summary>Raised when the saved tips of a window (by its title hash) are gone.</summary>
        public event BookmarksClearedEventHandler BookmarksCleared;

        /// <summary>The tips saved on the window with this identifier, newest first.</summary>
        public List<AdvisorMessage> RequestMessagesForParentWindow(string windowId)
        {
            List<AdvisorMessage> messages = new List<AdvisorMessage>();
            string hash = AdviceMessageHistory.ConstructWindowTitleHash(windowId).ToString();
            foreach (AdviceMessageHistory history in AdvisorHistoryModel.RequestAdviceMessageHistoryListByCurrentUser())
            {
                if (history.IsBookmarked && history.WindowTitleHash == hash)
                {
                    messages.Add(new AdvisorMessage(history));
                }
            }
            return messages;
        }

        /// <summary>How many tips are saved on the window with this title.</summary>
        public int GetMessageCountForParentWindow(string windowTitle)
        {
            return RequestMessagesForParentWindow(AdvisorHistoryModel.GenerateWindowsIdentiferFromName(windowTitle)).Count;
        }

        /// <summary>Deletes the saved tips of a window and tells the windows' icons.</summary>
        public void ClearBookmarks(string windowId)
        {
            foreach (AdvisorMessage message in RequestMessagesForParentWindow(windowId))
            {
                AdvisorHistoryModel.DeleteBookmarkedMessage(message.MessageGuid);
            }
            BookmarksCleared?.Invoke(this, new BookmarksClearedEventArgs(AdviceMessageHistory.ConstructWindowTitleHash(windowId)));
        }
    }
}
