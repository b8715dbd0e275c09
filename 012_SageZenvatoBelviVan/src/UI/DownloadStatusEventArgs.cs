/*
 * Carries one status report to handlers of the download status event: its kind, its message, the
 * error category and, optionally, the exception behind it.
 */
using System;
using Sage.Zenvato.BelviVan.DataTypes;

using Sage.Zenvato.BelviVan.UI;

namespace Sage.Zenvato.BelviVan.UI
{
	#region Event Args

	public class DownloadStatusEventArgs : EventArgs
	{
		public BelviVanDownloadStatusType StatusType { get; set; }

		public BelviVanDownloadStatusMessage Message { get; set; }

		public BelviVanDownloadErrorType ErrorType { get; set; }

        public Exception ExceptionArg { get; set; }
	}

	#endregion
}
