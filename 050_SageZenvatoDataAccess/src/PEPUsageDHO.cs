/*
 * Holds one usage record in memory as a serializable data object whose properties are plain
 * get/set pairs, all of them in load group 0. GetGroupNumber maps each property name to that
 * group, and IsPropertyLoaded turns the answer into a check on whether that group has been loaded,
 * deferring to the base class for names it does not list. The Key given to other objects wraps the
 * Guid, which is created on first read if still empty. Clone adds nothing to the base copy.
 */
using System;
using System.Diagnostics;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	#region DHO
	/// <summary>
	/// PEPUsageDHO is a DHO that represents a PEPUsage Info entity
	/// </summary>
	[Serializable()]
	public class PEPUsageDHO : ZenvatoDHO
	{
		#region Constructors
		public PEPUsageDHO() {}
		#endregion

		#region Override properties and methods
		/// <summary>
		/// The KeyInfo other DHOs should use when saving HAS_A property.
		/// </summary>
		public override KeyInfoBase Key { get { return new KeyInfo<System.Guid>(this.Guid); } }
		#endregion

		#region Member Variables
		/// <summary>
		/// Starts as Guid.Empty; the Guid getter swaps that for a newly generated value the first
		/// time it is read.
		/// </summary>
		private System.Guid m_guid;
		private System.Guid m_ptUserGuid;
		private int m_recordNumber;
		private int m_totaltime;
		private DateTime m_usageDate;
		private int m_activationCount;
		/// <summary>
		/// String fields start as string.Empty, so a new object reports empty text rather than null
		/// until set.
		/// </summary>
		private string m_trackingId = string.Empty;
		private uint m_trackingtype;
		private string m_machineId = string.Empty;
		private string m_userId = string.Empty;
		private int m_helpPresses;
		#endregion

		#region Properties

		#region Guid
		public System.Guid Guid
		{
			// Reading an Empty Guid stores a new one, so later reads and the Key return that same
			// value; assigning Guid.Empty makes the next read generate a different one.
			get { if(m_guid == Guid.Empty) m_guid = System.Guid.NewGuid(); return m_guid; }
			[DebuggerStepThrough()]
			set { m_guid = value; }
		}
		#endregion


		#region PTUserGuid
		public System.Guid PTUserGuid
		{
			[DebuggerStepThrough()]
			get { return m_ptUserGuid; }
			[DebuggerStepThrough()]
			set { m_ptUserGuid = value; }
		}
		#endregion


		#region RecordNumber
		public int RecordNumber
		{
			[DebuggerStepThrough()]
			get { return m_recordNumber; }
			[DebuggerStepThrough()]
			set { m_recordNumber = value; }
		}
		#endregion


		#region TotalTime
		public int TotalTime
		{
			[DebuggerStepThrough()]
			get { return m_totaltime; }
			[DebuggerStepThrough()]
			set { m_totaltime = value; }
		}
		#endregion


		#region UsageDate
		public DateTime UsageDate
		{
			[DebuggerStepThrough()]
			get { return m_usageDate; }
			[DebuggerStepThrough()]
			set { m_usageDate = value; }
		}
		#endregion


		#region ActivationCount
		public int ActivationCount
		{
			[DebuggerStepThrough()]
			get { return m_activationCount; }
			[DebuggerStepThrough()]
			set { m_activationCount = value; }
		}
		#endregion


		#region TrackingId
		public string TrackingId
		{
			[DebuggerStepThrough()]
			get { return m_trackingId; }
			[DebuggerStepThrough()]
			set { m_trackingId = value; }
		}
		#endregion


		#region TrackingType
		public uint TrackingType
		{
			[DebuggerStepThrough()]
			get { return m_trackingtype; }
			[DebuggerStepThrough()]
			set { m_trackingtype = value; }
		}
		#endregion


		#region MachineId
		public string MachineId
		{
			[DebuggerStepThrough()]
			get { return m_machineId; }
			[DebuggerStepThrough()]
			set { m_machineId = value; }
		}
		#endregion


		#region UserId
		public string UserId
		{
			[DebuggerStepThrough()]
			get { return m_userId; }
			[DebuggerStepThrough()]
			set { m_userId = value; }
		}
		#endregion


		#region HelpPresses
		public int HelpPresses
		{
			[DebuggerStepThrough()]
			get { return m_helpPresses; }
			[DebuggerStepThrough()]
			set { m_helpPresses = value; }
		}
		#endregion
		#endregion

		#region Methods
		#region GetGroupNumber
		/// <summary>
		/// Get the associated grouped number given the property name
		/// </summary>
		/// <param name="propertyName">Member property name</param>
		/// <returns>int >= 0 if found</returns>
		public override int GetGroupNumber(string propertyName)
		{
			// The switch is case-sensitive, so only these exact spellings return group 0; any
			// other name, including a null one, falls through to -1.
			switch(propertyName)
			{
				case "Guid":
				case "PTUserGuid":
				case "RecordNumber":
				case "TotalTime":
				case "UsageDate":
				case "ActivationCount":
				case "TrackingId":
				case "TrackingType":
				case "MachineId":
				case "UserId":
				case "HelpPresses": return 0;
			}
			return -1;
		}
		#endregion


		#region IsPropertyLoaded
		public override bool IsPropertyLoaded(string propertyName)
		{
			// For a known name the result depends only on group 0, so every listed property
			// reports loaded or not loaded together.
			int groupNum = this.GetGroupNumber(propertyName);
			if (groupNum >= 0)
				return this.HasGroupBeenLoaded(groupNum);
			
			// Names outside this class's list are left to the base class to judge.
			return base.IsPropertyLoaded (propertyName);
		}
		#endregion


		#region Clone
		public override object Clone()
		{
			// No field is adjusted after the base copy, so the result is exactly what the base
			// Clone produces.
			PEPUsageDHO dho = (PEPUsageDHO)base.Clone();
			return dho;
		}
		#endregion
		#endregion
	}
	#endregion
}
