/*
 * Copies the download details of one UpdateProgramInfo into a record whose success flag can be set
 * once the download outcome is known.
 */
namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{
	/// <summary>
	///  Holds the information for a file having to be downloaded
	/// </summary>
    public class DownloadItem
    {
		#region Constructor
		/// <summary>
		/// Values are copied once here; the URL, destination, name and ID have private setters, so
		/// they stay fixed after construction.
		/// </summary>
		public DownloadItem(BusinessLogic.UpdateProgramInfo updateProgInfo)
		{
            UrlToDownload = updateProgInfo.URL;
            DestinationFile = updateProgInfo.DownloadFileName;
            ProgramName = updateProgInfo.ProgramName;
            OnlineUpdateType = updateProgInfo.OnlineUpdateType;
            IsPNSDataUpdate = updateProgInfo.IsPNSDataUpdate;
            OnlineUpdateID = updateProgInfo.OnlineUpdateID;
		}
		#endregion

        public string UrlToDownload { get; private set; }
        public string DestinationFile { get; private set; }
        public string ProgramName { get; private set; }
        /// <summary>
        /// Starts false; the constructor never sets it.
        /// </summary>
        public bool DownloadSuccessfully { get; set; }
        public UpdateProgramInfo.UpdateType OnlineUpdateType { get; set; }
        public string OnlineUpdateID { get; private set; }
        public bool IsPNSDataUpdate { get; set; }

    }
}
