using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// A simple data holder object class with properties for a status note history record.
    /// </summary>
    [Serializable]
    public class StatusNoteHistoryDHO : ZenvatoDHO
    {

		#region Constructors

		/// <exclude/>
		public StatusNoteHistoryDHO()
		{
		}
		
		#endregion


		#region DHO Key Property

		/// <summary>
		/// Gets key info.
		/// </summary>
		public override KeyInfoBase Key 
		{
			// Reading the key creates the Guid on demand if none has been set, so a new record
			// gets its key the first time Key is read.
			get
			{
				return new KeyInfo<Guid>(this.StatusHistoryKey);
			}
		}		
		#endregion

		#region Property Fields
		//---String Fields---------------------
		
		private string m_assignee = string.Empty;
		private string m_createdBy = string.Empty;
		private string m_notes = string.Empty;
		
		//---Int Fields---------------------...
		
		private int m_recordNumber;
		private int m_postOrder;
		private int m_statusId;
		private int m_assigneeType;
		
		//---Guid Fields---------------------...
		
		private Guid m_statusHistoryKey;
		
		//---DateTime Fields---------------------...
		
		private DateTime m_creationDate;
		#endregion
		#region Public Properties
		//---String Properties---------------------
		
		
				/// <summary>
		/// Gets/sets a value of type 'string'.
		/// Max string length is 64
		/// </summary>
		public string Assignee
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_assignee;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_assignee = value;
			}
		}
		
				/// <summary>
		/// Gets/sets a value of type 'string'.
		/// Max string length is 16
		/// </summary>
		public string CreatedBy
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_createdBy;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_createdBy = value;
			}
		}
		
				/// <summary>
		/// Gets/sets a value of type 'string'.
		/// Max string length is 2000
		/// </summary>
		public string Notes
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_notes;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_notes = value;
			}
		}
		
		//---Int Properties---------------------...
		
				/// <summary>
		/// Gets/sets a value of type 'int'.
		/// </summary>
		public int RecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_recordNumber;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_recordNumber = value;
			}
		}
		
				/// <summary>
		/// Gets/sets a value of type 'int'.
		/// </summary>
		public int PostOrder
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_postOrder;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_postOrder = value;
			}
		}
		
				/// <summary>
		/// Gets/sets a value of type 'int'.
		/// </summary>
		public int StatusId
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_statusId;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_statusId = value;
			}
		}
		
				/// <summary>
		/// Gets/sets a value of type 'int'.
		/// </summary>
		public int AssigneeType
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_assigneeType;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_assigneeType = value;
			}
		}
		
		//---Guid Properties---------------------...
		
				/// <summary>
		/// Gets/sets a value of type 'Guid'.
		/// </summary>
		public Guid StatusHistoryKey
		{
			get
			{
				// Guid.Empty means no key yet. The getter assigns a new Guid once and returns that
				// same value on every later read, so the getter has a side effect.
				if (m_statusHistoryKey == Guid.Empty)
				{
					m_statusHistoryKey = Guid.NewGuid();
				}
						
				return m_statusHistoryKey;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_statusHistoryKey = value;
			}
		}
		
		//---DateTime Properties---------------------...
		
				/// <summary>
		/// Gets/sets a value of type 'DateTime'.
		/// </summary>
		public DateTime CreationDate
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return m_creationDate;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				m_creationDate = value;
			}
		}
		
		#endregion
		
		#region IPropertyTracking Members
	
		/// <exclude/>
		public override int GetGroupNumber(string propertyName)
		{

			// All listed properties load together in group 0; any other name returns -1, which
			// IsPropertyLoaded passes on to the base class.
			switch (propertyName)
			{
				case "RecordNumber":
				case "StatusHistoryKey":
				case "PostOrder":
				case "StatusId":
				case "Assignee":
				case "AssigneeType":
				case "CreationDate":
				case "CreatedBy":
				case "Notes":
					return 0;
				default:
					return -1;
			}

		}

		/// <exclude/>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);

			// For a known property the answer comes from whether its group was loaded, not from
			// tracking of that single property.
			if (groupNumber >= 0)
			{
				return base.HasGroupBeenLoaded(groupNumber);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}
		#endregion
		#region ICloneable members

		/// <summary>
		/// Make a copy of the information for this status note history record
		/// </summary>
		/// <returns>StatusNoteHistoryDHO</returns>
		public override object Clone()
		{
			StatusNoteHistoryDHO newInfo;

			// Use base object to do deep clone
			newInfo = (StatusNoteHistoryDHO)base.Clone();

			return newInfo;
		}

		#endregion		
    }
}
