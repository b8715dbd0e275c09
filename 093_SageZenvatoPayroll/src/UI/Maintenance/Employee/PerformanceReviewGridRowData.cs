using System;

namespace Sage.Zenvato.Payroll.UI.Maintenance.Employee
{
	/// <summary>
	/// Lightweight data transfer object representing one row in the
	/// performance review grid.
	/// </summary>
	internal class PerformanceReviewGridRowData
	{
		public Guid     ReviewGuid;
		public DateTime ReviewDate;
		public int      Rating;             // -1 when unset
		public Guid     ReviewerGuid;
		public string   Notes;
		public bool     IsNewReview;
		public int      AttachmentCount;    // Number of attached files

		/// <summary>
		/// Defaults leave ReviewerGuid as Guid.Empty, ReviewDate as DateTime.MinValue and
		/// IsNewReview false, so callers must set them.
		/// </summary>
		public PerformanceReviewGridRowData()
		{
			ReviewGuid      = Guid.Empty;
			// -1 marks an unset rating, so consumers must test for it before treating Rating as a
			// score.
			Rating          = -1;
			Notes           = string.Empty;
			AttachmentCount = 0;
		}
	}
}
