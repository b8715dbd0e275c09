using System;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Legacy;

namespace Sage.Zenvato.BusinessLogic
{
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(UPSUserInfoFactory)),
	RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(UPSUserInfoDLO)),
	RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
	public class UPSUserInfo : Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject,
		IKeyedData<KeyInfo<System.Guid>>
	{
		/// <summary>
		/// These lengths match the MaxLength given in each property's ValidateStringLength
		/// attribute, and the two must be changed together.
		/// </summary>
		public const int LENGTH_ACCOUNT_NUMBER = 18;
		public const int LENGTH_BILLING_ADDRESS_NAME = 39;
		public const int LENGTH_BILLING_ADDRESS_ADDRESS1 = 30;
		public const int LENGTH_BILLING_ADDRESS_ADDRESS2 = 30;
		public const int LENGTH_BILLING_ADDRESS_CITY = 20;
		public const int LENGTH_BILLING_ADDRESS_STATE = 2;
		public const int LENGTH_BILLING_ADDRESS_ZIP = 12;
		public const int LENGTH_BILLING_ADDRESS_COUNTRY = 15;
		public const int LENGTH_BILLING_FAX_NUMBER = 20;
		public const int LENGTH_BILLING_PHONE_NUMBER = 20;
		public const int LENGTH_COMPANY_ADDRESS_NAME = 39;
		public const int LENGTH_COMPANY_ADDRESS_ADDRESS1 = 30;
		public const int LENGTH_COMPANY_ADDRESS_ADDRESS2 = 30;
		public const int LENGTH_COMPANY_ADDRESS_CITY = 20;
		public const int LENGTH_COMPANY_ADDRESS_STATE = 2;
		public const int LENGTH_COMPANY_ADDRESS_ZIP = 12;
		public const int LENGTH_COMPANY_ADDRESS_COUNTRY = 15;
		public const int LENGTH_COMPANY_EMAIL = 50;
		public const int LENGTH_COMPANY_FAX_NUMBER = 20;
		public const int LENGTH_COMPANY_PHONE_NUMBER = 20;
		public const int LENGTH_FEIN = 15;
		public const int LENGTH_LICENSE_NUMBER = 49;
		public const int LENGTH_NEXT_SHIPMENT_NUMBER = 20;
		public const int LENGTH_PASSWORD = 49;
		public const int LENGTH_PICKUP_FLOOR = 3;
		public const int LENGTH_PICKUP_ROOM = 8;
		public const int LENGTH_USER_ID = 49;
		public const int LENGTH_WEB_ADDRESS = 255;

		#region "Constructors"

		public UPSUserInfo()
			: base ()
		{
			// Every constructor sets Allow, so a concurrent save can be reconciled through Merge
			// instead of being rejected outright.
			MergeRule = TableMergeRule.Allow;

		}

		public UPSUserInfo(KeyInfoBase key)
			: base (key)
		{
			MergeRule = TableMergeRule.Allow;

		}

		public UPSUserInfo(ITracksChanges parent, string parentPropertyName)
			: base (parent, parentPropertyName)
		{
			MergeRule = TableMergeRule.Allow;

		}
		public UPSUserInfo(UPSUserInfoDHO dho)
		{
			// This constructor has no base key or parent. The supplied DHO becomes the data source
			// directly.
			SetDHO(dho);
			MergeRule = TableMergeRule.Allow;

		}

		public UPSUserInfo(ITracksChanges parent, string parentPropertyName, UPSUserInfoDHO dho)
			: base (parent, parentPropertyName)
		{
			SetDHO(dho);
			MergeRule = TableMergeRule.Allow;

		}

		#endregion

#region "Properties"

		protected UPSUserInfoDHO MyDHO
		{
			get
			{
				return (UPSUserInfoDHO)DHO;
			}
		}
		public KeyInfo<System.Guid> Key
		{
			get
			{
				return (KeyInfo<System.Guid>)MyDHO.Key;
			}
		}


		protected override EntityDLO DLO
		{
			get
			{
				return UPSUserInfoDLO.Instance;
			}
		}

		/// <summary>
		/// Identifier which uniquely identifies your account with either the Hand-Held Meter or ChoicePoint.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=18)]
		public string AccountNumber
		{
		    get
		    {
		        return MyDHO.AccountNumber;
		    }
		    set
		    {
		        // The setter does nothing when the value is unchanged, so no notification is
		        // raised and the record is not marked dirty. This pattern holds for every property
		        // setter here.
		        if (AccountNumber != value)
		        {
		            // The old value is captured before the write, so listeners and change tracking
		            // can record the original.
		            PrePropertySet("AccountNumber", AccountNumber, value);
		            try
		            {
		                MyDHO.AccountNumber = value;
		            }
		            finally
		            {
		                // This is in a finally block so that the post-notification still pairs
		                // with PrePropertySet even if the DHO assignment throws.
		                PostPropertySet("AccountNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// [ NameAndAddressData ] Billing address
		/// 
		/// </summary>
		NameAndAddress m_billingAddress;
		public NameAndAddress BillingAddress
		{
		    get
		    {
		        // The wrapper is built once per attached DHO and registered with this object as
		        // parent, so edits made through it are tracked as changes to BillingAddress.
		        if (null == m_billingAddress)
		        {
		            m_billingAddress = new NameAndAddress(this, "BillingAddress", MyDHO.BillingAddress);
		        }
		        return m_billingAddress;
		    }
		    set
		    {
		        // Reference comparison: assigning the same wrapper instance does nothing and
		        // raises no change notifications.
		        if (m_billingAddress != value)
		        {
		            PrePropertySet("BillingAddress", BillingAddress, value);
		            try
		            {
		                m_billingAddress = value;
		                if (m_billingAddress != null)
		                {
		                    // The incoming wrapper is re-parented so that its own edits report
		                    // through this object. Its data is then stored in the DHO so that
		                    // saving writes it.
		                    m_billingAddress.SetParentInfo(this, "BillingAddress");
		                    MyDHO.BillingAddress = m_billingAddress.Data;
		                }
		                else
		                {
		                    // A null wrapper clears the DHO field. The next read of the getter
		                    // then wraps that null data in a new wrapper.
		                    MyDHO.BillingAddress = null;
		                }
		            }
		            finally
		            {
		                PostPropertySet("BillingAddress", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Billing address fax phone number.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=20)]
		public string BillingFaxNumber
		{
		    get
		    {
		        return MyDHO.BillingFaxNumber;
		    }
		    set
		    {
		        if (BillingFaxNumber != value)
		        {
		            PrePropertySet("BillingFaxNumber", BillingFaxNumber, value);
		            try
		            {
		                MyDHO.BillingFaxNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("BillingFaxNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Billing address phone number.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=20)]
		public string BillingPhoneNumber
		{
		    get
		    {
		        return MyDHO.BillingPhoneNumber;
		    }
		    set
		    {
		        if (BillingPhoneNumber != value)
		        {
		            PrePropertySet("BillingPhoneNumber", BillingPhoneNumber, value);
		            try
		            {
		                MyDHO.BillingPhoneNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("BillingPhoneNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Indicates whether the company address or billing address is used by UPS.
		/// </summary>
		public bool UseBillingAddress
		{
		    get
		    {
		        return MyDHO.UseBillingAddress;
		    }
		    set
		    {
		        if (UseBillingAddress != value)
		        {
		            PrePropertySet("UseBillingAddress", UseBillingAddress, value);
		            try
		            {
		                MyDHO.UseBillingAddress = value;
		            }
		            finally
		            {
		                PostPropertySet("UseBillingAddress", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// [ NameAndAddressData ] Company address
		/// 
		/// </summary>
		NameAndAddress m_companyAddress;
		public NameAndAddress CompanyAddress
		{
		    get
		    {
		        if (null == m_companyAddress)
		        {
		            // This is created lazily like BillingAddress and bound to the current DHO, and
		            // reset by DetachFromWrappers.
		            m_companyAddress = new NameAndAddress(this, "CompanyAddress", MyDHO.CompanyAddress);
		        }
		        return m_companyAddress;
		    }
		    set
		    {
		        if (m_companyAddress != value)
		        {
		            PrePropertySet("CompanyAddress", CompanyAddress, value);
		            try
		            {
		                m_companyAddress = value;
		                if (m_companyAddress != null)
		                {
		                    m_companyAddress.SetParentInfo(this, "CompanyAddress");
		                    MyDHO.CompanyAddress = m_companyAddress.Data;
		                }
		                else
		                {
		                    MyDHO.CompanyAddress = null;
		                }
		            }
		            finally
		            {
		                PostPropertySet("CompanyAddress", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Company e-mail address.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=50)]
		public string CompanyEmail
		{
		    get
		    {
		        return MyDHO.CompanyEmail;
		    }
		    set
		    {
		        if (CompanyEmail != value)
		        {
		            PrePropertySet("CompanyEmail", CompanyEmail, value);
		            try
		            {
		                MyDHO.CompanyEmail = value;
		            }
		            finally
		            {
		                PostPropertySet("CompanyEmail", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Company's fax number.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=20)]
		public string CompanyFaxNumber
		{
		    get
		    {
		        return MyDHO.CompanyFaxNumber;
		    }
		    set
		    {
		        if (CompanyFaxNumber != value)
		        {
		            PrePropertySet("CompanyFaxNumber", CompanyFaxNumber, value);
		            try
		            {
		                MyDHO.CompanyFaxNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("CompanyFaxNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Company's phone number.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=20)]
		public string CompanyPhoneNumber
		{
		    get
		    {
		        return MyDHO.CompanyPhoneNumber;
		    }
		    set
		    {
		        if (CompanyPhoneNumber != value)
		        {
		            PrePropertySet("CompanyPhoneNumber", CompanyPhoneNumber, value);
		            try
		            {
		                MyDHO.CompanyPhoneNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("CompanyPhoneNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Whether a shipment with this UPS account is a have been made in the United States or outside.
		/// </summary>
		public CustomerClassificationType CustomerClassification
		{
		    get
		    {
		        return MyDHO.CustomerClassification;
		    }
		    set
		    {
		        if (CustomerClassification != value)
		        {
		            PrePropertySet("CustomerClassification", CustomerClassification, value);
		            try
		            {
		                MyDHO.CustomerClassification = value;
		            }
		            finally
		            {
		                PostPropertySet("CustomerClassification", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// The type of UPS pickup that is made for this account.
		/// </summary>
		public PickupType PickupType
		{
		    get
		    {
		        return MyDHO.PickupType;
		    }
		    set
		    {
		        if (PickupType != value)
		        {
		            PrePropertySet("PickupType", PickupType, value);
		            try
		            {
		                MyDHO.PickupType = value;
		            }
		            finally
		            {
		                PostPropertySet("PickupType", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Federal Employer Identification Number (FEIN)
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=15)]
		public string FEIN
		{
		    get
		    {
		        return MyDHO.FEIN;
		    }
		    set
		    {
		        if (FEIN != value)
		        {
		            PrePropertySet("FEIN", FEIN, value);
		            try
		            {
		                MyDHO.FEIN = value;
		            }
		            finally
		            {
		                PostPropertySet("FEIN", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Contact who receives notifications when required case information is missing (e.g. there is no valid address or phone number).
		/// 
		/// </summary>
		public long ContactRecordNumber
		{
		    get
		    {
		        return MyDHO.ContactRecordNumber;
		    }
		    set
		    {
		        if (ContactRecordNumber != value)
		        {
		            PrePropertySet("ContactRecordNumber", ContactRecordNumber, value);
		            try
		            {
		                MyDHO.ContactRecordNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("ContactRecordNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Employee record associated with this UPS account.
		/// </summary>
		public long EmployeeRecordNumber
		{
		    get
		    {
		        return MyDHO.EmployeeRecordNumber;
		    }
		    set
		    {
		        if (EmployeeRecordNumber != value)
		        {
		            PrePropertySet("EmployeeRecordNumber", EmployeeRecordNumber, value);
		            try
		            {
		                MyDHO.EmployeeRecordNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("EmployeeRecordNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Your UPS Online Tools Access License Number, used to identify and authenticate you as a prospective client software developer.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=49)]
		public string LicenseNumber
		{
		    get
		    {
		        return MyDHO.LicenseNumber;
		    }
		    set
		    {
		        if (LicenseNumber != value)
		        {
		            PrePropertySet("LicenseNumber", LicenseNumber, value);
		            try
		            {
		                MyDHO.LicenseNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("LicenseNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// GUID for the User Maintained UPS information. This field must match the UpsUserInfo last time the licence information was updated successfully
		/// 
		/// </summary>
		public System.Guid GUID
		{
		    get
		    {
		        return MyDHO.GUID;
		    }
		    set
		    {
		        if (GUID != value)
		        {
		            PrePropertySet("GUID", GUID, value);
		            try
		            {
		                MyDHO.GUID = value;
		            }
		            finally
		            {
		                PostPropertySet("GUID", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// PS use it customer reference for UPS besdies the invoice number
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=20)]
		public string NextShipmentNumber
		{
		    get
		    {
		        return MyDHO.NextShipmentNumber;
		    }
		    set
		    {
		        if (NextShipmentNumber != value)
		        {
		            PrePropertySet("NextShipmentNumber", NextShipmentNumber, value);
		            try
		            {
		                MyDHO.NextShipmentNumber = value;
		            }
		            finally
		            {
		                PostPropertySet("NextShipmentNumber", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// User-defined password that associates your license number with your UserId.  (Some customers may prefer to use their shipping system level password that they already have to signon to their network.)
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=49)]
		public string Password
		{
		    get
		    {
		        return MyDHO.Password;
		    }
		    set
		    {
		        if (Password != value)
		        {
		            PrePropertySet("Password", Password, value);
		            try
		            {
		                MyDHO.Password = value;
		            }
		            finally
		            {
		                PostPropertySet("Password", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Shipment Pickup Floor Number
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=3)]
		public string PickupFloor
		{
		    get
		    {
		        return MyDHO.PickupFloor;
		    }
		    set
		    {
		        if (PickupFloor != value)
		        {
		            PrePropertySet("PickupFloor", PickupFloor, value);
		            try
		            {
		                MyDHO.PickupFloor = value;
		            }
		            finally
		            {
		                PostPropertySet("PickupFloor", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Shipment Pickup Room Number
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=8)]
		public string PickupRoom
		{
		    get
		    {
		        return MyDHO.PickupRoom;
		    }
		    set
		    {
		        if (PickupRoom != value)
		        {
		            PrePropertySet("PickupRoom", PickupRoom, value);
		            try
		            {
		                MyDHO.PickupRoom = value;
		            }
		            finally
		            {
		                PostPropertySet("PickupRoom", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Drivers end time.
		/// 
		/// </summary>
		TimeStruct m_CloseTime;
		public TimeStruct CloseTime
		{
		    get
		    {
		        // The close time wrapper is created lazily around the DHO value. Replacing the DHO
		        // through attach or detach discards the cached copy.
		        if (m_CloseTime == null)
		        {
		            m_CloseTime = new TimeStruct(this, "CloseTime", MyDHO.CloseTime);
		        }
		        return m_CloseTime;
		    }
		    set
		    {
		        if (m_CloseTime != value)
		        {
		            PrePropertySet("CloseTime", CloseTime, value);
		            try
		            {
		                m_CloseTime = value;
		                if (m_CloseTime != null)
		                {
		                    m_CloseTime.SetParentInfo(this, "CloseTime");
		                    MyDHO.CloseTime = m_CloseTime.Data;
		                }
		                else
		                {
		                    MyDHO.CloseTime = null;
		                }
		            }
		            finally
		            {
		                PostPropertySet("CloseTime", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// Drivers start time.
		/// 
		/// </summary>
		TimeStruct m_ReadyByTime;
		public TimeStruct ReadyByTime
		{
		    get
		    {
		        // This follows the same lazy pattern as CloseTime. The wrapper is parented to this
		        // object, so a change inside it counts as a change to ReadyByTime.
		        if (m_ReadyByTime == null)
		        {
		            m_ReadyByTime = new TimeStruct(this, "ReadyByTime", MyDHO.ReadyByTime);
		        }
		        return m_ReadyByTime;
		    }
		    set
		    {
		        if (m_ReadyByTime != value)
		        {
		            PrePropertySet("ReadyByTime", ReadyByTime, value);
		            try
		            {
		                m_ReadyByTime = value;
		                if (m_ReadyByTime != null)
		                {
		                    m_ReadyByTime.SetParentInfo(this, "ReadyByTime");
		                    MyDHO.ReadyByTime = m_ReadyByTime.Data;
		                }
		                else
		                {
		                    MyDHO.ReadyByTime = null;
		                }
		            }
		            finally
		            {
		                PostPropertySet("ReadyByTime", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// User-defined user identification that identifies clients to UPS (used to report test results.)
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=49)]
		public string UserID
		{
		    get
		    {
		        return MyDHO.UserID;
		    }
		    set
		    {
		        if (UserID != value)
		        {
		            PrePropertySet("UserID", UserID, value);
		            try
		            {
		                MyDHO.UserID = value;
		            }
		            finally
		            {
		                PostPropertySet("UserID", value);
		            }
		        }
		    }
		}

		/// <summary>
		/// The web address of the product for UPS rating usage.
		/// 
		/// </summary>
		[ValidateStringLength(MaxLength=255)]
		public string WebAddress
		{
		    get
		    {
		        return MyDHO.WebAddress;
		    }
		    set
		    {
		        if (WebAddress != value)
		        {
		            PrePropertySet("WebAddress", WebAddress, value);
		            try
		            {
		                MyDHO.WebAddress = value;
		            }
		            finally
		            {
		                PostPropertySet("WebAddress", value);
		            }
		        }
		    }
		}

#endregion //#region "Properties"


		#region "Methods"
		/// <summary>
		/// used as a hook to create new internal dho objects
		/// </summary>
		protected override EntityDHO CreateDHO()
		{
			return new UPSUserInfoDHO();
		}

		#region "Methods to Load and Save UPSUserInfo"


		public void Load()
		{
			// This loads by the empty key because the table holds a single record. The key value
			// does not select among rows.
			Load(KeyInfo<ushort>.EmptyKey);
		}

		/// <summary>
		/// This runs after every load, including the default-object case. It hooks the legacy
		/// change notifications when no static saved handler is registered yet, and it marks the
		/// hook as done so the event accessor does not add it a second time.
		/// </summary>
		public override void PostLoad(KeyInfoBase keyInfo)
		{
			base.PostLoad(keyInfo);

			if (!Entity.HasStaticSavedEventHandler(typeof(UPSUserInfo)))
			{
				EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(UPSUserInfo));
				s_registeredForLegacyEvents = true;
			}

			// Since we could have a default object, we need to ensure that the parent is notified
			PostPropertySet(string.Empty, null);
		}

		protected override void PerformLoad(KeyInfoBase keyInfo, DbOperationContext dbOperation)
		{
			try
			{
				// A missing row is not an error for this record. The catch below turns it into a
				// default object, so callers always get an instance after loading.
				base.PerformLoad(keyInfo, dbOperation);
			}
			catch (RecordNotFoundException)
			{
				// If there is no record in the database then we should return the default object
				// so we change out the DHO to be a default object.
				DHO = new UPSUserInfoDHO();

				// Once we have a default DHO then we just call LoadDefaults to fix it all up
				LoadDefaults();
			}
		}

		// This entity is a singleton as it can never be removed
		protected override void PreDelete()
		{
			// Deleting always throws. The single record is meant to stay for the life of the data,
			// and Instance and Load depend on that.
			throw new InvalidOperationException("You cannot delete the only UPSUserInfo record");
		}

		public override void AcceptChanges(BatchSequence sequence)
		{
			// The base save runs first so that the record is on disk before the shared instance is
			// reloaded from it.
			base.AcceptChanges(sequence);

			// Test for mismatch of this business object and the singleton instance.
			if (s_Instance != null && !object.ReferenceEquals(this, s_Instance))
			{
				// This object is not the singleton instance, so reload the instance to pick up
				// the changes that were just saved.
				lock (s_syncRoot)
				{
					// The reload happens under the same lock used by Instance, so it does not race
					// with creation. s_Instance is read once into a local, since a notification
					// may have nulled it after the check.
					UPSUserInfo instance = s_Instance;
					if (instance != null)
					{
						instance.Load();
					}
				}

			}
		}

		#endregion


		/// <summary>
		/// The cached wrappers hold the previous DHO's sub-objects. Clearing them makes the lazy
		/// getters rebuild around the new data holder.
		/// </summary>
		void DetachFromWrappers()
		{
			m_billingAddress = null;
			m_companyAddress = null;
			m_CloseTime = null;
			m_ReadyByTime = null;
		}

		protected override void AttachToDataSource(EntityDHO dho)
		{
			// Wrappers must be dropped before the base attaches the new DHO. Otherwise a getter
			// called during attach could hand out a wrapper bound to the old data.
			DetachFromWrappers();
			base.AttachToDataSource(dho);
		}

		protected override void DetachFromDataSource()
		{
			// This clears wrappers on detach as well, so none of them keeps writing into a DHO
			// that no longer belongs to this object.
			DetachFromWrappers();
			base.DetachFromDataSource();
		}

		#region "Make adjustments so that constructs work properly for this table"

		protected override void ResetAsAddedInternal()
		{
			base.ResetAsAddedInternal();

			// After the record is reset to "added", the GUID is cleared so that the record is not
			// written under the identity of the row it was copied from.
			MyDHO.GUID = Guid.Empty;
		}

		#endregion
		#endregion

		#region "Implementation of IMergeable"

		/// <summary>
		/// Merge rule for each scalar property. If the property was changed locally (an original
		/// value exists) and the disk value differs from that original, a MergePropertyException is
		/// thrown. If the property was not changed locally, the current value is treated as the
		/// original, and any different disk value is copied in. Example: local AccountNumber
		/// changed from "A" to "B" while disk holds "C" throws; an untouched "A" while disk holds
		/// "C" becomes "C".
		/// </summary>
		public override void Merge(object fromDisk, bool throwIfMergeRequired)
		{
			// Let the base class handle its own merging.
			base.Merge(fromDisk, throwIfMergeRequired);

			// Try to downcast the parameter.  If we can't then the objects aren't compatible.
			if (!(fromDisk is UPSUserInfo otherObject))
			{
				// "none" as the property name marks a type mismatch rather than a conflict on a
				// single field.
				throw new MergePropertyException("UPSUserInfo", "none", this, null);
			}

			// Each property is compared against its original value.  MergePropertyException is thrown
			// when a locally changed property differs from the value on disk.
			object original;
			bool originalHasValue;
			IMergeable baseForMerge;
			originalHasValue = base.GetOriginalFieldValue("AccountNumber", out original);
			if (!originalHasValue)
			{
				original = AccountNumber;
			}
			if (!object.Equals(original, otherObject.AccountNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "AccountNumber", AccountNumber, otherObject.AccountNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					AccountNumber = otherObject.AccountNumber;
				}
			}
			// Nested wrappers (the addresses and times) are not compared here. Each one merges
			// itself and raises no error of its own on conflict, because false is passed. The
			// original value read on this line is not used for these properties.
			originalHasValue = base.GetOriginalFieldValue("BillingAddress", out original);
			baseForMerge = null;
			// The getter creates the wrapper lazily, so this value is normally non-null and the
			// throwing branch only runs if the getter returns null.
			baseForMerge = this.BillingAddress;
			if (baseForMerge != null)
			{
				baseForMerge.Merge(otherObject.BillingAddress, false);
			}
			else
			{
				throw new MergePropertyException("UPSUserInfo", "BillingAddress", this.BillingAddress, otherObject.BillingAddress);
			}
			originalHasValue = base.GetOriginalFieldValue("BillingFaxNumber", out original);
			if (!originalHasValue)
			{
				original = BillingFaxNumber;
			}
			if (!object.Equals(original, otherObject.BillingFaxNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "BillingFaxNumber", BillingFaxNumber, otherObject.BillingFaxNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					BillingFaxNumber = otherObject.BillingFaxNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("BillingPhoneNumber", out original);
			if (!originalHasValue)
			{
				original = BillingPhoneNumber;
			}
			if (!object.Equals(original, otherObject.BillingPhoneNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "BillingPhoneNumber", BillingPhoneNumber, otherObject.BillingPhoneNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					BillingPhoneNumber = otherObject.BillingPhoneNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("UseBillingAddress", out original);
			if (!originalHasValue)
			{
				original = UseBillingAddress;
			}
			if (!object.Equals(original, otherObject.UseBillingAddress))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "UseBillingAddress", UseBillingAddress, otherObject.UseBillingAddress);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					UseBillingAddress = otherObject.UseBillingAddress;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("CompanyAddress", out original);
			baseForMerge = null;
			baseForMerge = this.CompanyAddress;
			if (baseForMerge != null)
			{
				baseForMerge.Merge(otherObject.CompanyAddress, false);
			}
			else
			{
				throw new MergePropertyException("UPSUserInfo", "CompanyAddress", this.CompanyAddress, otherObject.CompanyAddress);
			}
			originalHasValue = base.GetOriginalFieldValue("CompanyEmail", out original);
			if (!originalHasValue)
			{
				original = CompanyEmail;
			}
			if (!object.Equals(original, otherObject.CompanyEmail))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "CompanyEmail", CompanyEmail, otherObject.CompanyEmail);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					CompanyEmail = otherObject.CompanyEmail;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("CompanyFaxNumber", out original);
			if (!originalHasValue)
			{
				original = CompanyFaxNumber;
			}
			if (!object.Equals(original, otherObject.CompanyFaxNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "CompanyFaxNumber", CompanyFaxNumber, otherObject.CompanyFaxNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					CompanyFaxNumber = otherObject.CompanyFaxNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("CompanyPhoneNumber", out original);
			if (!originalHasValue)
			{
				original = CompanyPhoneNumber;
			}
			if (!object.Equals(original, otherObject.CompanyPhoneNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "CompanyPhoneNumber", CompanyPhoneNumber, otherObject.CompanyPhoneNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					CompanyPhoneNumber = otherObject.CompanyPhoneNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("CustomerClassification", out original);
			if (!originalHasValue)
			{
				original = CustomerClassification;
			}
			if (!object.Equals(original, otherObject.CustomerClassification))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "CustomerClassification", CustomerClassification, otherObject.CustomerClassification);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					CustomerClassification = otherObject.CustomerClassification;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("PickupType", out original);
			if (!originalHasValue)
			{
				original = PickupType;
			}
			if (!object.Equals(original, otherObject.PickupType))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "PickupType", PickupType, otherObject.PickupType);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					PickupType = otherObject.PickupType;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("FEIN", out original);
			if (!originalHasValue)
			{
				original = FEIN;
			}
			if (!object.Equals(original, otherObject.FEIN))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "FEIN", FEIN, otherObject.FEIN);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					FEIN = otherObject.FEIN;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("ContactRecordNumber", out original);
			if (!originalHasValue)
			{
				original = ContactRecordNumber;
			}
			if (!object.Equals(original, otherObject.ContactRecordNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "ContactRecordNumber", ContactRecordNumber, otherObject.ContactRecordNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					ContactRecordNumber = otherObject.ContactRecordNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("EmployeeRecordNumber", out original);
			if (!originalHasValue)
			{
				original = EmployeeRecordNumber;
			}
			if (!object.Equals(original, otherObject.EmployeeRecordNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "EmployeeRecordNumber", EmployeeRecordNumber, otherObject.EmployeeRecordNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					EmployeeRecordNumber = otherObject.EmployeeRecordNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("LicenseNumber", out original);
			if (!originalHasValue)
			{
				original = LicenseNumber;
			}
			if (!object.Equals(original, otherObject.LicenseNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "LicenseNumber", LicenseNumber, otherObject.LicenseNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					LicenseNumber = otherObject.LicenseNumber;
				}
			}
			// GUID is merged like any other scalar. A local GUID change that conflicts with the
			// disk value throws instead of being overwritten.
			originalHasValue = base.GetOriginalFieldValue("GUID", out original);
			if (!originalHasValue)
			{
				original = GUID;
			}
			if (!object.Equals(original, otherObject.GUID))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "GUID", GUID, otherObject.GUID);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					GUID = otherObject.GUID;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("NextShipmentNumber", out original);
			if (!originalHasValue)
			{
				original = NextShipmentNumber;
			}
			if (!object.Equals(original, otherObject.NextShipmentNumber))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "NextShipmentNumber", NextShipmentNumber, otherObject.NextShipmentNumber);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					NextShipmentNumber = otherObject.NextShipmentNumber;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("Password", out original);
			if (!originalHasValue)
			{
				original = Password;
			}
			if (!object.Equals(original, otherObject.Password))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "Password", Password, otherObject.Password);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					Password = otherObject.Password;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("PickupFloor", out original);
			if (!originalHasValue)
			{
				original = PickupFloor;
			}
			if (!object.Equals(original, otherObject.PickupFloor))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "PickupFloor", PickupFloor, otherObject.PickupFloor);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					PickupFloor = otherObject.PickupFloor;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("PickupRoom", out original);
			if (!originalHasValue)
			{
				original = PickupRoom;
			}
			if (!object.Equals(original, otherObject.PickupRoom))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "PickupRoom", PickupRoom, otherObject.PickupRoom);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					PickupRoom = otherObject.PickupRoom;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("CloseTime", out original);
			baseForMerge = null;
			baseForMerge = this.CloseTime;
			if (baseForMerge != null)
			{
				baseForMerge.Merge(otherObject.CloseTime, false);
			}
			else
			{
				throw new MergePropertyException("UPSUserInfo", "CloseTime", this.CloseTime, otherObject.CloseTime);
			}
			originalHasValue = base.GetOriginalFieldValue("ReadyByTime", out original);
			baseForMerge = null;
			baseForMerge = this.ReadyByTime;
			if (baseForMerge != null)
			{
				baseForMerge.Merge(otherObject.ReadyByTime, false);
			}
			else
			{
				throw new MergePropertyException("UPSUserInfo", "ReadyByTime", this.ReadyByTime, otherObject.ReadyByTime);
			}
			originalHasValue = base.GetOriginalFieldValue("UserID", out original);
			if (!originalHasValue)
			{
				original = UserID;
			}
			if (!object.Equals(original, otherObject.UserID))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "UserID", UserID, otherObject.UserID);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					UserID = otherObject.UserID;
				}
			}
			originalHasValue = base.GetOriginalFieldValue("WebAddress", out original);
			if (!originalHasValue)
			{
				original = WebAddress;
			}
			if (!object.Equals(original, otherObject.WebAddress))
			{
				if (originalHasValue)
				{
					throw new MergePropertyException("UPSUserInfo", "WebAddress", WebAddress, otherObject.WebAddress);
				}
				else
				{
					// Currently values are not modified from what somebody else has set them to.
					WebAddress = otherObject.WebAddress;
				}
			}
			// Hook for merging beyond the generated per-property rules. It runs last, so it sees
			// every property already merged.
			PerformSpecialMerging(fromDisk, throwIfMergeRequired);
		}

		#endregion

		#region "Custom Code"

		protected override Entity NewBasedOnCurrent()
		{
			// A "new" object based on this entity is the shared instance itself rather than a
			// fresh copy.
			return Instance;
		}

		#endregion

		#region "Utility Methods"



		/// <summary>
		/// Converts from a property name to the corresponding enum value that is used for legacy
		/// eventing.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>The Enum that correlates to the event for use when calling AddEventHandlerLegacy</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">If propertyName doesn't correlate to a real property that
		/// is supported by eventing.</exception>
		public static Enum EnumFromPropertyName(string propertyName)
		{
			// These are the property names accepted for legacy event registration. The address and
			// time wrappers are not listed, while Revision is. An unlisted name throws
			// ArgumentOutOfRangeException.
			UPSUserInfoProperty retValue;
			switch (propertyName)
			{

				case "AccountNumber":
					retValue = UPSUserInfoProperty.AccountNumber;
					break;
				case "BillingFaxNumber":
					retValue = UPSUserInfoProperty.BillingFaxNumber;
					break;
				case "BillingPhoneNumber":
					retValue = UPSUserInfoProperty.BillingPhoneNumber;
					break;
				case "UseBillingAddress":
					retValue = UPSUserInfoProperty.UseBillingAddress;
					break;
				case "CompanyEmail":
					retValue = UPSUserInfoProperty.CompanyEmail;
					break;
				case "CompanyFaxNumber":
					retValue = UPSUserInfoProperty.CompanyFaxNumber;
					break;
				case "CompanyPhoneNumber":
					retValue = UPSUserInfoProperty.CompanyPhoneNumber;
					break;
				case "CustomerClassification":
					retValue = UPSUserInfoProperty.CustomerClassification;
					break;
				case "PickupType":
					retValue = UPSUserInfoProperty.PickupType;
					break;
				case "FEIN":
					retValue = UPSUserInfoProperty.FEIN;
					break;
				case "ContactRecordNumber":
					retValue = UPSUserInfoProperty.ContactRecordNumber;
					break;
				case "EmployeeRecordNumber":
					retValue = UPSUserInfoProperty.EmployeeRecordNumber;
					break;
				case "LicenseNumber":
					retValue = UPSUserInfoProperty.LicenseNumber;
					break;
				case "GUID":
					retValue = UPSUserInfoProperty.GUID;
					break;
				// Revision has no property in this class but is still a valid event key.
				case "Revision":
					retValue = UPSUserInfoProperty.Revision;
					break;
				case "NextShipmentNumber":
					retValue = UPSUserInfoProperty.NextShipmentNumber;
					break;
				case "Password":
					retValue = UPSUserInfoProperty.Password;
					break;
				case "PickupFloor":
					retValue = UPSUserInfoProperty.PickupFloor;
					break;
				case "PickupRoom":
					retValue = UPSUserInfoProperty.PickupRoom;
					break;
				case "UserID":
					retValue = UPSUserInfoProperty.UserID;
					break;
				case "WebAddress":
					retValue = UPSUserInfoProperty.WebAddress;
					break;
				default:
					throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
			}
			return retValue;
		}

		#endregion

		#region Methods to check for the existance

		/// <summary>
		/// This checks for a row with the given Guid key, unlike DoesAnyExist, which checks whether
		/// the table has any row at all.
		/// </summary>
		public static bool DoesUPSUserInfoExist(Guid gUID)
		{
			return Entity.DoesEntityExist(new KeyInfo<System.Guid>(gUID), UPSUserInfoDLO.Instance);
		}

		public static bool DoesAnyExist()
		{
			return DoesAnyExist(UPSUserInfoDLO.Instance);
		}

		public static bool DoesAnyExist(DbOperationContext dbOperation)
		{
			return DoesAnyExist(UPSUserInfoDLO.Instance, dbOperation);
		}

		static bool DoesAnyExist(UPSUserInfoDLO dlo)
		{
			// This opens its own operation context on the "DEFAULT" connection and disposes it
			// after the check. Callers that already have a context should use the overload that
			// takes one.
			using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
			{
				return DoesAnyExist(dlo, dbOperation);
			}
		}

		static bool DoesAnyExist(UPSUserInfoDLO dlo, DbOperationContext dbOperation)
		{
			return dlo.DoesAnyExist(dbOperation);
		}

		#endregion

		#region "Events related methods"

		/// <summary>
		/// Called by the legacy code eventing system when something in the legacy code has changed.  Then we fire off
		/// the same type of event on the specific instance of this class to notify anyone.
		/// 
		/// My understanding is that somebody listening to an instance event must expect this event and just use
		/// Properties.Refresh and re-use the existing object to recover from what happened.
		/// </summary>
		/// <param name="sender">The dispatcher firing off the event.  Not used..</param>
		/// <param name="e">The listing of the specific event, a well as the KeyInfoBase for it.</param>
		static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
		{
			// Invalidate singleton contents since legacy event was received.  Don't even bother to test whether
			// instance is loaded since we want to start the process over again.
			s_Instance = null;

			// Ensure that this is an event for a type of object that we are interested in working with and then
			// try to get the instance.  In this case we don't have an instance to work with but we do
			// have the key (Key.)
			KeyInfo<System.Guid> keyForEvent = new KeyInfo<System.Guid>( e.Data.GuidKey );
			// Only inserts and updates are forwarded. The true or false argument tells listeners
			// whether the save was an insert. Other notification types are ignored, and because
			// this record never deletes, no delete event is raised.
			switch (e.Type)
			{
				case AMNotificationType.AMInsert:
					Entity.OnStaticSavedEvent(typeof(UPSUserInfo), true, keyForEvent, e.Data.Status);
					break;
				case AMNotificationType.AMUpdate:
					Entity.OnStaticSavedEvent(typeof(UPSUserInfo), false, keyForEvent, e.Data.Status);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Eventing to notify somebody about save events that happen (based on static key information that may not cause
		/// the object to load.)  Object never deletes.
		/// </summary>
		public static event SavedEventHandler UPSUserInfoSaved
		{

			add
			{
				// The legacy hook is added once, on the first handler, and the flag prevents a
				// second registration through this accessor.
				Entity.AddStaticSavedEventHandler(value, typeof(UPSUserInfo));

				if (!s_registeredForLegacyEvents)
				{
					EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(UPSUserInfo));
					s_registeredForLegacyEvents = true;
				}

			}

			remove
			{

				// The legacy hook is removed only when no saved handlers and no deleted handlers
				// remain, because both kinds depend on the same notification.
				Entity.RemoveStaticSavedEventHandler(value, typeof(UPSUserInfo));

				// Remove ourselves from the legacy event system if the event handler list for
				// static event handlers is empty *and* the event handler list for deletion event
				// handlers is empty.
				if (!Entity.HasStaticSavedEventHandler(typeof(UPSUserInfo)) &&
					 !Entity.HasStaticDeletedEventHandler(typeof(UPSUserInfo)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(UPSUserInfo));
					s_registeredForLegacyEvents = false;
				}
			}
		}

		#endregion

		static bool s_registeredForLegacyEvents = false;

		#region "Singleton functionality"

		/// <summary>
		/// This is volatile so that readers outside the lock in Instance see a fully published
		/// reference. It may be set to null at any time by legacy notifications or company close.
		/// </summary>
		static volatile UPSUserInfo s_Instance;
		/// <summary>
		/// This lock guards creation and reloading of the shared instance. AcceptChanges takes it
		/// as well, so a reload cannot interleave with a new instance being created.
		/// </summary>
		static object s_syncRoot = new object();

		/// <summary>
		/// Returns an instance of UPSUserInfo that represents the one and only record that exists
		/// in the UPSUserInfoSME table.
		/// 
		/// The initial attempt to get the instance will result in a  load against the database to get the
		/// instance (which will contain default values if there is no table record.)  If further attempts
		/// to load this are attempted then the same instance will be returned.
		/// </summary>
		public static UPSUserInfo Instance
		{
			get
			{
				// The field is read once into a local so that the null test and the returned value
				// refer to the same reference, even if another thread clears or replaces
				// s_Instance in between.
				UPSUserInfo instanceTest = s_Instance;
				if (instanceTest == null)
				{
					// Double-checked creation: only the thread that still sees the same null
					// snapshot inside the lock builds a new instance. A thread that lost the race
					// picks up the instance the winner stored.
					lock (s_syncRoot)
					{
						// This compares against the snapshot rather than testing for null. If the
						// field was set and then cleared again by a legacy event before this
						// thread took the lock, it still equals the null snapshot, so a fresh
						// instance is built.
						if (instanceTest == s_Instance)
						{
							// The empty ushort key is used because there is only one record. The
							// constructor receives no Guid, and the actual key comes from whatever
							// record is found.
							UPSUserInfo newInstance = new UPSUserInfo(KeyInfo<ushort>.EmptyKey);
							s_Instance = newInstance;
						}
						// This re-reads inside the lock so that the value returned is the one
						// published while the lock was held, whether this thread created it or
						// another one did.
						instanceTest = s_Instance;
					}
				}
				return instanceTest;
			}
		}

		/// <summary>
		/// Used to de-reference the singleton instance so that the object gets garbage collected.  This function
		/// is a hook that was specifically requested to allow the contacts/ tabs to clear out per application user data.
		/// It is only expected to be called by the interop code.
		/// </summary>
		static void Instance_OnCompanyClosed(object sender, EventArgs e)
		{
			// Clearing the reference lets the old instance be collected, and the next read of
			// Instance creates a fresh one for the newly opened company.
			s_Instance = null;
		}

		#endregion
	}
}
