using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Data holder object for a message trigger record.
	/// </summary>
	[Serializable]
	public class MessageTriggersDHO : ZenvatoDHO
	{
		#region //// Constructors/Destructors
		public MessageTriggersDHO()
		{
		}
		#endregion //// Constructors/Destructors

		#region //// Properties
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<Guid>(this.Guid); }
		}

		private System.Guid m_guid = System.Guid.Empty;
		public System.Guid Guid
		{
			get
			{
				// An empty Guid is swapped for a new one on first read, so a trigger gets its
				// identity lazily and Key never reports Guid.Empty. Reading Guid before assigning
				// the stored value creates an id that the later assignment overwrites.
				if(m_guid == System.Guid.Empty)
					m_guid = System.Guid.NewGuid();

				return m_guid;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set{m_guid = value;}
		}

		private Sage.Zenvato.DataTypes.TrackingType m_trackingType;
		public Sage.Zenvato.DataTypes.TrackingType TrackingType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{return m_trackingType;}
			[System.Diagnostics.DebuggerStepThrough]
			set{m_trackingType = value;}
		}

		/// <summary>
		/// Need this to differentiate between Holds, reports, and other tracking types.
		/// </summary>
		private string m_ID = String.Empty;
		public string ID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{return m_ID;}
			[System.Diagnostics.DebuggerStepThrough]
			set{m_ID = value;}
		}

		private string m_machineUserName = String.Empty;
		public string MachineUserName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{return m_machineUserName;}
			[System.Diagnostics.DebuggerStepThrough]
			set{m_machineUserName = value;}
		}

		private uint m_useCount = 0;
		public uint UseCount
		{
			[System.Diagnostics.DebuggerStepThrough]
			get{return m_useCount;}
			[System.Diagnostics.DebuggerStepThrough]
			set{m_useCount = value;}
		}

		#endregion //// Properties

		#region //// Group mgmt

		public override int GetGroupNumber(string propertyName)
		{
			// Every property of this record, Revision included, belongs to group 0; any other name
			// returns -1 and is left to the base class.
			if(propertyName == "Guid" ||
				propertyName == "TrackingType" ||
				propertyName == "ID" ||
				propertyName == "MachineUserName" ||
				propertyName == "UseCount" ||
				propertyName == "Revision")
			{
				return 0;
			}
			else
				return -1;
		}


		/// <summary>
		/// Subclasses that support grouping will implement this function.
		/// This function determines if the property with the given name
		/// has been loaded into this DHO yet.  This logic generally uses
		/// GetGroupNumber and HasGroupBeenLoaded.
		/// </summary>
		/// <param name="propertyName">string name of this property</param>
		/// <returns></returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);

			// If we know about this property here, just check our group status
			if (groupNumber >= 0)
				return this.HasGroupBeenLoaded(groupNumber);

			else
				return base.IsPropertyLoaded(propertyName);
		}

		#endregion ////

		#region //// Cloning

		public override object Clone()
		{
			// The clone carries over the group status from the base copy, so loaded groups stay
			// loaded on the copy.
			MessageTriggersDHO dho = (MessageTriggersDHO)base.Clone();

            // The group status will get cloned so we don't have to do anything with it

			return dho;
		}

		#endregion ////

	}
}
