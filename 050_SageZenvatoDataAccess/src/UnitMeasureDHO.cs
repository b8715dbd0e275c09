using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class provides all of the properties for the UnitMeasure DHO.
	/// </summary>
	[Serializable]
	public class UnitMeasureDHO : ZenvatoDHO
	{
		#region Constructors

		/// <summary>
		/// Default Constructor
		/// </summary>
		public UnitMeasureDHO()
			: base()
		{
			
		}

		#endregion

		#region Properties

		/// <summary>
		///	returns the Key for this table
		/// </summary>
		override public KeyInfoBase Key
		{
			// A new key object is built on each call from UMGuID, which may itself assign a fresh
			// Guid.
			get
			{
				// Get a key based on table, index and the parameter list
				KeyInfoBase key = new KeyInfo<Guid>(UMGuID);
				return key;
			}
		}
		
		/// <summary>Inactive</summary>
		/// <value>Inactive</value>
		public System.Boolean Inactive
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_inactive; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_inactive = value; }
		}
		private System.Boolean m_inactive;
		
		/// <summary>NoStockingUnits</summary>
		/// <value>NoStockingUnits</value>
		public System.Decimal NoStockingUnits
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_noStockingUnits; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_noStockingUnits = value; }
		}
		private System.Decimal m_noStockingUnits;
		
		/// <summary>Use long description</summary>
		/// <value>Use long description</value>
		public System.String UMDescription
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_uMDescription; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_uMDescription = value; }
		}
		private System.String m_uMDescription = String.Empty;
		
		/// <summary>Use identifiers which are Guids</summary>
		/// <value>Use identifiers which are Guids</value>
		public System.Guid UMGuID
		{
			// An empty Guid is replaced by a new one on first read, so an unsaved record always
			// has a key; the value then stays fixed unless set.
			get 
			{
				if (m_uMGuID == System.Guid.Empty)
				{
					m_uMGuID = System.Guid.NewGuid();
				}
				return m_uMGuID; 
			}
			[System.Diagnostics.DebuggerStepThrough]
			set { m_uMGuID = value; }
		}
		private System.Guid m_uMGuID;
		
		/// <summary>Short name Or description ID</summary>
		/// <value>Short name Or description ID</value>
		public System.String UMID
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_uMID; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_uMID = value; }
		}
		private System.String m_uMID = String.Empty;

		#endregion

		#region Base class overrides
		/// <summary>
		/// All properties belong to group 0; -1 means the name is not handled here and the base
		/// class decides.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "Inactive":
				case "NoStockingUnits":
				case "Revision":
				case "UMDescription":
				case "UMGuID":
				case "UMID":
					return (0);
			}
			return (-1);
		}

		/// <summary>
		/// This method determines whether a property (not group) is currently loaded
		/// </summary>
		/// <param name="propertyName">name of the property</param>
		/// <returns>true if loaded (even if null)</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
				// A property counts as loaded once its whole group has been read.
				return (HasGroupBeenLoaded(groupNumber));
			}
			else
			{
				return (base.IsPropertyLoaded(propertyName));
			}
		}

		/// <summary>
		/// Adds no copying of its own; all field copying is left to the base Clone.
		/// </summary>
		public override Object Clone()
		{
			UnitMeasureDHO clonedUnitMeasureDHO = (UnitMeasureDHO) base.Clone();
			return clonedUnitMeasureDHO;
		}
		#endregion
	}
}
