namespace Sage.Zenvato.OnlineUpdate.UI
{
	/// <summary>
	/// The event handler called whenever a new message is passed through
	/// </summary>
	public delegate void ViewMessage( string message, bool informationalMessage, bool closeDialog );

	/// <summary>
	/// The event handler called whenever a update form needs to update the overall progress bar
	/// </summary>
	/// <param name="value">The new value of the progress bar</param>
	public delegate void OverallDownloadProgressBarIncrementValue( int value );

	/// <summary>
	/// The event handler called whenever a update form needs to update the number of file count
	/// </summary>
	/// <param name="numberFile">String with the message to show in the number of file label</param>
	public delegate void OverallDownloadProgressUpdateNumberFile( string numberFile );

	/// <summary>
	/// The event handler called whenever a update form needs to update the current progress bar
	/// </summary>
	/// <param name="value">The new value of the progress bar</param>
	public delegate void CurrentFileDownloadProgressBarIncrementValue( int value );

	/// <summary>
	/// The event handler called whenever a update form needs to update the current file size
	/// </summary>
	/// <param name="strSizeFile">String with the message of the current file size</param>
	public delegate void CurrentFileDownloadProgressUpdateSizeFile( string strSizeFile );

	/// <summary>
	/// The event handler called whenever a update form needs to update the remainder size
	/// </summary>
	/// <param name="strRemainder">String with the message of the current file size remainder</param>
	public delegate void CurrentFileDownloadProgressUpdateRemainder( string strRemainder );

}
