namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Interface implemented by controls needing to notify application users.
	/// </summary>
	public interface ISageControlUserNotifier
	{
        /// <summary>
        /// Method used by controls to notify application users.
        /// NOTE:  Notification methods include one or more of audio or visual
        ///        and will be REQUIRED to clear any notifications that may
        ///        have occurred.
        /// </summary>
        /// <param name="control">The control performing the notification.</param>
        /// <param name="useAudio">True to display to audio cue.</param>
        /// <param name="useVisual">True to display the visual cue.</param>
		void Notify(object control, bool useAudio, bool useVisual);
	}
}
