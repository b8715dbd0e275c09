using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;


namespace Sage.Zenvato.DataAccess {

	/// <summary>
	/// Data Holder Object for the BelviVanAcntIDMap table in the database.
	/// </summary>
	[Serializable()]
	public class BelviVanAcntIDMapDHO : ZenvatoDHO
	{
		private Int32 m_RecordNumber;
		private Guid m_BelviVanAcntID = Guid.Empty;
		private Guid m_AccountID = Guid.Empty;

		/// <summary>
		/// Default constructor
		/// </summary>
		public BelviVanAcntIDMapDHO() : base()
		{
		}

		/// <summary>
		/// Key used for quick lookup into the object.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
					// The key is built from RecordNumber, so it is 0 until the row has been
					// inserted and the number assigned.
					return new KeyInfo<int>(RecordNumber);
			}
		}


		public Int32 RecordNumber
		{
			[DebuggerStepThrough]
			get { return m_RecordNumber; }
			[DebuggerStepThrough]
			set
			{
					m_RecordNumber = value;

			}
		}

		/// <summary>
		/// Reading this property while it is still empty generates and stores a new Guid. A getter
		/// therefore never returns Guid.Empty, and merely reading it changes the object.
		/// </summary>
		public Guid BelviVanAcntID
		{
			get 
			{
					if (m_BelviVanAcntID == Guid.Empty)
					{
						m_BelviVanAcntID = Guid.NewGuid();
					}

					return m_BelviVanAcntID; 
			}
			[DebuggerStepThrough]
			set
			{
					m_BelviVanAcntID = value;

			}
		}

		/// <summary>
		/// Same rule as BelviVanAcntID: the first read of an empty value creates a new Guid.
		/// </summary>
		public Guid AccountID
		{
			get 
			{
					if (m_AccountID == Guid.Empty)
					{
						m_AccountID = Guid.NewGuid();
					}

					return m_AccountID; 
			}
			[DebuggerStepThrough]
			set
			{
					m_AccountID = value;

			}
		}


		/// <summary>
		/// Gets the property's group number. 
		/// Group 0 is always loaded when the main row is fetched.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
					case "RecordNumber":
					case "BelviVanAcntID":
					case "AccountID":
						return 0;

					default:
						Debug.WriteLine("Unknown PropertyName: " + propertyName );
						return -1;
			}
		}

		/// <summary>
		/// Returns true if given property has been loaded from the database.
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
					return HasGroupBeenLoaded(groupNumber);
			}
			else
			{
					return base.IsPropertyLoaded(propertyName);
			}
		}

		/// <summary>
		/// Creates a clone of this object.
		/// </summary>
		public override object Clone()
		{
			BelviVanAcntIDMapDHO returnValue = (BelviVanAcntIDMapDHO) base.Clone();
			return returnValue;
		}


	}

}
