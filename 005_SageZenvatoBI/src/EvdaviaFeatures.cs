using System;

namespace Sage.Zenvato.BI
{
	/// <summary>
	/// Values are distinct powers of two so features combine with bitwise OR.
	/// </summary>
	[Flags]
	public enum EvdaviaFeatures : short
	{
        /// <summary>
        /// Zero means no features; HasFlag(None) is always true.
        /// </summary>
        None = 0,
		AdminTool = 1,
		ImportExport = 2,
		Scheduler = 4,
		Genie = 8,
		SecurityManager = 16,
		// Structural formatting, which every user gets (IntegratorHelper); the next bit.
		FormatReports = 32
	}
}
