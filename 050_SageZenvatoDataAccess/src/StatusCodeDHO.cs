/*
 * Holds one status code row in memory: a record number, a Guid StatusKey, a name, a
 * StatusCodeType, a default-selection flag, an unsigned sequence, an ARGBColorValue int,
 * instructions, and a default assignee with its type. Its Key is built from StatusKey rather than
 * RecordNumber, and while StatusKey is unset its getter stores a new Guid the first time it is
 * read, so asking a new object for its Key fixes that identity. Every name GetGroupNumber lists
 * maps to load group 0, which IsPropertyLoaded checks through the base class.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[Serializable]
	public class StatusCodeDHO : ZenvatoDHO
	{
		private int m_recordNumber;

		private Guid m_statusKey;

		/// <summary>
		/// The string fields start non-null, so callers can read StatusName, Instructions and
		/// DefaultAssignee before any value is set.
		/// </summary>
		private string m_statusName = String.Empty;

		private StatusCodeType m_statusType;

		private bool m_isDefaultSelection;

		private uint m_sequence;

		private int m_argbColorValue;

		private string m_instructions = String.Empty;

		private string m_defaultAssignee = String.Empty;

		private int m_defaultAssigneeType;


		public StatusCodeDHO()
		{
		}

		/// <summary>
		/// Keyed by StatusKey, not RecordNumber; reading Key on a new object triggers StatusKey's
		/// Guid generation.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				return new KeyInfo<Guid>(this.StatusKey);
			}
		}

		public int RecordNumber
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_recordNumber;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_recordNumber = value;
			}
		}

		public Guid StatusKey
		{
			get
			{
				// The first read of an unset key stores a new Guid, so repeated reads return the
				// same value and a later assignment replaces it.
				if (m_statusKey == Guid.Empty)
				{
					m_statusKey = Guid.NewGuid();
				}
				return this.m_statusKey;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_statusKey = value;
			}
		}

		public string StatusName
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_statusName;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_statusName = value;
			}
		}

		public StatusCodeType StatusType
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_statusType;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_statusType = value;
			}
		}

		public bool IsDefaultSelection
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_isDefaultSelection;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_isDefaultSelection = value;
			}
		}

		public uint Sequence
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_sequence;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_sequence = value;
			}
		}

		public int ARGBColorValue
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_argbColorValue;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_argbColorValue = value;
			}
		}

		public string Instructions
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_instructions;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_instructions = value;
			}
		}

		public string DefaultAssignee
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_defaultAssignee;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_defaultAssignee = value;
			}
		}

		public int DefaultAssigneeType
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_defaultAssigneeType;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_defaultAssigneeType = value;
			}
		}

		public override int GetGroupNumber(string propertyName)
		{
			int groupNumber;
			switch (propertyName)
			{
				case "RecordNumber": groupNumber = 0; break;
				case "StatusKey": groupNumber = 0; break;
				case "StatusName": groupNumber = 0; break;
				case "StatusType": groupNumber = 0; break;
				case "IsDefaultSelection": groupNumber = 0; break;
				case "Sequence": groupNumber = 0; break;
				case "ARGBColorValue": groupNumber = 0; break;
				case "Instructions": groupNumber = 0; break;
				case "DefaultAssignee": groupNumber = 0; break;
				case "DefaultAssigneeType": groupNumber = 0; break;
				// Revision has no field in this class but is still reported as part of group 0.
				case "Revision": groupNumber = 0; break;

				default: groupNumber = -1; break;
			}
			return groupNumber;
		}

		/// <summary>
		/// Names in group 0 are loaded exactly when that group is; names that return -1 are left to
		/// the base implementation.
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);
			if (groupNumber >= 0)
				return base.HasGroupBeenLoaded(groupNumber);
			else
				return base.IsPropertyLoaded(propertyName);
		}

		public override object Clone()
		{
			// The cast throws InvalidCastException if base.Clone does not return a StatusCodeDHO;
			// this override copies nothing itself.
			StatusCodeDHO clone = (StatusCodeDHO) base.Clone();
			return clone;
		}
	}
}
