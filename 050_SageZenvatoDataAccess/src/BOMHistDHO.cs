#pragma warning disable 0618 // Disable warnings from "deprecated" methods/properties/etc

using System;
using System.Diagnostics;
using Pervasive.Data.SqlClient;
using System.Xml.Serialization;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// DataAccess Maintenance Object for db_bom_hist table
	/// </summary>
	[Serializable]
	public class BOMHistDHO : ZenvatoDHO
	{
		#region Constructors / Destructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public BOMHistDHO()
			: base()
		{
		} //end of BOMHistDHO()

		#endregion

		#region Public Overridden Properties

		/// <summary>
		/// Returns the Key to the data
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// A new key is built on every call from Guid, so it can create the Guid as a side
				// effect.
				return new KeyInfo<Guid>(Guid);
			} // end of Get
		} // end of Key

		#endregion

		#region Public Properties
		/// <summary>
		/// AssemblyRecordNo property
		/// </summary>
		public int AssemblyRecordNo
		{
			[DebuggerStepThrough()]
			get
			{
				return m_assemblyRecordNo;
			}
			[DebuggerStepThrough()]
			set
			{
				m_assemblyRecordNo = value;
			}

		} //end of AssemblyRecordNo property
		/// <summary>
		/// EffectiveDate property
		/// </summary>
		public System.Nullable<DateTime> EffectiveDate
		{
			[DebuggerStepThrough()]
			get
			{
				return m_effectiveDate;
			}
			[DebuggerStepThrough()]
			set
			{
				m_effectiveDate = value;
			}

		} //end of EffectiveDate property
		/// <summary>
		/// Guid property
		/// </summary>
		public Guid Guid
		{
			get
			{
				// An empty Guid is replaced by a new one on first read, so reading Guid (or Key)
				// on a fresh object fixes its identity; assign Guid before any read to keep a
				// loaded value.
				if (m_Guid == System.Guid.Empty)
				{
					m_Guid = System.Guid.NewGuid();
				}

				return m_Guid;
			}
			[DebuggerStepThrough()]
			set
			{
				m_Guid = value;
			}

		} //end of Guid property
		/// <summary>
		/// NoComponents property
		/// </summary>
		public UInt32 NoComponents
		{
			[DebuggerStepThrough()]
			get
			{
				return m_noComponents;
			}
			[DebuggerStepThrough()]
			set
			{
				m_noComponents = value;
			}

		} //end of NoComponents property
		/// <summary>
		/// RecordNumber property
		/// </summary>
		public int RecordNumber
		{
			[DebuggerStepThrough()]
			get
			{
				return m_recordNumber;
			}
			[DebuggerStepThrough()]
			set
			{
				m_recordNumber = value;
			}

		} //end of RecordNumber property
		/// <summary>
		/// RevisionNote property
		/// </summary>
		public String RevisionNote
		{
			[DebuggerStepThrough()]
			get
			{
				return m_revisionNote;
			}
			[DebuggerStepThrough()]
			set
			{
				m_revisionNote = value;
			}

		} //end of RevisionNote property
		/// <summary>
		/// RevisionNumber property
		/// </summary>
		public UInt32 RevisionNumber
		{
			[DebuggerStepThrough()]
			get
			{
				return m_revisionNumber;
			}
			[DebuggerStepThrough()]
			set
			{
				m_revisionNumber = value;
			}

		} //end of RevisionNumber property

		public BOMHistoryPartData[] Components
		{
			get
			{
				if (m_components == null)
				{
					// Built on first read with 300 empty lines, so callers can index any slot
					// without null checks; NoComponents is kept separately and is not derived from
					// this array.
					m_components = new BOMHistoryPartData[300];
					for (int i = 0; i < 300; i++)
					{
						m_components[i] = new BOMHistoryPartData();
					}
				}
				return m_components;
			}
			[DebuggerStepThrough()]
			set
			{
				m_components = value;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the group number of the specified property
		/// </summary>
		/// <param name="propertyName">the property name</param>
		/// <returns>the group number</returns>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "AssemblyRecordNo":
				case "EffectiveDate":
				case "Guid":
				case "NoComponents":
				case "RecordNumber":
				// "Revision" has no matching property here but is still reported as group 0.
				case "Revision":
				case "RevisionNote":
				case "RevisionNumber":
				case "Components":
					// All known properties belong to group 0, so they count as loaded or not
					// loaded together.
					return 0;
			} //end of switch

			// -1 marks a name this class does not own; IsPropertyLoaded then asks the base class.
			return -1;
		} // end of GetGroupNumber

		/// <summary>
		/// Returns flag indicating whether the property has been loaded
		/// </summary>
		/// <param name="propertyName">the property name</param>
		/// <returns>true if the property has been loaded</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int intGroup = GetGroupNumber(propertyName);
			// Only group numbers of zero or more are checked against the loaded groups.
			if (intGroup >= 0)
			{
				return HasGroupBeenLoaded(intGroup);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		} // end of IsPropertyLoaded method

		/// <summary>
		/// Makes a deep copy of itself
		/// </summary>
		/// <returns>copy of itself</returns>
		public override object Clone()
		{
			BOMHistDHO copy = (BOMHistDHO)base.Clone();

			// Copies only when the array exists; an unread Components stays null in the copy and
			// is rebuilt lazily there, so the copy never shares line objects with this instance.
			if (m_components != null)
			{
				// Each line is cloned on its own so that edits to a line in the copy do not reach
				// the original.
				copy.m_components = Helpers.DeepCopyArrayUsingClone<BOMHistoryPartData>(m_components);
			}


			return copy;

		} // end of Clone

        #endregion

        #region Private Data Members

		private int m_assemblyRecordNo = 0;
		private DateTime? m_effectiveDate = null;
		private Guid m_Guid = System.Guid.Empty;
		private UInt32 m_noComponents = 0;
		private int m_recordNumber = 0;
		/// <summary>
		/// Starts empty rather than null, but the setter accepts null.
		/// </summary>
		private String m_revisionNote = string.Empty;
		private UInt32 m_revisionNumber = 0;
		private BOMHistoryPartData[] m_components;
		
		#endregion

	} // end of BOMHistDHO class
} // end of Sage.Zenvato.DataAccess namespace
