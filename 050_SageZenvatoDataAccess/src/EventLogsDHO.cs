using System;
using System.Diagnostics;

using Sage.Zenvato.Common;

using Sage.Zenvato.DataTypes;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Project: DataAccess.
	/// 
	/// File: EventLogsDHO.cs
	///
	/// Description: Contains an EventLog record
	/// 
	/// Business rules: none
	/// </summary>
	[Serializable]
	public class EventLogsDHO : ZenvatoDHO
	{
		//
		// EventLogsDHO constructor
		//
		#region EventLogsDHO Constructor
		
		/// <summary>
		/// EventLogsDHO constructor
		/// </summary>
		public EventLogsDHO()
		{
		}

		#endregion
		
		//
		// Define the one way on how to identify this object
		//
		#region Definition of the primary key(s)

		///<summary>
		/// This method will return the key that makes this object unique from the others
		///</summary>
		///<value>The <see cref="KeyInfoBase">Key</see> overide</value>
		public override KeyInfoBase Key
		{
			get
			{
				// The identity is always the GUID. Reading Guid here gives a fresh log record its
				// GUID.
				return (new KeyInfo<Guid>(this.Guid));
			}
		}
		
		#endregion
	

		//
		// Property definitions here
		//
		#region Public Property Methods

		/// <summary>
		/// Get or sets Completed.
		/// </summary>
        public bool Completed
		{
            [DebuggerStepThrough()]
            get { return m_completed; }
            [DebuggerStepThrough()]
            set { m_completed = value; }
		}

		/// <summary>
		/// Get or sets CompletedDate.
		/// </summary>
        public DateTime CompletedDate
		{
            [DebuggerStepThrough()]
            get { return m_completedDate; }
            [DebuggerStepThrough()]
            set { m_completedDate = value; }
		}

		/// <summary>
		/// Get or sets Days.
		/// </summary>
        public uint Days
		{
            [DebuggerStepThrough()]
            get { return m_days; }
            [DebuggerStepThrough()]
            set { m_days = value; }
		}

		/// <summary>
		/// Get or sets DisplayInCalendar.
		/// </summary>
        public bool DisplayInCalendar
		{
            [DebuggerStepThrough()]
            get { return m_displayInCalendar; }
            [DebuggerStepThrough()]
            set { m_displayInCalendar = value; }
		}

		/// <summary>
		/// Get or sets EventDate.
		/// </summary>
        public DateTime EventDate
		{
            [DebuggerStepThrough()]
            get { return m_eventDate; }
            [DebuggerStepThrough()]
            set { m_eventDate = value; }
		}

		/// <summary>
		/// Get or sets EventDaysType.
		/// </summary>
        public uint EventDaysType
		{
            [DebuggerStepThrough()]
            get { return m_eventDaysType; }
            [DebuggerStepThrough()]
            set { m_eventDaysType = value; }
		}

		/// <summary>
		/// Get or sets EventIDType.
		/// </summary>
        public EventIDType EventIDType
		{
            [DebuggerStepThrough()]
            get { return m_eventIDType; }
            [DebuggerStepThrough()]
            set { m_eventIDType = value; }
		}

		/// <summary>
		/// Get or sets EventLogNum.
		/// </summary>
        public int EventLogNum
		{
            [DebuggerStepThrough()]
            get { return m_eventLogNum; }
            [DebuggerStepThrough()]
            set { m_eventLogNum = value; }
		}

		/// <summary>
		/// Get or sets EventNote.
		/// </summary>
        public string EventNote
		{
            [DebuggerStepThrough()]
            get { return m_eventNote; }
            [DebuggerStepThrough()]
            set { m_eventNote = value; }
		}

		/// <summary>
		/// Get or sets EventRecurFreq.
		/// </summary>
        public uint EventRecurFreq
		{
            [DebuggerStepThrough()]
            get { return m_eventRecurFreq; }
            [DebuggerStepThrough()]
            set { m_eventRecurFreq = value; }
		}

		/// <summary>
		/// Get or sets EventType.
		/// </summary>
        public string EventType
		{
            [DebuggerStepThrough()]
            get { return m_eventType; }
            [DebuggerStepThrough()]
            set { m_eventType = value; }
		}

		/// <summary>
		/// Get or sets Guid.
		/// </summary>
		public Guid Guid
		{
			get 
			{
			    // An empty GUID means "not yet assigned". The first read creates one and keeps it,
			    // so Guid.Empty is never returned.
			    if (m_Guid == Guid.Empty)
			    {
			        m_Guid = Guid.NewGuid();
			    }

				return (m_Guid); 
			}
			[DebuggerStepThrough()]
			set { m_Guid = value; }
		}

		/// <summary>
		/// Get or sets PostOrder.
		/// </summary>
        public uint PostOrder
		{
            [DebuggerStepThrough()]
            get { return m_postOrder; }
            [DebuggerStepThrough()]
            set { m_postOrder = value; }
		}

		/// <summary>
		/// Get or sets RecordNumber.
		/// </summary>
        public int RecordNumber
		{
            [DebuggerStepThrough()]
            get { return m_recordNumber; }
            [DebuggerStepThrough()]
            set { m_recordNumber = value; }
		}

		/// <summary>
		/// Get or sets RecurSeries.
		/// </summary>
        public uint RecurSeries
		{
            [DebuggerStepThrough()]
            get { return m_recurSeries; }
            [DebuggerStepThrough()]
            set { m_recurSeries = value; }
		}

		/// <summary>
		/// Get or sets SystemType.
		/// </summary>
        public EventSystemType SystemType
		{
            [DebuggerStepThrough()]
            get { return m_systemType; }
            [DebuggerStepThrough()]
            set { m_systemType = value; }
		}
		
		#endregion	  


		#region Private Member Variables
		
		private bool m_completed;
		/// <summary>
		/// CompletedDate and EventDate are not nullable. Until they are set, they hold
		/// DateTime.MinValue.
		/// </summary>
		private DateTime m_completedDate;
		private uint m_days;
		private bool m_displayInCalendar;
		private DateTime m_eventDate;
		private uint m_eventDaysType;
		private EventIDType m_eventIDType;
		private int m_eventLogNum;
		/// <summary>
		/// The text fields start empty rather than null.
		/// </summary>
		private string m_eventNote = string.Empty;
		private uint m_eventRecurFreq;
		private string m_eventType = string.Empty;
		private Guid m_Guid;
		private uint m_postOrder;
		private int m_recordNumber;
		private uint m_recurSeries;
		private EventSystemType m_systemType;
		
		#endregion	  

		#region IDatabaseObject Members

		/// <summary>
		/// <see cref="EntityDHO.GetGroupNumber"/>
		/// </summary>
		/// <remarks>
		/// Objects with simple primative types are included in group 0.
		/// In cases where there are many properties, they will be divided up into 
		/// logical sub-groups so that the DHO can be loaded in pieces on demand.
		/// </remarks>
		public override int GetGroupNumber(string propertyName)
		{
			// Every listed property, including Revision, is loaded as one group 0. Names not
			// listed return -1 and are left to the base class.
			switch (propertyName)
			{
				case "Guid":
				case "EventLogNum":
				case "PostOrder":
				case "EventType":
				case "SystemType":
				case "RecordNumber":
				case "EventNote":
				case "EventDate":
				case "RecurSeries":
				case "EventRecurFreq":
				case "Days":
				case "EventDaysType":
				case "DisplayInCalendar":
				case "Completed":
				case "CompletedDate":
				case "EventIDType":
				case "Revision":
					return(0);
				default:
					return(-1);
			}
		}

		/// <summary>
		/// <see cref="EntityDHO.IsPropertyLoaded"/>
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			// A negative group means the name is not one of this record's own properties.
			if (groupNumber < 0)
			{
			    return (base.IsPropertyLoaded(propertyName));
			}

		    return(this.HasGroupBeenLoaded(groupNumber));
		}
		
		#endregion

		#region ICloneableEx Members
	
		/// <summary>
		/// Shallow clone of this object, and all properties set at the time of cloning.  This excludes indirectly owned objects.
		/// </summary>
		public override object Clone()
		{ 
			// The base class does the copy. No field here owns another object, so nothing more is
			// cloned.
			EventLogsDHO cloned = (EventLogsDHO) base.Clone();
			return cloned;
		}

		#endregion
	}
}
