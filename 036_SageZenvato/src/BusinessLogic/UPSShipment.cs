/*
 * Wraps one UPS shipment record, held in a UPSShipmentDHO, as a change-tracked business object.
 * Every property reads straight from that data holder, and every setter that sees a real change
 * brackets the write with PrePropertySet and PostPropertySet. Composite fields (close and ready-by
 * times, other email addresses, packages, ship-to address) are exposed through wrapper objects
 * that are built on first read and cached in private fields, so those caches must be dropped
 * whenever the holder is replaced. Merge reconciles this object with a copy read from disk, one
 * field at a time. Static helpers work through the UPSShipmentDLO singleton, and one static flag
 * links both static events to a single legacy notification handler.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
	/// <summary>
	/// The attributes link this type to its data-access object, its Guid key type and its factory.
	/// The object keeps no scalar data of its own: every scalar value lives in the holder returned
	/// by MyDHO, and only the five composite wrappers are cached here.
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(UPSShipmentDLO))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(UPSShipmentFactory))]
	public class UPSShipment : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
	{
		#region Constants
		/// <summary>
		/// Maximum string lengths. The constants named in ValidateStringLength attributes below
		/// carry the limit for the matching property. The setters never compare a value against
		/// these numbers, so they store a string of any length they are given.
		/// </summary>
		public const int LENGTH_CONTACT_NAME = 35;
		public const int LENGTH_CONTACT_PHONE = 20;
		public const int LENGTH_INVOICE_NUMBER = 20;
		public const int LENGTH_OTHER_EMAIL_ADDRESSES = 50;
		public const int LENGTH_PICKUP_FLOOR = 3;
		public const int LENGTH_PICKUP_ROOM = 8;
		public const int LENGTH_SHIPMENT_DESCRIPTION = 35;
		public const int LENGTH_SHIPMENT_ID_NUM = 18;
		public const int LENGTH_SHIPMENT_NUMBER = 20;
		public const int LENGTH_SHIPPER_ATTN_NAME = 34;
		public const int LENGTH_SHIP_TO_ADDRESS_NAME = 39;
		public const int LENGTH_SHIP_TO_ADDRESS_ADDRESS1 = 30;
		public const int LENGTH_SHIP_TO_ADDRESS_ADDRESS2 = 30;
		public const int LENGTH_SHIP_TO_ADDRESS_CITY = 20;
		public const int LENGTH_SHIP_TO_ADDRESS_STATE = 2;
		public const int LENGTH_SHIP_TO_ADDRESS_ZIP = 12;
		public const int LENGTH_SHIP_TO_ADDRESS_COUNTRY = 15;
		public const int LENGTH_SHIP_TO_ATTENTION = 20;
		public const int LENGTH_SHIP_TO_EMAIL = 50;
		public const int LENGTH_SHIP_TO_PHONE_NUMBER = 20;
		#endregion

		#region Constructors
		/// <summary>
		/// Every constructor ends by setting MergeRule to TableMergeRule.Ignore, after any base
		/// construction and SetDHO call, so the rule holds whichever path built the object.
		/// </summary>
		public UPSShipment()
		{
			MergeRule = TableMergeRule.Ignore;
		}

		/// <summary>
		/// Builds the object for an existing key, which is handed unchanged to the base
		/// constructor.
		/// </summary>
		public UPSShipment(KeyInfoBase key)
			: base(key)
		{
			MergeRule = TableMergeRule.Ignore;
		}

		/// <summary>
		/// For a shipment owned by another change-tracking object. The parent and the name of the
		/// property that holds this shipment are passed to the base constructor.
		/// </summary>
		public UPSShipment(ITracksChanges parent, string parentPropertyName)
			: base(parent, parentPropertyName)
		{
			MergeRule = TableMergeRule.Ignore;
		}

		/// <summary>
		/// Adopts an already filled data holder through SetDHO instead of starting from an empty
		/// one. MergeRule is assigned only after the holder is set.
		/// </summary>
		public UPSShipment(UPSShipmentDHO dho)
		{
			SetDHO(dho);
			MergeRule = TableMergeRule.Ignore;
		}

		/// <summary>
		/// Combines the owned-child constructor with a supplied, already filled data holder.
		/// </summary>
		public UPSShipment(ITracksChanges parent, string parentPropertyName, UPSShipmentDHO dho)
			: base(parent, parentPropertyName)
		{
			SetDHO(dho);
			MergeRule = TableMergeRule.Ignore;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Typed view of the base DHO. Every property below goes through this cast, so it throws
		/// InvalidCastException if the attached holder is not a UPSShipmentDHO.
		/// </summary>
		protected UPSShipmentDHO MyDHO
		{
			get
			{
				return (UPSShipmentDHO)DHO;
			}
		}

		/// <summary>
		/// The Guid key is read from the attached holder, so it changes whenever a different holder
		/// is attached. GetKeys separately adds an int key built from RecordNumber.
		/// </summary>
		public KeyInfo<Guid> Key
		{
			get
			{
				return (KeyInfo<Guid>)MyDHO.Key;
			}
		}

		/// <summary>
		/// Always the same singleton. Packages uses it for delay loading, and the static helpers
		/// further down use the same instance.
		/// </summary>
		protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO
		{
			get
			{
				return Sage.Zenvato.DataAccess.UPSShipmentDLO.Instance;
			}
		}

		/// <summary>
		/// Optional amount stored as decimal?. It is kept apart from the HasAmountPerPackage flag:
		/// nothing in this class sets one from the other.
		/// </summary>
		public decimal? AmountPerPackage
		{
			get
			{
				return MyDHO.AmountPerPackage;
			}
			set
			{
				decimal? oldValue = AmountPerPackage;
				decimal? newValue = value;
				// GetValueOrDefault alone would map null to 0, so HasValue is compared as well.
				// For example, old null and new 0 give 0 == 0 but HasValue false versus true, so
				// the change is recorded. Old 5 and new 5 skip both notifications.
				if (oldValue.GetValueOrDefault() != newValue.GetValueOrDefault() || oldValue.HasValue != newValue.HasValue)
				{
					// PrePropertySet gets the name, the current value and the new value before the
					// holder changes. PostPropertySet sits in finally, so the pair stays balanced
					// even if the holder assignment throws, and that exception still reaches the
					// caller.
					PrePropertySet("AmountPerPackage", AmountPerPackage, value);
					try
					{
						MyDHO.AmountPerPackage = value;
					}
					finally
					{
						PostPropertySet("AmountPerPackage", value);
					}
				}
			}
		}

		/// <summary>
		/// Like every scalar property here, the getter passes straight through to the holder. The
		/// setter does nothing on an equal value, so assigning the same value raises neither
		/// PrePropertySet nor PostPropertySet.
		/// </summary>
		public bool BillToInvoice
		{
			get
			{
				return MyDHO.BillToInvoice;
			}
			set
			{
				if (BillToInvoice != value)
				{
					PrePropertySet("BillToInvoice", BillToInvoice, value);
					try
					{
						MyDHO.BillToInvoice = value;
					}
					finally
					{
						PostPropertySet("BillToInvoice", value);
					}
				}
			}
		}

		public bool CashiersCheckOnly
		{
			get
			{
				return MyDHO.CashiersCheckOnly;
			}
			set
			{
				if (CashiersCheckOnly != value)
				{
					PrePropertySet("CashiersCheckOnly", CashiersCheckOnly, value);
					try
					{
						MyDHO.CashiersCheckOnly = value;
					}
					finally
					{
						PostPropertySet("CashiersCheckOnly", value);
					}
				}
			}
		}

		/// <summary>
		/// Cached CloseTime wrapper. It is created on first read around the holder's CloseTime data
		/// with this object as parent, and DetachFromWrappers sets it back to null.
		/// </summary>
		private TimeStruct m_closeTime;
		public TimeStruct CloseTime
		{
			get
			{
				// The wrapper is built from whatever MyDHO.CloseTime holds at the moment of first
				// access. It reflects a newly attached holder only because the cache is cleared
				// when holders change.
				if (m_closeTime == null)
				{
					m_closeTime = new TimeStruct(this, "CloseTime", MyDHO.CloseTime);
				}
				return m_closeTime;
			}
			set
			{
				// The new value is compared with the cached wrapper, not with the holder's data.
				// PrePropertySet reads CloseTime through the getter, which builds a wrapper if
				// none is cached, so the old value it receives is a wrapper object.
				if (m_closeTime != value)
				{
					PrePropertySet("CloseTime", CloseTime, value);
					try
					{
						m_closeTime = value;
						// A non-null wrapper is re-parented to this object, and its Data is stored
						// in the holder's CloseTime. Assigning null clears the holder's CloseTime
						// too.
						if (m_closeTime != null)
						{
							m_closeTime.SetParentInfo(this, "CloseTime");
							MyDHO.CloseTime = m_closeTime.Data;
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
		/// Plain decimal kept separately from the IsCOD flag. Neither setter touches the other
		/// property.
		/// </summary>
		public decimal CODAmount
		{
			get
			{
				return MyDHO.CODAmount;
			}
			set
			{
				if (CODAmount != value)
				{
					PrePropertySet("CODAmount", CODAmount, value);
					try
					{
						MyDHO.CODAmount = value;
					}
					finally
					{
						PostPropertySet("CODAmount", value);
					}
				}
			}
		}

		/// <summary>
		/// The attribute ties ContactName to LENGTH_CONTACT_NAME, which is 35. Comparison is
		/// ordinal string equality, so a change in letter case alone counts as a change.
		/// </summary>
		[ValidateStringLength(MaxLength = LENGTH_CONTACT_NAME)]
		public string ContactName
		{
			get
			{
				return MyDHO.ContactName;
			}
			set
			{
				if (ContactName != value)
				{
					PrePropertySet("ContactName", ContactName, value);
					try
					{
						MyDHO.ContactName = value;
					}
					finally
					{
						PostPropertySet("ContactName", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_CONTACT_PHONE)]
		public string ContactPhone
		{
			get
			{
				return MyDHO.ContactPhone;
			}
			set
			{
				if (ContactPhone != value)
				{
					PrePropertySet("ContactPhone", ContactPhone, value);
					try
					{
						MyDHO.ContactPhone = value;
					}
					finally
					{
						PostPropertySet("ContactPhone", value);
					}
				}
			}
		}

		/// <summary>
		/// Enum-valued, so only a different member of DeliveryConfirmationType triggers the
		/// notifications.
		/// </summary>
		public DeliveryConfirmationType DeliveryConfirmation
		{
			get
			{
				return MyDHO.DeliveryConfirmation;
			}
			set
			{
				if (DeliveryConfirmation != value)
				{
					PrePropertySet("DeliveryConfirmation", DeliveryConfirmation, value);
					try
					{
						MyDHO.DeliveryConfirmation = value;
					}
					finally
					{
						PostPropertySet("DeliveryConfirmation", value);
					}
				}
			}
		}

		public bool EmailOther
		{
			get
			{
				return MyDHO.EmailOther;
			}
			set
			{
				if (EmailOther != value)
				{
					PrePropertySet("EmailOther", EmailOther, value);
					try
					{
						MyDHO.EmailOther = value;
					}
					finally
					{
						PostPropertySet("EmailOther", value);
					}
				}
			}
		}

		public bool EmailReceiver
		{
			get
			{
				return MyDHO.EmailReceiver;
			}
			set
			{
				if (EmailReceiver != value)
				{
					PrePropertySet("EmailReceiver", EmailReceiver, value);
					try
					{
						MyDHO.EmailReceiver = value;
					}
					finally
					{
						PostPropertySet("EmailReceiver", value);
					}
				}
			}
		}

		public bool EmailShipper
		{
			get
			{
				return MyDHO.EmailShipper;
			}
			set
			{
				if (EmailShipper != value)
				{
					PrePropertySet("EmailShipper", EmailShipper, value);
					try
					{
						MyDHO.EmailShipper = value;
					}
					finally
					{
						PostPropertySet("EmailShipper", value);
					}
				}
			}
		}

		/// <summary>
		/// GUID is an ordinary tracked property here. ResetAsAddedInternal, however, clears it
		/// directly on the holder without notifications. Merge treats it like any other scalar, so
		/// a differing GUID on disk either raises a conflict or is adopted.
		/// </summary>
		public Guid GUID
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

		public decimal HandlingCharge
		{
			get
			{
				return MyDHO.HandlingCharge;
			}
			set
			{
				if (HandlingCharge != value)
				{
					PrePropertySet("HandlingCharge", HandlingCharge, value);
					try
					{
						MyDHO.HandlingCharge = value;
					}
					finally
					{
						PostPropertySet("HandlingCharge", value);
					}
				}
			}
		}

		/// <summary>
		/// The three Has flags are stored independently of AmountPerPackage, HandlingCharge and
		/// InvoiceLineTotal. This class never derives a flag from its amount or the other way
		/// round.
		/// </summary>
		public bool HasAmountPerPackage
		{
			get
			{
				return MyDHO.HasAmountPerPackage;
			}
			set
			{
				if (HasAmountPerPackage != value)
				{
					PrePropertySet("HasAmountPerPackage", HasAmountPerPackage, value);
					try
					{
						MyDHO.HasAmountPerPackage = value;
					}
					finally
					{
						PostPropertySet("HasAmountPerPackage", value);
					}
				}
			}
		}

		public bool HasHandlingCharge
		{
			get
			{
				return MyDHO.HasHandlingCharge;
			}
			set
			{
				if (HasHandlingCharge != value)
				{
					PrePropertySet("HasHandlingCharge", HasHandlingCharge, value);
					try
					{
						MyDHO.HasHandlingCharge = value;
					}
					finally
					{
						PostPropertySet("HasHandlingCharge", value);
					}
				}
			}
		}

		public bool HasInvoiceLineTotal
		{
			get
			{
				return MyDHO.HasInvoiceLineTotal;
			}
			set
			{
				if (HasInvoiceLineTotal != value)
				{
					PrePropertySet("HasInvoiceLineTotal", HasInvoiceLineTotal, value);
					try
					{
						MyDHO.HasInvoiceLineTotal = value;
					}
					finally
					{
						PostPropertySet("HasInvoiceLineTotal", value);
					}
				}
			}
		}

		public decimal? InvoiceLineTotal
		{
			get
			{
				return MyDHO.InvoiceLineTotal;
			}
			set
			{
				decimal? oldValue = InvoiceLineTotal;
				decimal? newValue = value;
				// Same null-aware comparison as AmountPerPackage. Changing null to 0 notifies, and
				// changing 0 to 0 does not.
				if (oldValue.GetValueOrDefault() != newValue.GetValueOrDefault() || oldValue.HasValue != newValue.HasValue)
				{
					PrePropertySet("InvoiceLineTotal", InvoiceLineTotal, value);
					try
					{
						MyDHO.InvoiceLineTotal = value;
					}
					finally
					{
						PostPropertySet("InvoiceLineTotal", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_INVOICE_NUMBER)]
		public string InvoiceNumber
		{
			get
			{
				return MyDHO.InvoiceNumber;
			}
			set
			{
				if (InvoiceNumber != value)
				{
					PrePropertySet("InvoiceNumber", InvoiceNumber, value);
					try
					{
						MyDHO.InvoiceNumber = value;
					}
					finally
					{
						PostPropertySet("InvoiceNumber", value);
					}
				}
			}
		}

		/// <summary>
		/// IsCOD and CODAmount are separate columns. Clearing IsCOD leaves CODAmount at whatever it
		/// held.
		/// </summary>
		public bool IsCOD
		{
			get
			{
				return MyDHO.IsCOD;
			}
			set
			{
				if (IsCOD != value)
				{
					PrePropertySet("IsCOD", IsCOD, value);
					try
					{
						MyDHO.IsCOD = value;
					}
					finally
					{
						PostPropertySet("IsCOD", value);
					}
				}
			}
		}

		/// <summary>
		/// Unsigned count, so negative values cannot be represented. It is not computed from
		/// OtherEmailAddresses anywhere in this class.
		/// </summary>
		public uint NumberOfEmailAddrs
		{
			get
			{
				return MyDHO.NumberOfEmailAddrs;
			}
			set
			{
				if (NumberOfEmailAddrs != value)
				{
					PrePropertySet("NumberOfEmailAddrs", NumberOfEmailAddrs, value);
					try
					{
						MyDHO.NumberOfEmailAddrs = value;
					}
					finally
					{
						PostPropertySet("NumberOfEmailAddrs", value);
					}
				}
			}
		}

		/// <summary>
		/// Unsigned count that is stored as given. This class never compares it with the number of
		/// entries in Packages.
		/// </summary>
		public uint NumberOfPackages
		{
			get
			{
				return MyDHO.NumberOfPackages;
			}
			set
			{
				if (NumberOfPackages != value)
				{
					PrePropertySet("NumberOfPackages", NumberOfPackages, value);
					try
					{
						MyDHO.NumberOfPackages = value;
					}
					finally
					{
						PostPropertySet("NumberOfPackages", value);
					}
				}
			}
		}

		/// <summary>
		/// Cached wrapper for the other-addresses array. The ValidateStringLength limit of 50 is
		/// attached to the array property itself.
		/// </summary>
		private PrimitiveOwnedArray<String> m_otherEmailAddresses;
		[ValidateStringLength(MaxLength = LENGTH_OTHER_EMAIL_ADDRESSES)]
		public PrimitiveOwnedArray<String> OtherEmailAddresses
		{
			get
			{
				if (m_otherEmailAddresses == null)
				{
					// Built on first read around the holder's OtherEmailAddresses data, with this
					// object and the property name as owner information.
					m_otherEmailAddresses = new PrimitiveOwnedArray<String>(this, "OtherEmailAddresses", MyDHO.OtherEmailAddresses);
				}
				return m_otherEmailAddresses;
			}
			set
			{
				if (m_otherEmailAddresses != value)
				{
					PrePropertySet("OtherEmailAddresses", OtherEmailAddresses, value);
					try
					{
						m_otherEmailAddresses = value;
						if (m_otherEmailAddresses != null)
						{
							// A non-null array is re-parented to this object and its Data is
							// written to the holder. Null clears the holder field.
							m_otherEmailAddresses.SetParentInfo(this, "OtherEmailAddresses");
							MyDHO.OtherEmailAddresses = m_otherEmailAddresses.Data;
						}
						else
						{
							MyDHO.OtherEmailAddresses = null;
						}
					}
					finally
					{
						PostPropertySet("OtherEmailAddresses", value);
					}
				}
			}
		}

		/// <summary>
		/// Cached wrapper over the package list, whose data sits in a delay-loaded field group
		/// numbered 1.
		/// </summary>
		private UPSPackagesArray m_packages;
		public UPSPackagesArray Packages
		{
			get
			{
				// For a record that is not newly added, the delay-loaded group 1 is loaded into
				// the holder before the wrapper is built, so the wrapper sees the stored packages
				// and not an unloaded field. An added record has nothing stored and skips the
				// load. The check runs on every read, and the setter's PrePropertySet call reads
				// Packages, so assigning also triggers the load.
				if (!this.IsAdded && !this.DHO.HasGroupBeenLoaded(1))
				{
					this.DLO.LoadDelayLoadedFields(this.DHO, 1);
				}
				if (m_packages == null)
				{
					m_packages = new UPSPackagesArray(this, "Packages", MyDHO.Packages);
				}
				return m_packages;
			}
			set
			{
				if (m_packages != value)
				{
					PrePropertySet("Packages", Packages, value);
					try
					{
						m_packages = value;
						if (m_packages != null)
						{
							m_packages.SetParentInfo(this, "Packages");
							MyDHO.Packages = m_packages.Data;
						}
						else
						{
							MyDHO.Packages = null;
						}
					}
					finally
					{
						PostPropertySet("Packages", value);
					}
				}
			}
		}

		public decimal? PercentageOfTotal
		{
			get
			{
				return MyDHO.PercentageOfTotal;
			}
			set
			{
				decimal? oldValue = PercentageOfTotal;
				decimal? newValue = value;
				// Same null-aware comparison as the other decimal? properties: null and 0 are told
				// apart by HasValue.
				if (oldValue.GetValueOrDefault() != newValue.GetValueOrDefault() || oldValue.HasValue != newValue.HasValue)
				{
					PrePropertySet("PercentageOfTotal", PercentageOfTotal, value);
					try
					{
						MyDHO.PercentageOfTotal = value;
					}
					finally
					{
						PostPropertySet("PercentageOfTotal", value);
					}
				}
			}
		}

		public DateTime PickupDate
		{
			get
			{
				return MyDHO.PickupDate;
			}
			set
			{
				// DateTime equality compares ticks only and ignores Kind. A value with the same
				// ticks but a different Kind is therefore treated as unchanged and not stored.
				if (PickupDate != value)
				{
					PrePropertySet("PickupDate", PickupDate, value);
					try
					{
						MyDHO.PickupDate = value;
					}
					finally
					{
						PostPropertySet("PickupDate", value);
					}
				}
			}
		}

		/// <summary>
		/// Limited to LENGTH_PICKUP_FLOOR, which is 3 characters, by the attribute. PickupRoom
		/// below uses LENGTH_PICKUP_ROOM, which is 8.
		/// </summary>
		[ValidateStringLength(MaxLength = LENGTH_PICKUP_FLOOR)]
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

		[ValidateStringLength(MaxLength = LENGTH_PICKUP_ROOM)]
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

		public bool PickupService
		{
			get
			{
				return MyDHO.PickupService;
			}
			set
			{
				if (PickupService != value)
				{
					PrePropertySet("PickupService", PickupService, value);
					try
					{
						MyDHO.PickupService = value;
					}
					finally
					{
						PostPropertySet("PickupService", value);
					}
				}
			}
		}

		/// <summary>
		/// Unsigned position value stored as given. No range check is made here.
		/// </summary>
		public uint PostOrder
		{
			get
			{
				return MyDHO.PostOrder;
			}
			set
			{
				if (PostOrder != value)
				{
					PrePropertySet("PostOrder", PostOrder, value);
					try
					{
						MyDHO.PostOrder = value;
					}
					finally
					{
						PostPropertySet("PostOrder", value);
					}
				}
			}
		}

		/// <summary>
		/// Cached ReadyByTime wrapper. It follows exactly the lazy-build and re-parenting rules of
		/// CloseTime and is cleared by DetachFromWrappers.
		/// </summary>
		private TimeStruct m_readyByTime;
		public TimeStruct ReadyByTime
		{
			get
			{
				if (m_readyByTime == null)
				{
					m_readyByTime = new TimeStruct(this, "ReadyByTime", MyDHO.ReadyByTime);
				}
				return m_readyByTime;
			}
			set
			{
				// Compared with the cached wrapper. A non-null replacement is re-parented and its
				// Data copied into MyDHO.ReadyByTime.
				if (m_readyByTime != value)
				{
					PrePropertySet("ReadyByTime", ReadyByTime, value);
					try
					{
						m_readyByTime = value;
						if (m_readyByTime != null)
						{
							m_readyByTime.SetParentInfo(this, "ReadyByTime");
							MyDHO.ReadyByTime = m_readyByTime.Data;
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
		/// The int record number used as the key by Load, DeleteUPSShipment, DoesUPSShipmentExist,
		/// GetKeys and the outgoing notifications. It is zeroed directly on the holder by
		/// RejectChanges of an added object and by ResetAsAddedInternal.
		/// </summary>
		public int RecordNumber
		{
			get
			{
				return MyDHO.RecordNumber;
			}
			set
			{
				if (RecordNumber != value)
				{
					PrePropertySet("RecordNumber", RecordNumber, value);
					try
					{
						MyDHO.RecordNumber = value;
					}
					finally
					{
						PostPropertySet("RecordNumber", value);
					}
				}
			}
		}

		public bool ResidentialDelivery
		{
			get
			{
				return MyDHO.ResidentialDelivery;
			}
			set
			{
				if (ResidentialDelivery != value)
				{
					PrePropertySet("ResidentialDelivery", ResidentialDelivery, value);
					try
					{
						MyDHO.ResidentialDelivery = value;
					}
					finally
					{
						PostPropertySet("ResidentialDelivery", value);
					}
				}
			}
		}

		public bool SaturdayDelivery
		{
			get
			{
				return MyDHO.SaturdayDelivery;
			}
			set
			{
				if (SaturdayDelivery != value)
				{
					PrePropertySet("SaturdayDelivery", SaturdayDelivery, value);
					try
					{
						MyDHO.SaturdayDelivery = value;
					}
					finally
					{
						PostPropertySet("SaturdayDelivery", value);
					}
				}
			}
		}

		public bool SaturdayPickup
		{
			get
			{
				return MyDHO.SaturdayPickup;
			}
			set
			{
				if (SaturdayPickup != value)
				{
					PrePropertySet("SaturdayPickup", SaturdayPickup, value);
					try
					{
						MyDHO.SaturdayPickup = value;
					}
					finally
					{
						PostPropertySet("SaturdayPickup", value);
					}
				}
			}
		}

		public ServiceLevelType ServiceLevel
		{
			get
			{
				return MyDHO.ServiceLevel;
			}
			set
			{
				if (ServiceLevel != value)
				{
					PrePropertySet("ServiceLevel", ServiceLevel, value);
					try
					{
						MyDHO.ServiceLevel = value;
					}
					finally
					{
						PostPropertySet("ServiceLevel", value);
					}
				}
			}
		}

		/// <summary>
		/// DateTime comparison by ticks, as for PickupDate.
		/// </summary>
		public DateTime ShipmentDate
		{
			get
			{
				return MyDHO.ShipmentDate;
			}
			set
			{
				if (ShipmentDate != value)
				{
					PrePropertySet("ShipmentDate", ShipmentDate, value);
					try
					{
						MyDHO.ShipmentDate = value;
					}
					finally
					{
						PostPropertySet("ShipmentDate", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_SHIPMENT_DESCRIPTION)]
		public string ShipmentDescription
		{
			get
			{
				return MyDHO.ShipmentDescription;
			}
			set
			{
				if (ShipmentDescription != value)
				{
					PrePropertySet("ShipmentDescription", ShipmentDescription, value);
					try
					{
						MyDHO.ShipmentDescription = value;
					}
					finally
					{
						PostPropertySet("ShipmentDescription", value);
					}
				}
			}
		}

		/// <summary>
		/// Limited to LENGTH_SHIPMENT_ID_NUM, which is 18. ShipmentNumber below uses 20.
		/// </summary>
		[ValidateStringLength(MaxLength = LENGTH_SHIPMENT_ID_NUM)]
		public string ShipmentIDNum
		{
			get
			{
				return MyDHO.ShipmentIDNum;
			}
			set
			{
				if (ShipmentIDNum != value)
				{
					PrePropertySet("ShipmentIDNum", ShipmentIDNum, value);
					try
					{
						MyDHO.ShipmentIDNum = value;
					}
					finally
					{
						PostPropertySet("ShipmentIDNum", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_SHIPMENT_NUMBER)]
		public string ShipmentNumber
		{
			get
			{
				return MyDHO.ShipmentNumber;
			}
			set
			{
				if (ShipmentNumber != value)
				{
					PrePropertySet("ShipmentNumber", ShipmentNumber, value);
					try
					{
						MyDHO.ShipmentNumber = value;
					}
					finally
					{
						PostPropertySet("ShipmentNumber", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_SHIPPER_ATTN_NAME)]
		public string ShipperAttnName
		{
			get
			{
				return MyDHO.ShipperAttnName;
			}
			set
			{
				if (ShipperAttnName != value)
				{
					PrePropertySet("ShipperAttnName", ShipperAttnName, value);
					try
					{
						MyDHO.ShipperAttnName = value;
					}
					finally
					{
						PostPropertySet("ShipperAttnName", value);
					}
				}
			}
		}

		public decimal ShippingCharge
		{
			get
			{
				return MyDHO.ShippingCharge;
			}
			set
			{
				if (ShippingCharge != value)
				{
					PrePropertySet("ShippingCharge", ShippingCharge, value);
					try
					{
						MyDHO.ShippingCharge = value;
					}
					finally
					{
						PostPropertySet("ShippingCharge", value);
					}
				}
			}
		}

		/// <summary>
		/// Cached ship-to wrapper. The null test is written with the constant first, but it works
		/// the same way as the other lazy wrappers.
		/// </summary>
		private NameAndAddress m_shipToAddress;
		public NameAndAddress ShipToAddress
		{
			get
			{
				if (null == m_shipToAddress)
				{
					// Created on first read around MyDHO.ShipToAddress, with this object recorded
					// as parent.
					m_shipToAddress = new NameAndAddress(this, "ShipToAddress", MyDHO.ShipToAddress);
				}
				return m_shipToAddress;
			}
			set
			{
				if (m_shipToAddress != value)
				{
					PrePropertySet("ShipToAddress", ShipToAddress, value);
					try
					{
						m_shipToAddress = value;
						// A non-null address is re-parented and its Data becomes the holder's
						// ShipToAddress. Null clears that holder field.
						if (m_shipToAddress != null)
						{
							m_shipToAddress.SetParentInfo(this, "ShipToAddress");
							MyDHO.ShipToAddress = m_shipToAddress.Data;
						}
						else
						{
							MyDHO.ShipToAddress = null;
						}
					}
					finally
					{
						PostPropertySet("ShipToAddress", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_SHIP_TO_ATTENTION)]
		public string ShipToAttention
		{
			get
			{
				return MyDHO.ShipToAttention;
			}
			set
			{
				if (ShipToAttention != value)
				{
					PrePropertySet("ShipToAttention", ShipToAttention, value);
					try
					{
						MyDHO.ShipToAttention = value;
					}
					finally
					{
						PostPropertySet("ShipToAttention", value);
					}
				}
			}
		}

		/// <summary>
		/// Limited to LENGTH_SHIP_TO_EMAIL, which is 50. The setter does not check the format.
		/// </summary>
		[ValidateStringLength(MaxLength = LENGTH_SHIP_TO_EMAIL)]
		public string ShipToEmail
		{
			get
			{
				return MyDHO.ShipToEmail;
			}
			set
			{
				if (ShipToEmail != value)
				{
					PrePropertySet("ShipToEmail", ShipToEmail, value);
					try
					{
						MyDHO.ShipToEmail = value;
					}
					finally
					{
						PostPropertySet("ShipToEmail", value);
					}
				}
			}
		}

		[ValidateStringLength(MaxLength = LENGTH_SHIP_TO_PHONE_NUMBER)]
		public string ShipToPhoneNumber
		{
			get
			{
				return MyDHO.ShipToPhoneNumber;
			}
			set
			{
				if (ShipToPhoneNumber != value)
				{
					PrePropertySet("ShipToPhoneNumber", ShipToPhoneNumber, value);
					try
					{
						MyDHO.ShipToPhoneNumber = value;
					}
					finally
					{
						PostPropertySet("ShipToPhoneNumber", value);
					}
				}
			}
		}

		public RecipientType ShipToRecipientType
		{
			get
			{
				return MyDHO.ShipToRecipientType;
			}
			set
			{
				if (ShipToRecipientType != value)
				{
					PrePropertySet("ShipToRecipientType", ShipToRecipientType, value);
					try
					{
						MyDHO.ShipToRecipientType = value;
					}
					finally
					{
						PostPropertySet("ShipToRecipientType", value);
					}
				}
			}
		}

		/// <summary>
		/// An int reference stored as given. No lookup or validation of the referenced record
		/// happens in this class.
		/// </summary>
		public int ShipToRecNum
		{
			get
			{
				return MyDHO.ShipToRecNum;
			}
			set
			{
				if (ShipToRecNum != value)
				{
					PrePropertySet("ShipToRecNum", ShipToRecNum, value);
					try
					{
						MyDHO.ShipToRecNum = value;
					}
					finally
					{
						PostPropertySet("ShipToRecNum", value);
					}
				}
			}
		}

		/// <summary>
		/// Enum-valued status. Merge compares it like any other scalar, so a differing status on
		/// disk conflicts when the field holds an original value.
		/// </summary>
		public ShipmentStatusType Status
		{
			get
			{
				return MyDHO.Status;
			}
			set
			{
				if (Status != value)
				{
					PrePropertySet("Status", Status, value);
					try
					{
						MyDHO.Status = value;
					}
					finally
					{
						PostPropertySet("Status", value);
					}
				}
			}
		}
		#endregion

		#region Base Class Overrides
		/// <summary>
		/// Called by the base when an empty holder is needed. It must return a UPSShipmentDHO, or
		/// the MyDHO cast fails on the next property access.
		/// </summary>
		protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO CreateDHO()
		{
			return new UPSShipmentDHO();
		}

		public override void RejectChanges()
		{
			// Base rejection runs first. Then an object still marked as added gets RecordNumber
			// reset to 0 directly on the holder, bypassing PrePropertySet and PostPropertySet.
			base.RejectChanges();
			if (this.IsAdded)
			{
				MyDHO.RecordNumber = 0;
			}
		}

		/// <summary>
		/// Drops all five cached wrappers so that the next read of each property rebuilds it from
		/// the holder attached at that time. Without this step a wrapper would keep referring to
		/// the previous holder's data.
		/// </summary>
		private void DetachFromWrappers()
		{
			m_closeTime = null;
			m_otherEmailAddresses = null;
			m_packages = null;
			m_readyByTime = null;
			m_shipToAddress = null;
		}

		protected override void AttachToDataSource(Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDHO dho)
		{
			// The caches are cleared before the base attaches the new holder. Any wrapper read
			// afterwards is therefore built against the new holder.
			DetachFromWrappers();
			base.AttachToDataSource(dho);
		}

		protected override void DetachFromDataSource()
		{
			// The caches are cleared before the base detaches, so no cached wrapper outlives the
			// holder it was built on.
			DetachFromWrappers();
			base.DetachFromDataSource();
		}

		protected override void ResetAsAddedInternal()
		{
			// After the base reset, GUID becomes Guid.Empty and RecordNumber becomes 0, written
			// straight to the holder without change notifications. The object then carries neither
			// identifier of the record it was reset from.
			base.ResetAsAddedInternal();

			MyDHO.GUID = default(Guid);

			MyDHO.RecordNumber = 0;

		}

		/// <summary>
		/// Base merge runs first. Each scalar is then checked in turn: a field that holds an
		/// original value raises a conflict when that original differs from disk, and a field
		/// without one adopts the disk value through its setter. Composite fields delegate to their
		/// wrappers, and PerformSpecialMerging runs last. A throw partway through leaves the disk
		/// values already adopted in place, since this method undoes nothing.
		/// </summary>
		public override void Merge(object fromDisk, bool throwIfMergeRequired)
		{
			base.Merge(fromDisk, throwIfMergeRequired);
			UPSShipment diskObject = fromDisk as UPSShipment;

			// The as-cast yields null both for a null argument and for an object of another type.
			// Either case throws with "none" as the property name.
			if (null == diskObject)
			{
				throw new MergePropertyException("UPSShipment", "none", this, null);
			}

			object originalValue;
			bool hasOriginalValue;
			// Example of this pattern: original "A", current "B", disk "C" throws because "A"
			// differs from "C". Original "A" and disk "A" keeps the local "B". No original,
			// current "A", disk "C" assigns "C" through the setter, so the assignment is tracked.
			hasOriginalValue = GetOriginalFieldValue("AmountPerPackage", out originalValue);
			if (!hasOriginalValue)
			{
			originalValue = this.AmountPerPackage;
			}

			// object.Equals compares boxed values. A null decimal? boxes to null, so null against
			// null is equal, and null against 0 is not.
			if (!object.Equals(originalValue, diskObject.AmountPerPackage))
			{
				// This conflict throws whatever throwIfMergeRequired says. The flag is only
				// forwarded to base.Merge and PerformSpecialMerging.
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "AmountPerPackage", this.AmountPerPackage, diskObject.AmountPerPackage);
				}
				else
				{
					this.AmountPerPackage = diskObject.AmountPerPackage;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("BillToInvoice", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.BillToInvoice;
			}

			if (!object.Equals(originalValue, diskObject.BillToInvoice))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "BillToInvoice", this.BillToInvoice, diskObject.BillToInvoice);
				}
				else
				{
					this.BillToInvoice = diskObject.BillToInvoice;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("CashiersCheckOnly", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.CashiersCheckOnly;
			}

			if (!object.Equals(originalValue, diskObject.CashiersCheckOnly))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "CashiersCheckOnly", this.CashiersCheckOnly, diskObject.CashiersCheckOnly);
				}
				else
				{
					this.CashiersCheckOnly = diskObject.CashiersCheckOnly;
				}
			}

			// The original value looked up for a composite field is not consulted. CloseTime is
			// merged by its own wrapper with throwIfMergeRequired passed as false.
			hasOriginalValue = GetOriginalFieldValue("CloseTime", out originalValue);

			IMergeable originalTableObject = null;
			// Reading CloseTime builds a wrapper when none is cached, so the merge always has an
			// object to call. The disk object's CloseTime is built the same way.
			originalTableObject = this.CloseTime;
			if (originalTableObject != null)
			{
				originalTableObject.Merge(diskObject.CloseTime, false);
			}
			else
			{
				throw new MergePropertyException("UPSShipment", "CloseTime", this.CloseTime, diskObject.CloseTime);
			}

			hasOriginalValue = GetOriginalFieldValue("CODAmount", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.CODAmount;
			}

			if (!object.Equals(originalValue, diskObject.CODAmount))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "CODAmount", this.CODAmount, diskObject.CODAmount);
				}
				else
				{
					this.CODAmount = diskObject.CODAmount;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ContactName", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ContactName;
			}

			if (!object.Equals(originalValue, diskObject.ContactName))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ContactName", this.ContactName, diskObject.ContactName);
				}
				else
				{
					this.ContactName = diskObject.ContactName;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ContactPhone", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ContactPhone;
			}

			if (!object.Equals(originalValue, diskObject.ContactPhone))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ContactPhone", this.ContactPhone, diskObject.ContactPhone);
				}
				else
				{
					this.ContactPhone = diskObject.ContactPhone;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("DeliveryConfirmation", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.DeliveryConfirmation;
			}

			if (!object.Equals(originalValue, diskObject.DeliveryConfirmation))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "DeliveryConfirmation", this.DeliveryConfirmation, diskObject.DeliveryConfirmation);
				}
				else
				{
					this.DeliveryConfirmation = diskObject.DeliveryConfirmation;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("EmailOther", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.EmailOther;
			}

			if (!object.Equals(originalValue, diskObject.EmailOther))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "EmailOther", this.EmailOther, diskObject.EmailOther);
				}
				else
				{
					this.EmailOther = diskObject.EmailOther;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("EmailReceiver", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.EmailReceiver;
			}

			if (!object.Equals(originalValue, diskObject.EmailReceiver))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "EmailReceiver", this.EmailReceiver, diskObject.EmailReceiver);
				}
				else
				{
					this.EmailReceiver = diskObject.EmailReceiver;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("EmailShipper", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.EmailShipper;
			}

			if (!object.Equals(originalValue, diskObject.EmailShipper))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "EmailShipper", this.EmailShipper, diskObject.EmailShipper);
				}
				else
				{
					this.EmailShipper = diskObject.EmailShipper;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("GUID", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.GUID;
			}

			if (!object.Equals(originalValue, diskObject.GUID))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "GUID", this.GUID, diskObject.GUID);
				}
				else
				{
					this.GUID = diskObject.GUID;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("HandlingCharge", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.HandlingCharge;
			}

			if (!object.Equals(originalValue, diskObject.HandlingCharge))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "HandlingCharge", this.HandlingCharge, diskObject.HandlingCharge);
				}
				else
				{
					this.HandlingCharge = diskObject.HandlingCharge;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("HasAmountPerPackage", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.HasAmountPerPackage;
			}

			if (!object.Equals(originalValue, diskObject.HasAmountPerPackage))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "HasAmountPerPackage", this.HasAmountPerPackage, diskObject.HasAmountPerPackage);
				}
				else
				{
					this.HasAmountPerPackage = diskObject.HasAmountPerPackage;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("HasHandlingCharge", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.HasHandlingCharge;
			}

			if (!object.Equals(originalValue, diskObject.HasHandlingCharge))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "HasHandlingCharge", this.HasHandlingCharge, diskObject.HasHandlingCharge);
				}
				else
				{
					this.HasHandlingCharge = diskObject.HasHandlingCharge;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("HasInvoiceLineTotal", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.HasInvoiceLineTotal;
			}

			if (!object.Equals(originalValue, diskObject.HasInvoiceLineTotal))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "HasInvoiceLineTotal", this.HasInvoiceLineTotal, diskObject.HasInvoiceLineTotal);
				}
				else
				{
					this.HasInvoiceLineTotal = diskObject.HasInvoiceLineTotal;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("InvoiceLineTotal", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.InvoiceLineTotal;
			}

			if (!object.Equals(originalValue, diskObject.InvoiceLineTotal))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "InvoiceLineTotal", this.InvoiceLineTotal, diskObject.InvoiceLineTotal);
				}
				else
				{
					this.InvoiceLineTotal = diskObject.InvoiceLineTotal;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("InvoiceNumber", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.InvoiceNumber;
			}

			if (!object.Equals(originalValue, diskObject.InvoiceNumber))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "InvoiceNumber", this.InvoiceNumber, diskObject.InvoiceNumber);
				}
				else
				{
					this.InvoiceNumber = diskObject.InvoiceNumber;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("IsCOD", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.IsCOD;
			}

			if (!object.Equals(originalValue, diskObject.IsCOD))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "IsCOD", this.IsCOD, diskObject.IsCOD);
				}
				else
				{
					this.IsCOD = diskObject.IsCOD;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("NumberOfEmailAddrs", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.NumberOfEmailAddrs;
			}

			if (!object.Equals(originalValue, diskObject.NumberOfEmailAddrs))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "NumberOfEmailAddrs", this.NumberOfEmailAddrs, diskObject.NumberOfEmailAddrs);
				}
				else
				{
					this.NumberOfEmailAddrs = diskObject.NumberOfEmailAddrs;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("NumberOfPackages", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.NumberOfPackages;
			}

			if (!object.Equals(originalValue, diskObject.NumberOfPackages))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "NumberOfPackages", this.NumberOfPackages, diskObject.NumberOfPackages);
				}
				else
				{
					this.NumberOfPackages = diskObject.NumberOfPackages;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("OtherEmailAddresses", out originalValue);

			// The same IMergeable variable is reused for each composite field. OtherEmailAddresses
			// merges element data through its array wrapper.
			originalTableObject = this.OtherEmailAddresses;
			if (originalTableObject != null)
			{
				originalTableObject.Merge(diskObject.OtherEmailAddresses, false);
			}
			else
			{
				throw new MergePropertyException("UPSShipment", "OtherEmailAddresses", this.OtherEmailAddresses, diskObject.OtherEmailAddresses);
			}

			hasOriginalValue = GetOriginalFieldValue("Packages", out originalValue);

			originalTableObject = null;
			// Reading Packages on both objects runs the delay-load check first, so each side's
			// group 1 data is present before the wrappers merge.
			originalTableObject = this.Packages;
			if (originalTableObject != null)
			{
				originalTableObject.Merge(diskObject.Packages, false);
			}
			else
			{
				throw new MergePropertyException("UPSShipment", "Packages", this.Packages, diskObject.Packages);
			}

			hasOriginalValue = GetOriginalFieldValue("PercentageOfTotal", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.PercentageOfTotal;
			}

			if (!object.Equals(originalValue, diskObject.PercentageOfTotal))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "PercentageOfTotal", this.PercentageOfTotal, diskObject.PercentageOfTotal);
				}
				else
				{
					this.PercentageOfTotal = diskObject.PercentageOfTotal;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("PickupDate", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.PickupDate;
			}

			if (!object.Equals(originalValue, diskObject.PickupDate))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "PickupDate", this.PickupDate, diskObject.PickupDate);
				}
				else
				{
					this.PickupDate = diskObject.PickupDate;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("PickupFloor", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.PickupFloor;
			}

			if (!object.Equals(originalValue, diskObject.PickupFloor))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "PickupFloor", this.PickupFloor, diskObject.PickupFloor);
				}
				else
				{
					this.PickupFloor = diskObject.PickupFloor;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("PickupRoom", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.PickupRoom;
			}

			if (!object.Equals(originalValue, diskObject.PickupRoom))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "PickupRoom", this.PickupRoom, diskObject.PickupRoom);
				}
				else
				{
					this.PickupRoom = diskObject.PickupRoom;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("PickupService", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.PickupService;
			}

			if (!object.Equals(originalValue, diskObject.PickupService))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "PickupService", this.PickupService, diskObject.PickupService);
				}
				else
				{
					this.PickupService = diskObject.PickupService;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("PostOrder", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.PostOrder;
			}

			if (!object.Equals(originalValue, diskObject.PostOrder))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "PostOrder", this.PostOrder, diskObject.PostOrder);
				}
				else
				{
					this.PostOrder = diskObject.PostOrder;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ReadyByTime", out originalValue);

			originalTableObject = null;
			// ReadyByTime merges through its wrapper, like CloseTime, with no conflict check at
			// this level.
			originalTableObject = this.ReadyByTime;
			if (originalTableObject != null)
			{
				originalTableObject.Merge(diskObject.ReadyByTime, false);
			}
			else
			{
				throw new MergePropertyException("UPSShipment", "ReadyByTime", this.ReadyByTime, diskObject.ReadyByTime);
			}

			hasOriginalValue = GetOriginalFieldValue("RecordNumber", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.RecordNumber;
			}

			if (!object.Equals(originalValue, diskObject.RecordNumber))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "RecordNumber", this.RecordNumber, diskObject.RecordNumber);
				}
				else
				{
					this.RecordNumber = diskObject.RecordNumber;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ResidentialDelivery", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ResidentialDelivery;
			}

			if (!object.Equals(originalValue, diskObject.ResidentialDelivery))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ResidentialDelivery", this.ResidentialDelivery, diskObject.ResidentialDelivery);
				}
				else
				{
					this.ResidentialDelivery = diskObject.ResidentialDelivery;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("SaturdayDelivery", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.SaturdayDelivery;
			}

			if (!object.Equals(originalValue, diskObject.SaturdayDelivery))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "SaturdayDelivery", this.SaturdayDelivery, diskObject.SaturdayDelivery);
				}
				else
				{
					this.SaturdayDelivery = diskObject.SaturdayDelivery;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("SaturdayPickup", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.SaturdayPickup;
			}

			if (!object.Equals(originalValue, diskObject.SaturdayPickup))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "SaturdayPickup", this.SaturdayPickup, diskObject.SaturdayPickup);
				}
				else
				{
					this.SaturdayPickup = diskObject.SaturdayPickup;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ServiceLevel", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ServiceLevel;
			}

			if (!object.Equals(originalValue, diskObject.ServiceLevel))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ServiceLevel", this.ServiceLevel, diskObject.ServiceLevel);
				}
				else
				{
					this.ServiceLevel = diskObject.ServiceLevel;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipmentDate", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipmentDate;
			}

			if (!object.Equals(originalValue, diskObject.ShipmentDate))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipmentDate", this.ShipmentDate, diskObject.ShipmentDate);
				}
				else
				{
					this.ShipmentDate = diskObject.ShipmentDate;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipmentDescription", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipmentDescription;
			}

			if (!object.Equals(originalValue, diskObject.ShipmentDescription))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipmentDescription", this.ShipmentDescription, diskObject.ShipmentDescription);
				}
				else
				{
					this.ShipmentDescription = diskObject.ShipmentDescription;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipmentIDNum", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipmentIDNum;
			}

			if (!object.Equals(originalValue, diskObject.ShipmentIDNum))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipmentIDNum", this.ShipmentIDNum, diskObject.ShipmentIDNum);
				}
				else
				{
					this.ShipmentIDNum = diskObject.ShipmentIDNum;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipmentNumber", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipmentNumber;
			}

			if (!object.Equals(originalValue, diskObject.ShipmentNumber))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipmentNumber", this.ShipmentNumber, diskObject.ShipmentNumber);
				}
				else
				{
					this.ShipmentNumber = diskObject.ShipmentNumber;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipperAttnName", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipperAttnName;
			}

			if (!object.Equals(originalValue, diskObject.ShipperAttnName))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipperAttnName", this.ShipperAttnName, diskObject.ShipperAttnName);
				}
				else
				{
					this.ShipperAttnName = diskObject.ShipperAttnName;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShippingCharge", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShippingCharge;
			}

			if (!object.Equals(originalValue, diskObject.ShippingCharge))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShippingCharge", this.ShippingCharge, diskObject.ShippingCharge);
				}
				else
				{
					this.ShippingCharge = diskObject.ShippingCharge;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipToAddress", out originalValue);

			originalTableObject = null;
			// The address wrapper merges its own fields. Any conflict inside it is decided by that
			// wrapper, not by this method.
			originalTableObject = this.ShipToAddress;
			if (originalTableObject != null)
			{
				originalTableObject.Merge(diskObject.ShipToAddress, false);
			}
			else
			{
				throw new MergePropertyException("UPSShipment", "ShipToAddress", this.ShipToAddress, diskObject.ShipToAddress);
			}

			hasOriginalValue = GetOriginalFieldValue("ShipToAttention", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipToAttention;
			}

			if (!object.Equals(originalValue, diskObject.ShipToAttention))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipToAttention", this.ShipToAttention, diskObject.ShipToAttention);
				}
				else
				{
					this.ShipToAttention = diskObject.ShipToAttention;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipToEmail", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipToEmail;
			}

			if (!object.Equals(originalValue, diskObject.ShipToEmail))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipToEmail", this.ShipToEmail, diskObject.ShipToEmail);
				}
				else
				{
					this.ShipToEmail = diskObject.ShipToEmail;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipToPhoneNumber", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipToPhoneNumber;
			}

			if (!object.Equals(originalValue, diskObject.ShipToPhoneNumber))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipToPhoneNumber", this.ShipToPhoneNumber, diskObject.ShipToPhoneNumber);
				}
				else
				{
					this.ShipToPhoneNumber = diskObject.ShipToPhoneNumber;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipToRecipientType", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipToRecipientType;
			}

			if (!object.Equals(originalValue, diskObject.ShipToRecipientType))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipToRecipientType", this.ShipToRecipientType, diskObject.ShipToRecipientType);
				}
				else
				{
					this.ShipToRecipientType = diskObject.ShipToRecipientType;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("ShipToRecNum", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.ShipToRecNum;
			}

			if (!object.Equals(originalValue, diskObject.ShipToRecNum))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "ShipToRecNum", this.ShipToRecNum, diskObject.ShipToRecNum);
				}
				else
				{
					this.ShipToRecNum = diskObject.ShipToRecNum;
				}
			}

			hasOriginalValue = GetOriginalFieldValue("Status", out originalValue);

			if (!hasOriginalValue)
			{
			originalValue = this.Status;
			}

			if (!object.Equals(originalValue, diskObject.Status))
			{
				if (hasOriginalValue)
				{
					throw new MergePropertyException("UPSShipment", "Status", this.Status, diskObject.Status);
				}
				else
				{
					this.Status = diskObject.Status;
				}
			}
			// Runs only after every field above has merged without throwing, and receives the
			// caller's throwIfMergeRequired unchanged.
			this.PerformSpecialMerging(fromDisk, throwIfMergeRequired);
		}

		/// <summary>
		/// Produces a fresh instance bound to the same key as the current holder. It goes through
		/// the key constructor, so MergeRule is Ignore on the copy as well.
		/// </summary>
		protected override Sage.DALRONO.RALNONO.Framework.BusinessLogic.Entity NewBasedOnCurrent()
		{
			return new UPSShipment(this.DHO.Key);
		}

		/// <summary>
		/// The int record key goes first and the base keys follow. For example, RecordNumber 42
		/// with one base key yields KeyInfo&lt;int&gt;(42) followed by that key. A null base list
		/// just leaves the single int key.
		/// </summary>
		public override List<KeyInfoBase> GetKeys()
		{
			List<KeyInfoBase> keys = new List<KeyInfoBase>();
			keys.Add(new KeyInfo<int>(this.RecordNumber));

			List<KeyInfoBase> myKeys = base.GetKeys();
			if (myKeys != null)
			{
				keys.AddRange(myKeys);
			}
			return keys;
		}

		/// <summary>
		/// Case-sensitive mapping from a property name to its UPSShipmentProperty member. Revision
		/// is accepted even though this class declares no such property. CloseTime,
		/// OtherEmailAddresses, Packages, ReadyByTime and ShipToAddress are not listed, so those
		/// names reach the default case.
		/// </summary>
		public static Enum EnumFromPropertyName(string propertyName) {
			switch (propertyName) {
				case "AmountPerPackage":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.AmountPerPackage;
				case "BillToInvoice":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.BillToInvoice;
				case "CashiersCheckOnly":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.CashiersCheckOnly;
				case "CODAmount":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.CODAmount;
				case "ContactName":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ContactName;
				case "ContactPhone":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ContactPhone;
				case "DeliveryConfirmation":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.DeliveryConfirmation;
				case "EmailOther":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.EmailOther;
				case "EmailReceiver":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.EmailReceiver;
				case "EmailShipper":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.EmailShipper;
				case "GUID":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.GUID;
				case "HandlingCharge":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.HandlingCharge;
				case "HasAmountPerPackage":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.HasAmountPerPackage;
				case "HasHandlingCharge":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.HasHandlingCharge;
				case "HasInvoiceLineTotal":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.HasInvoiceLineTotal;
				case "InvoiceLineTotal":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.InvoiceLineTotal;
				case "InvoiceNumber":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.InvoiceNumber;
				case "IsCOD":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.IsCOD;
				case "NumberOfEmailAddrs":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.NumberOfEmailAddrs;
				case "NumberOfPackages":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.NumberOfPackages;
				case "PercentageOfTotal":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.PercentageOfTotal;
				case "PickupDate":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.PickupDate;
				case "PickupFloor":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.PickupFloor;
				case "PickupRoom":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.PickupRoom;
				case "PickupService":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.PickupService;
				case "PostOrder":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.PostOrder;
				case "RecordNumber":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.RecordNumber;
				case "ResidentialDelivery":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ResidentialDelivery;
				case "Revision":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.Revision;
				case "SaturdayDelivery":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.SaturdayDelivery;
				case "SaturdayPickup":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.SaturdayPickup;
				case "ServiceLevel":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ServiceLevel;
				case "ShipmentDate":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipmentDate;
				case "ShipmentDescription":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipmentDescription;
				case "ShipmentIDNum":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipmentIDNum;
				case "ShipmentNumber":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipmentNumber;
				case "ShipperAttnName":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipperAttnName;
				case "ShippingCharge":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShippingCharge;
				case "ShipToAttention":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipToAttention;
				case "ShipToEmail":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipToEmail;
				case "ShipToPhoneNumber":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipToPhoneNumber;
				case "ShipToRecipientType":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipToRecipientType;
				case "ShipToRecNum":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.ShipToRecNum;
				case "Status":
					return Sage.Zenvato.DataTypes.PropertyEnums.UPSShipmentProperty.Status;
				default:
					// Any name not matched exactly, including a null name or one differing only in
					// case, throws ArgumentOutOfRangeException.
					throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
			}
		}
		#endregion

		#region DLO Passthroughs
		public static void DeleteUPSShipment(int recordNumber)
		{
			// Deletes by record number through the DLO singleton, without loading the object. No
			// instance events fire from this static call.
			UPSShipmentDLO.Instance.Delete(new KeyInfo<int>(recordNumber));
		}

		public void Load(int recordNumber)
		{
			// Loads by the int record number. Only if base.Load returns without throwing does it
			// then call PostPropertySet with an empty name and a null value.
			base.Load(new KeyInfo<int>(recordNumber));
			PostPropertySet("", null);
		}


		public static bool DoesUPSShipmentExist(int recordNumber)
		{
			// Existence check keyed by the int record number rather than the Guid key.
			return DoesEntityExist(new KeyInfo<int>(recordNumber), UPSShipmentDLO.Instance);
		}

		public static bool DoesAnyExist()
		{
			// Uses a context opened internally by the private overload below.
			return DoesAnyExist(UPSShipmentDLO.Instance);
		}

		public static bool DoesAnyExist(DbOperationContext dbOperation)
		{
			// Runs on the caller's context, which stays open and is owned by the caller.
			return DoesAnyExist(UPSShipmentDLO.Instance, dbOperation);
		}

		private static bool DoesAnyExist(UPSShipmentDLO dlo)
		{
			// Opens a context on the "DEFAULT" connection with true as the first argument. The
			// using block disposes it after the query, even if the query throws.
			using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
			{
				return DoesAnyExist(dlo, dbOperation);
			}
		}

		private static bool DoesAnyExist(UPSShipmentDLO dlo, DbOperationContext dbOperation)
		{
			// The actual query lives in the DLO. Both public overloads end here.
			return dlo.DoesAnyExist(dbOperation);
		}
		#endregion

		#region Legacy
		/// <summary>
		/// Translates an incoming legacy notification into the static events. An insert raises
		/// Saved with true, an update raises Saved with false, and a delete raises Deleted. Any
		/// other notification type is ignored.
		/// </summary>
		private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
		{
			// The key is rebuilt from the notification's Guid, so handlers receive a KeyInfo<Guid>
			// even though outgoing notifications also carry the int record number.
			KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
			switch (e.Type)
			{
				case AMNotificationType.AMInsert:
					OnStaticSavedEvent(typeof(UPSShipment), true, key, e.Data.Status);
					break;
				case AMNotificationType.AMUpdate:
					OnStaticSavedEvent(typeof(UPSShipment), false, key, e.Data.Status);
					break;
				case AMNotificationType.AMDelete:
					OnStaticDeletedEvent(typeof(UPSShipment), key, e.Data.Status);
					break;
			}
		}

		protected override void OnSaved(BatchSequence sequence)
		{
			// Base processing runs before the notification goes out. IsAdded as read at this point
			// decides between insert and update, so the outgoing type depends on the flag still
			// being set when OnSaved runs.
			base.OnSaved(sequence);
			AMNotificationType type = AMNotificationType.AMUpdate;
			if (this.IsAdded)
			{
				type = AMNotificationType.AMInsert;
			}
			// Both keys are transmitted. The as-cast yields null for the Guid key when
			// KeyAsBaseType is not a KeyInfo<Guid>.
			EventDispatcher.Instance.TransmitAMNotification(typeof(UPSShipment), type, new KeyInfo<int>(this.RecordNumber), this.KeyAsBaseType as KeyInfo<Guid>);
		}

		protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
		{
			base.OnDeleted(key, sequence);
			// RecordNumber is read after base.OnDeleted has run, so the int key sent is whatever
			// the holder holds at that moment.
			EventDispatcher.Instance.TransmitAMNotification(typeof(UPSShipment), AMNotificationType.AMDelete, new KeyInfo<int>(this.RecordNumber), this.KeyAsBaseType as KeyInfo<Guid>);
		}
		#endregion

		#region Events
		/// <summary>
		/// Shared by both static events. It ensures OnLegacyNotificationEvent is registered with
		/// the dispatcher at most once, while either event has a handler.
		/// </summary>
		private static bool s_registeredForLegacyEvents;
		/// <summary>
		/// Example: adding a Saved handler registers the legacy handler and sets the flag. Adding a
		/// Deleted handler then finds the flag set and skips registration. Removing the Saved
		/// handler keeps registration because a Deleted handler remains, and removing that one
		/// unregisters and clears the flag.
		/// </summary>
		public static event SavedEventHandler UPSShipmentSaved
		{
			add
			{
				AddStaticSavedEventHandler(value, typeof(UPSShipment));
				if (!s_registeredForLegacyEvents)
				{
					EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(UPSShipment));
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticSavedEventHandler(value, typeof(UPSShipment));
				// Unregisters only when neither event has any handler left. Otherwise the legacy
				// handler must stay so the remaining subscribers still receive notifications.
				if (!HasStaticSavedEventHandler(typeof(UPSShipment)) &&
					!HasStaticDeletedEventHandler(typeof(UPSShipment)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(UPSShipment));
					s_registeredForLegacyEvents = false;
				}
			}
		}

		/// <summary>
		/// Same registration logic as UPSShipmentSaved, sharing the one flag, so subscribing to
		/// both events never registers the legacy handler twice.
		/// </summary>
		public static event DeletedEventHandler UPSShipmentDeleted
		{
			add
			{
				AddStaticDeletedEventHandler(value, typeof(UPSShipment));
				if (!s_registeredForLegacyEvents)
				{
					EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(UPSShipment));
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticDeletedEventHandler(value, typeof(UPSShipment));
				// Mirrors the Saved removal: registration is dropped only after the last handler
				// of both events is gone.
				if (!HasStaticSavedEventHandler(typeof(UPSShipment)) &&
					!HasStaticDeletedEventHandler(typeof(UPSShipment)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(UPSShipment));
					s_registeredForLegacyEvents = false;
				}
			}
		}

		#endregion
	}
}
