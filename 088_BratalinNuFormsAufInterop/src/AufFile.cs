/*
 * Holds an AufRecord list that starts empty; exporters append records to it and may replace it
 * wholesale.
 */
using System.Collections.Generic;

namespace Bratalin.NuForms.AufInterop
	{
	/// <summary>
	/// Records has a public setter, so FinishExport in the exporters can swap in a reordered list
	/// with CMP records first.
	/// </summary>
	public class AufFile
		{
		// ================================================================ //
		#region Properties

		public List<AufRecord> Records
			{ get; set; }

		#endregion // Properties
		// ================================================================ //
		#region Constructors

		public AufFile()
			{ Records = new List<AufRecord>(); }

		#endregion // Constructors
		} // End of class
	} // End of Namespace
