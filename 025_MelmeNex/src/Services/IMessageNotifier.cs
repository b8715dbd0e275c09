namespace MelmeNex.Services
{
    /// <summary>
    /// The bubble service as its helpers (history, do-not-show-again, frequency) and the host see
    /// it: the message events, and the user's message settings and history window.
    /// </summary>
    public interface IMessageNotifier
    {
        event AdvisorMessageHandler AdvisorMessageCanShow;
        event AdvisorMessageHandler AdvisorMessagePostShow;
        event AdvisorMessageClickedHandler AdvisorMessageElementClicked;
        event AdvisorMessageClosedHandler AdvisorMessageClosed;

        void ResetDonotShowAgain();
        void ChangeMessageFrequency(string Category, double MessageFrequency, bool IsBlocked);
        double GetMessageFrequency(string Category);
        bool GetMessageIsBlocked(string Category);
        void DisplayMessageHistory();
        void DisplayMessageHistory(int x, int y);
        bool IsMessageHistoryOpen();
        void CloseMessageHistory();
    }
}
