using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;
using System.Diagnostics;


namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// The class is marked serializable, so every field, including the nested records, has to stay
	/// serializable.
	/// </summary>
	[Serializable()]
	public class UPSUserInfoDHO : ZenvatoDHO
	{
		#region Constructors
		public UPSUserInfoDHO()
		{
			
		}
	
		#endregion //Constructors

	    #region DHO Methods
		/// <summary>
		/// Will return the Key for this DHO instance.
		/// </summary>
		/// <returns>Returns the <see cref="T:Sage.SBD.ACS.Framework.DataTypes.KeyInfoBase"></see> object that is associated with the current data.</returns>
		public override KeyInfoBase Key
		{
			// The key is built new on each read from GUID, so reading Key may itself assign the
			// GUID.
			get { return new KeyInfo<Guid>(GUID); }
		}

	
		/// <summary>
		/// Use this method to determine if this DHO has a specific property loaded (via the GetProperty methods).
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			// For a known property, loaded means its group has been loaded. Loading group 0
			// therefore counts every listed property as loaded at once.
			int groupId = GetGroupNumber(propertyName);
			if (groupId >= 0)
				return HasGroupBeenLoaded(groupId);
			return base.IsPropertyLoaded(propertyName);
		}
		
		/// <summary>
		/// Every mapped property belongs to group 0, the single load group. Any property added to
		/// this class must also be listed here. Otherwise it returns -1, and IsPropertyLoaded sends
		/// it to the base class instead of the group check.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch(propertyName)
			{
			case "AccountNumber"       :            return 0;
			case "BillingAddress"      :			return 0;
			case "BillingFaxNumber"    :            return 0;
			case "BillingPhoneNumber"  :            return 0;
			case "UseBillingAddress"   :            return 0;
			case "CompanyAddress"      :            return 0;
			case "CompanyEmail"        :            return 0;
			case "CompanyFaxNumber"    :            return 0;
			case "CompanyPhoneNumber"  :            return 0;
			case "CustomerClassification":			return 0;
			case "PickupType"          :			return 0;
			case "FEIN"                :            return 0;
			case "ContactRecordNumber" :            return 0;
			case "EmployeeRecordNumber":            return 0;
			case "LicenseNumber"       :            return 0;
			// GUID and Revision are in the same group, so they load together with the data fields.
			// Revision has no member in this class and is left to the base class.
			case "GUID"                :            return 0;
			case "Revision"            :            return 0;
			case "NextShipmentNumber"  :            return 0;
			case "Password"            :            return 0;
			case "PickupFloor"         :            return 0;
			case "PickupRoom"          :            return 0;
			case "CloseTime"           :            return 0;
			case "ReadyByTime"         :            return 0;
			case "UserID"              :            return 0;
			case "WebAddress"          :            return 0;
			}
			// -1 marks a name this class does not own. IsPropertyLoaded only uses the group check
			// when the result is zero or more.
			return -1;
		}
		
	    /// <summary>
		/// Will return a copy of this DHO complete with all the data associated to this instance.
		/// </summary>
		/// <returns>Returns a full copy of this DHO. Note that this returns a Object, not a UPSUserInfoDHO instance.</returns>
		public override object Clone()
		{
			// base.Clone() is trusted to copy the value fields. The four nested records below are
			// reference types, so each is cloned here so that the copy and the original never
			// share an address or time object.
			UPSUserInfoDHO newCopy = (UPSUserInfoDHO)base.Clone();    

			// A null field is left as it is on the copy instead of being created. The lazy getters
			// will create it later on whichever instance reads it first.
			if (m_billingAddress != null) 
				newCopy.m_billingAddress = (NameAndAddressData)m_billingAddress.Clone();    
			if (m_companyAddress != null) 
				newCopy.m_companyAddress = (NameAndAddressData)m_companyAddress.Clone();    
			if (m_CloseTime != null) 
				newCopy.m_CloseTime = (TimeStructData)m_CloseTime.Clone();   
			if (m_ReadyByTime != null) 
				newCopy.m_ReadyByTime = (TimeStructData)m_ReadyByTime.Clone();   
			return newCopy;
		}
		#endregion // DHO Methods

		#region Public Properties
		/// <summary>
		/// This property holds Account Number for the UPS User Info.
		/// </summary>
		public string AccountNumber
		{
			[DebuggerStepThrough()]
			get {return m_accountNumber;}
			[DebuggerStepThrough()]
			set {m_accountNumber = value;}
		}
		
		/// <summary>
		/// This property holds Billing Fax Number for the UPS User Info.
		/// </summary>
		public string BillingFaxNumber
		{
			[DebuggerStepThrough()]
			get {return m_billingFaxNumber;}
			[DebuggerStepThrough()]
			set {m_billingFaxNumber = value;}
		}
		
		/// <summary>
		/// This property holds Billing Phone Number for the UPS User Info.
		/// </summary>
		public string BillingPhoneNumber
		{
			[DebuggerStepThrough()]
			get {return m_billingPhoneNumber;}
			[DebuggerStepThrough()]
			set {m_billingPhoneNumber = value;}
		}
		
		/// <summary>
		/// This property holds whether or not to use billing address.
		/// </summary>
		public bool UseBillingAddress
		{
			[DebuggerStepThrough()]
			get {return m_useBillingAddress;}
			[DebuggerStepThrough()]
			set {m_useBillingAddress = value;}
		}
		
		/// <summary>
		/// This property holds Email for the UPS User Info.
		/// </summary>
		public string CompanyEmail
		{
			[DebuggerStepThrough()]
			get {return m_companyEmail;}
			[DebuggerStepThrough()]
			set {m_companyEmail = value;}
		}
		
		/// <summary>
		/// This property holds Fax Number for the UPS User Info.
		/// </summary>
		public string CompanyFaxNumber
		{
			[DebuggerStepThrough()]
			get {return m_companyFaxNumber;}
			[DebuggerStepThrough()]
			set {m_companyFaxNumber = value;}
		}
		
		/// <summary>
		/// This property holds Phone Number for the UPS User Info.
		/// </summary>
		public string CompanyPhoneNumber
		{
			[DebuggerStepThrough()]
			get {return m_companyPhoneNumber;}
			[DebuggerStepThrough()]
			set {m_companyPhoneNumber = value;}
		}
		
		/// <summary>
		/// This property holds Customer Classification for the UPS User Info.
		/// </summary>
		public CustomerClassificationType CustomerClassification
		{
			[DebuggerStepThrough()]
			get {return m_customerClassification;}
			[DebuggerStepThrough()]
			set {m_customerClassification = value;}
		}
		
		/// <summary>
		/// This property holds PickupType for the UPS User Info.
		/// </summary>
		public PickupType PickupType
		{
			[DebuggerStepThrough()]
			get {return m_pickupType;}
			[DebuggerStepThrough()]
			set {m_pickupType = value;}
		}
		
		/// <summary>
		/// This property holds FEIN for the UPS User Info.
		/// </summary>
		public string FEIN
		{
			[DebuggerStepThrough()]
			get {return m_FEIN;}
			[DebuggerStepThrough()]
			set {m_FEIN = value;}
		}
		
		/// <summary>
		/// This property holds Contact Record Number for the UPS User Info.
		/// </summary>
		public long ContactRecordNumber
		{
			[DebuggerStepThrough()]
			get {return m_contactRecNum;}
			[DebuggerStepThrough()]
			set {m_contactRecNum = value;}
		}
		
		/// <summary>
		/// This property holds Employee Record Number for the UPS User Info.
		/// </summary>
		public long EmployeeRecordNumber
		{
			[DebuggerStepThrough()]
			get {return m_employeeRecNum;}
			[DebuggerStepThrough()]
			set {m_employeeRecNum = value;}
		}
		
		/// <summary>
		/// This property holds License Number for the UPS User Info.
		/// </summary>
		public string LicenseNumber
		{
			[DebuggerStepThrough()]
			get {return m_licenseNumber;}
			[DebuggerStepThrough()]
			set {m_licenseNumber = value;}
		}
		
		/// <summary>
		/// This property holds the Unique ID for the record
		/// </summary>
		public Guid GUID
		{
            // The getter has a side effect: the first read of an empty GUID creates and stores a
            // new one. Key, and anything else that reads GUID, therefore fixes the identity at
            // that moment. Set GUID before any read when loading an existing record, or the record
            // gets a fresh, unrelated id.
            get
            {
                if (m_GUID == Guid.Empty)
                {
                    //Assigns GUID on first read.
                    m_GUID = Guid.NewGuid();
                }

                return m_GUID;
            }
			[DebuggerStepThrough()]
			set {m_GUID = value;}
		}
		
		/// <summary>
		/// This property holds Next Shipment Number for the UPS User Info.
		/// </summary>
		public string NextShipmentNumber
		{
			[DebuggerStepThrough()]
			get {return m_nextShipmentNumber;}
			[DebuggerStepThrough()]
			set {m_nextShipmentNumber = value;}
		}
		
		/// <summary>
		/// This property holds Password for the UPS User Info.
		/// </summary>
		public string Password
		{
			[DebuggerStepThrough()]
			get {return m_password;}
			[DebuggerStepThrough()]
			set {m_password = value;}
		}
		
		/// <summary>
		/// This property holds Pickup Floor for the UPS User Info.
		/// </summary>
		public string PickupFloor
		{
			[DebuggerStepThrough()]
			get {return m_pickupFloor;}
			[DebuggerStepThrough()]
			set {m_pickupFloor = value;}
		}
		
		/// <summary>
		/// This property holds Pickup Room for the UPS User Info.
		/// </summary>
		public string PickupRoom
		{
			[DebuggerStepThrough()]
			get {return m_pickupRoom;}
			[DebuggerStepThrough()]
			set {m_pickupRoom = value;}
		}
		
		/// <summary>
		/// This property holds User ID for the UPS User Info.
		/// </summary>
		public string UserID
		{
			[DebuggerStepThrough()]
			get {return m_UserID;}
			[DebuggerStepThrough()]
			set {m_UserID = value;}
		}
		
		/// <summary>
		/// This property holds the URL for the UPS User Info.
		/// </summary>
		public string WebAddress
		{
			[DebuggerStepThrough()]
			get {return m_webAddress;}
			[DebuggerStepThrough()]
			set {m_webAddress = value;}
		}
		
		/// <summary>
		///This property holds the Billing address of the UPS User Info (as a NameAndAddressData structure).
		/// </summary>
		public NameAndAddressData BillingAddress
		{
		    get
		    {
                // The address is created on first read, so this getter never returns null. It can
                // still return null if null was assigned through the setter.
                if (m_billingAddress == null)
                {
                    m_billingAddress = new NameAndAddressData();
                }

		        return m_billingAddress;
		    }
			[DebuggerStepThrough()]
			set {m_billingAddress = value;}
		}
		
		/// <summary>
		///This property holds the Company Address of the UPS User Info (as a NameAndAddressData structure).
		/// </summary>
		public NameAndAddressData CompanyAddress
		{
		    get
		    {
                // Same lazy creation as BillingAddress. Clone copies only a non-null field, so a
                // copy made before the first read will get its own new empty address.
                if (m_companyAddress == null)
                {
                    m_companyAddress = new NameAndAddressData();
                }

		        return m_companyAddress;
		    }
			[DebuggerStepThrough()]
			set {m_companyAddress = value;}
		}
		
		/// <summary>
		///This property holds the Close Time of the UPS User Info (as a TimeStructData structure).
		/// </summary>
		public TimeStructData CloseTime
		{
		    get
		    {
                // The time record is created on first read. The setter accepts null, and the next
                // read replaces it with a new empty record.
                if (m_CloseTime == null)
                {
                    m_CloseTime = new TimeStructData();
                }

		        return m_CloseTime;
		    }
			[DebuggerStepThrough()]
			set {m_CloseTime = value;}
		}
		
		/// <summary>
		///This property holds the Ready By Time of the UPS User Info (as a TimeStructData structure).
		/// </summary>
		public TimeStructData ReadyByTime
		{
		    get
		    {
                // Same lazy creation as CloseTime.
                if (m_ReadyByTime == null)
                {
                    m_ReadyByTime = new TimeStructData();
                }

		        return m_ReadyByTime;
		    }
			[DebuggerStepThrough()]
			set {m_ReadyByTime = value;}
		}
		
		#endregion  // Public Properties


		#region Private Properties
		/// <summary>
		/// The nested records start as null and are filled by the lazy getters. This lets Clone
		/// skip records that were never touched.
		/// </summary>
		private NameAndAddressData m_billingAddress;
		private bool m_useBillingAddress;
		private NameAndAddressData m_companyAddress;
		private CustomerClassificationType m_customerClassification;
		private PickupType m_pickupType;
		private long m_contactRecNum;
		private long m_employeeRecNum;
		private Guid m_GUID;
		private TimeStructData m_CloseTime;
		private TimeStructData m_ReadyByTime;
		/// <summary>
		/// String fields start as empty strings, so reading an unset value never gives null. The
		/// setters do not guard against assigning null.
		/// </summary>
		private string m_accountNumber = string.Empty;
		private string m_billingFaxNumber = string.Empty;
		private string m_billingPhoneNumber = string.Empty;
		private string m_companyEmail = string.Empty;
		private string m_companyFaxNumber = string.Empty;
		private string m_companyPhoneNumber = string.Empty;
		private string m_FEIN = string.Empty;
		private string m_licenseNumber = string.Empty;
		private string m_nextShipmentNumber = string.Empty;
		private string m_password = string.Empty;
		private string m_pickupFloor = string.Empty;
		private string m_pickupRoom = string.Empty;
		private string m_UserID = string.Empty;
		private string m_webAddress = string.Empty;
		#endregion //Private Properties
	}
}
