/*
 * Holds one row of the "ZenvatoTaxTable" table in a short form: classification, filing status, ID
 * and name, keyed by the ID string. Every named property, including Revision, belongs to group
 * zero, so whether any of them is loaded depends only on whether that group was loaded. Names
 * outside the list go to the base class.
 */
#nullable disable

using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
	[Serializable]
	public class MiniZenvatoTaxTableDHO : ZenvatoDHO
	{
		#region Constructors
		public MiniZenvatoTaxTableDHO() : base()
		{
		}
		#endregion	// End of Constructors

		#region Properties
		/// <summary>
		/// Builds a new string key from the current ID on every read.
		/// </summary>
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<string>(ID); }
		}

		public FormulaClassification Classification
		{
			[DebuggerStepThrough()]
			get { return m_classification; }
			[DebuggerStepThrough()]
			set { m_classification = value; }
		}

		public FilingStatus FilingStatus
		{
			[DebuggerStepThrough()]
			get { return m_filingStatus; }
			[DebuggerStepThrough()]
			set { m_filingStatus = value; }
		}

		public string ID
		{
			[DebuggerStepThrough()]
			get { return m_ID; }
			[DebuggerStepThrough()]
			set { m_ID = value; }
		}

		public string Name
		{
			[DebuggerStepThrough()]
			get { return m_name; }
			[DebuggerStepThrough()]
			set { m_name = value; }
		}
		#endregion	// End of Properties

		#region Member Variables
		private FormulaClassification m_classification;

		private FilingStatus m_filingStatus;

		private string m_ID = string.Empty;

		private string m_name = string.Empty;

		#endregion  //End of Member Variables
		#region Methods
		/// <summary>
		/// Returns -1 for any name not listed, which makes IsPropertyLoaded fall back to the base
		/// class.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "Classification":
				case "FilingStatus":
				case "ID":
				case "Name":
				case "Revision":
					return 0;
				default:
					return -1;
			}
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber (propertyName);
			if (groupNumber >= 0)
				return HasGroupBeenLoaded (groupNumber);
			else
				return base.IsPropertyLoaded (propertyName);
		}

		/// <summary>
		/// Returns a deep copy of this object.
		/// </summary>
		/// <returns>A deep copy of this object.</returns>
		public override object Clone ()
		{
			// The only extra fields are two enum values and two strings, and strings cannot be
			// changed in place, so the base class copy is enough.
			MiniZenvatoTaxTableDHO copy = (MiniZenvatoTaxTableDHO)base.Clone();

			return copy;
		}
		#endregion	// End of Methods
	}
}
