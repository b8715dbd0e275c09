using System;
using System.Diagnostics;
using System.Security.Permissions;

using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// VendorInsuranceDHO class.
	/// </summary>
	[Serializable]
	public class VendorInsuranceDHO : ZenvatoDHO
	{
		#region Fields
		private string m_insuranceNotes = string.Empty;
		private DateTime? m_expirationDate;
		private Guid m_Guid;
		private VendorInsuranceType m_insuranceType;
		private string m_insurCompanyName = string.Empty;
		private string m_policyNum = string.Empty;
		private int m_vendorRecordNumber;
		#endregion Fields

		#region Constructors
		/// <summary>
		///   Constructor.
		/// </summary>
		public VendorInsuranceDHO() : base()
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// The key is built from the Guid property, so reading Key on a new record assigns its
		/// Guid.
		/// </summary>
		public override KeyInfoBase Key
		{
			get { return new KeyInfo<Guid>(Guid); }
		}

		///<summary>
		///	Gets or sets the ExpirationDate field within the VendorInsurance.
		///</summary>
		public DateTime? ExpirationDate
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_expirationDate;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_expirationDate = value;
			}
		}


		///<summary>
		///	Gets or sets the Guid field within the VendorInsurance.
		///</summary>
		public Guid Guid
		{
			get
			{
				// An empty Guid is replaced on first read and kept, so an unsaved record gets a
				// stable identity; a stored Guid set through the setter is never replaced.
				if (m_Guid == Guid.Empty)
				{
					m_Guid = Guid.NewGuid();
				}				
				return this.m_Guid;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_Guid = value;
			}
		}


		///<summary>
		///	Gets or sets the InsuranceNotes field within the VendorInsurance.
		///</summary>
		public string Notes
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_insuranceNotes;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_insuranceNotes = value;
			}
		}


		///<summary>
		///	Gets or sets the InsuranceType field within the VendorInsurance.
		///</summary>
		public VendorInsuranceType InsuranceType
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_insuranceType;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_insuranceType = value;
			}
		}


		///<summary>
		///	Gets or sets the InsurCompanyName field within the VendorInsurance.
		///</summary>
		public string CompanyName
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_insurCompanyName;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_insurCompanyName = value;
			}
		}


		///<summary>
		///	Gets or sets the PolicyNum field within the VendorInsurance.
		///</summary>
		public string PolicyNum
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_policyNum;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_policyNum = value;
			}
		}


		///<summary>
		///	Gets or sets the VendorRecordNumber field within the VendorInsurance.
		///</summary>
		public int VendorRecordNumber
		{
			[DebuggerStepThrough]
			get
			{
				return this.m_vendorRecordNumber;
			}
			[DebuggerStepThrough]
			set
			{
				this.m_vendorRecordNumber = value;
			}
		} 

		#endregion Properties

		#region Methods

		/// <summary>
		/// Every mapped property sits in group 0; -1 marks a name this class does not map, which
		/// IsPropertyLoaded then hands to the base class.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "ExpirationDate":
					return 0;
				case "Guid":
					return 0;
				case "Notes":
					return 0;
				case "InsuranceType":
					return 0;
				case "CompanyName":
					return 0;
				case "PolicyNum":
					return 0;
				case "Revision":
					return 0;
				case "VendorRecordNumber":
					return 0;
					
			}
			
			return -1;
		}
		
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if (groupNumber >= 0)
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			
			return base.IsPropertyLoaded(propertyName);
		}
		
		
		/// <summary>
		/// Adds no copying of its own, so the fields are copied only as far as the base Clone
		/// copies them.
		/// </summary>
		public override object Clone()
		{
			VendorInsuranceDHO clonedDHO = (VendorInsuranceDHO)base.Clone();
			
			return clonedDHO;
		}
		#endregion Methods
	}
}
