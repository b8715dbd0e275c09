using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the DHO for a MiniUserTaxTable.  It holds just enough information to allow for updates from Reports to Zenvato Complete
	/// </summary>
	[Serializable]
	public class MiniUserTaxTableDHO : ZenvatoDHO
	{
		#region instance variables

		/// <summary>
		/// Empty until first read; the Guid getter then assigns a new value.
		/// </summary>
		private Guid m_guid;
		private FilingStatus m_filingStatus;
		private FormulaClassification m_classification;
		private string m_name = string.Empty;
		private string m_ID = string.Empty;

		#endregion

		#region public constructor(s)

		/// <summary>
		/// Basic constructor
		/// </summary>
		public MiniUserTaxTableDHO()
		{
		}

		#endregion

		#region overridden base class methods

		/// <summary>
		/// Gets the key for the DHO
		/// </summary>
		public override KeyInfoBase Key
		{
			// Reading Key may assign a new Guid, so it is stable only after the first read.
			get { return new KeyInfo<Guid>(Guid); }
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets/Sets the Guid for this item.
		/// </summary>
		public Guid Guid
		{
			get
			{
				// Guid.Empty is never returned; the first read generates and keeps a new Guid.
				if (m_guid == Guid.Empty)
					m_guid = Guid.NewGuid();

				return m_guid;
			}
			[DebuggerStepThrough]
			set { m_guid = value; }
		}

		/// <summary>
		/// This property is for titling/identification of the repository item.
		/// </summary>
		public string Name
		{
			[DebuggerStepThrough]
			get { return m_name; }
			[DebuggerStepThrough]
			set { m_name = value; }
		}

		/// <summary>
		/// The UI system should allow shorter names to be set.
		/// </summary>
		public string ID
		{
			[DebuggerStepThrough]
			get { return m_ID; }
			[DebuggerStepThrough]
			set { m_ID = value; }
		}

		/// <summary>
		/// This method represents the formula's filing status setting.
		/// </summary>
		public FilingStatus FilingStatus
		{
			[DebuggerStepThrough]
			get { return m_filingStatus; }
			[DebuggerStepThrough]
			set { m_filingStatus = value; }
		}

		/// <summary>
		/// This method allows access to the formula's classification.
		/// </summary>
		public FormulaClassification Classification
		{
			[DebuggerStepThrough]
			get { return m_classification; }
			[DebuggerStepThrough]
			set { m_classification = value; }
		}

		#endregion

		/// <summary>
		/// Method to get the group number for the specific property.  This is used 
		/// for delay loading of data.
		/// </summary>
		/// <param name="propertyName">The name of the property to be loaded.</param>
		/// <returns>The number of the group containing the given property.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "Guid":
				case "Name":
				case "Revision":
				case "ID":
				case "FilingStatus":
				case "Classification":
					return 0;

				// If we don't handle it, call it the default group because we should
				// already have that information handled.
				default:
					// -1 makes IsPropertyLoaded ask the base class instead of checking a group.
					return -1;
			}
		}

		/// <summary>
		/// Since some property's on an item will trigger the loading of additional groups, 
		/// we cannot trust just the load state of the group.  This method checks to see if
		/// a property has been loaded.
		/// </summary>
		/// <param name="propertyName">The name of the property to verify.</param>
		/// <returns>Boolean indicating if the property is loaded or not.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
				return HasGroupBeenLoaded(groupNumber);
			else
				return base.IsPropertyLoaded(propertyName);
		}

		/// <summary>
		/// Clone this object, creating a new object with all the same properties
		/// </summary>
		/// <returns>Object which is a clone of this one</returns>
		public override object Clone()
		{
			// All fields are a value type or string, so the base clone is enough here.
			MiniUserTaxTableDHO newDHO = (MiniUserTaxTableDHO)base.Clone();

			return newDHO;
		}

	}
}
