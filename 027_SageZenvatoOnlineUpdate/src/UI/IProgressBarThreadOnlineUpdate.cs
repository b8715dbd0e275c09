using Sage.Zenvato.UI;

namespace Sage.Zenvato.OnlineUpdate.UI
{
	/// <summary>
	/// This interface defines the functions that a external object needs
	/// to implement to perform Online Update form operations as the update of
	/// the progress bar, show messages and others.
	/// </summary>
	public interface IProgressBarThreadOnlineUpdate : IProgressBarThread
	{
		/// <summary>
		/// Event to occurs when a message is added.
		/// </summary>
		event ViewMessage OnViewMessage;

		/// <summary>
		/// Event to occurs when the update needs to update the number of file progress bar.
		/// </summary>
		event OverallDownloadProgressUpdateNumberFile OnOverallDownloadProgressUpdateNumberFile;

		/// <summary>
		/// Event to occurs when the update needs to update its overall progress bar.
		/// </summary>
		event OverallDownloadProgressBarIncrementValue OnOverallDownloadProgressBarIncrementValue;

		/// <summary>
		/// Event to occurs when the update needs to update its current progress bar.
		/// </summary>
		event CurrentFileDownloadProgressBarIncrementValue OnCurrentFileDownloadProgressBarIncrementValue;

		/// <summary>
		/// Event to occurs when the update needs to update its current file download size label.
		/// </summary>
		event CurrentFileDownloadProgressUpdateSizeFile OnCurrentFileDownloadProgressUpdateSizeFile;

		/// <summary>
		/// Event to occurs when the update needs to update its current file download remainder label.
		/// </summary>
		event CurrentFileDownloadProgressUpdateRemainder OnCurrentFileDownloadProgressUpdateRemainder;

	}
}
