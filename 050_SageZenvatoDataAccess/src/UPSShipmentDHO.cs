using System;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration.Common;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class contains server side accesors to all of the completed UPS shipments.
    /// </summary>
	[Serializable()]
    public class UPSShipmentDHO : ZenvatoDHO
    {
		#region Required Resources
		private ShipmentStatusType m_status;
		private int m_recordNumber;
		private string m_shipmentNumber = String.Empty;
		private DateTime m_shipmentDate;
		private string m_invoiceNumber = String.Empty;
		private string m_shipmentDescription = String.Empty;
		private bool m_isCOD;
		private decimal m_CODAmount;
		private bool m_billToInvoice;
		private bool m_cashiersCheckOnly;
		private string m_contactName = String.Empty;
		private string m_contactPhone = String.Empty;
		private uint m_numberOfEmailAddrs;
		private string[] m_otherEmailAddresses;
		private bool m_emailOther;
		private bool m_emailReceiver;
		private bool m_emailShipper;
		private DeliveryConfirmationType m_deliveryConfirmation;
		private decimal m_handlingCharge;
		private decimal? m_amountPerPackage;
		private string m_shipmentIDNum = String.Empty;
		private uint m_numberOfPackages;
		private bool m_hasAmountPerPackage;
		private Guid m_GUID;
		private NameAndAddressData m_shipToAddress;
		private int m_shipToRecNum;
		private RecipientType m_shipToRecipientType;
		private string m_shipperAttnName = String.Empty;
		private string m_shipToAttention = String.Empty;
		private string m_shipToPhoneNumber = String.Empty;
		private string m_shipToEmail = String.Empty;
		private decimal? m_invoiceLineTotal;
		private bool m_hasInvoiceLineTotal;
		private bool m_hasHandlingCharge;
		private decimal? m_percentageOfTotal;
		private ServiceLevelType m_serviceLevel;
		private decimal m_shippingCharge;
		private bool m_saturdayDelivery;
		private bool m_saturdayPickup;
		private UPSPackageData[] m_packages;
		private DateTime m_pickupDate;
		private string m_pickupFloor = String.Empty;
		private string m_pickupRoom = String.Empty;
		private bool m_pickupService;
		private bool m_residentialDelivery;
		private TimeStructData m_readyByTime;
		private TimeStructData m_closeTime;
		private uint m_postOrder;

		/// <summary>
		/// UPSShipmentDHO Constructor
		/// </summary>
		public UPSShipmentDHO()
        {
		}

        /// <summary>
        /// Gets the primary key for the entity.
        /// </summary>
        override public KeyInfoBase Key {
            get {
                // A new key object is built on each call, and reading GUID here assigns one if it
                // is still empty.
                return new KeyInfo<Guid>( GUID );
            }
        }

        /// <summary>
        /// Gets the number of expandable groups in instances of this class.
        /// </summary>
        override public int NumberOfGroups {
            get {
                // Groups are numbered 0 and 1, matching the values GetGroupNumber returns.
                return 2;
            }
        }

        /// <summary>
        /// Gets the property group number for the given property name.
        /// </summary>
        override public int GetGroupNumber( string propertyName ) {
            // Each name here must match a property name exactly; a new property left out of this
            // list returns -1 and its loaded state falls to the base class.
            switch ( propertyName ) {
                case "AmountPerPackage" :
                case "BillToInvoice" :
                case "CashiersCheckOnly" :
                case "CloseTime" :
                case "CODAmount" :
                case "ContactName" :
                case "ContactPhone" :
                case "DeliveryConfirmation" :
                case "EmailOther" :
                case "EmailReceiver" :
                case "EmailShipper" :
                case "GUID" :
                case "HandlingCharge" :
                case "HasAmountPerPackage" :
                case "HasHandlingCharge" :
                case "HasInvoiceLineTotal" :
                case "InvoiceLineTotal" :
                case "InvoiceNumber" :
                case "IsCOD" :
                case "NumberOfEmailAddrs" :
                case "NumberOfPackages" :
                case "OtherEmailAddresses" :
                case "PercentageOfTotal" :
                case "PickupDate" :
                case "PickupFloor" :
                case "PickupRoom" :
                case "PickupService" :
                case "PostOrder" :
                case "ReadyByTime" :
                case "RecordNumber" :
                case "ResidentialDelivery" :
                case "Revision" :
                case "SaturdayDelivery" :
                case "SaturdayPickup" :
                case "ServiceLevel" :
                case "ShipmentDate" :
                case "ShipmentDescription" :
                case "ShipmentIDNum" :
                case "ShipmentNumber" :
                case "ShipperAttnName" :
                case "ShippingCharge" :
                case "ShipToAddress" :
                case "ShipToAttention" :
                case "ShipToEmail" :
                case "ShipToPhoneNumber" :
                case "ShipToRecipientType" :
                case "ShipToRecNum" :
                case "Status" :
                    // Group 0 is loaded with the record itself.
                    return 0;
                case "Packages" :
                    // Packages sit in their own group so the 200-slot array is only built when it
                    // is asked for.
                    return 1;
            }
            // -1 means this class does not group the property.
            return -1;
        }

        /// <summary>
        /// Gets a value indicating whether or not the value of the specified property has been loaded from
        /// the database yet.
        /// </summary>
        override public bool IsPropertyLoaded( string propertyName ) {
            int groupNumber = GetGroupNumber( propertyName );
            // Grouped properties report the load state of their group; any other name is passed to
            // the base class.
            if ( groupNumber >= 0 ) {
                return HasGroupBeenLoaded( groupNumber );
            } else {
                return base.IsPropertyLoaded( propertyName );
            }
        }

        /// <summary>
        /// Lazily instantiates the given group of properties.
        /// </summary>
        override public void InitializeDelayLoadGroup( int groupNumber ) {
            // Only group 1 (Packages) is delay-loaded; group 0 holds every other field and
            // reaching here with it throws.
            switch ( groupNumber ) {
                case 1 :                    
					// Skipping the allocation when the array already exists keeps packages that
					// were set or read before this group was loaded.
					if ( m_packages == null ) {
						// Always 200 slots, each pre-filled, the same as the Packages getter
						// builds; NumberOfPackages, not the array length, tells how many are in
						// use.
						m_packages = new UPSPackageData[ 200 ];
						for ( int i = 0; i < 200; ++i ) {
							m_packages[ i ] = new UPSPackageData();
						}
					}
                    break;
                default :
                    throw new ApplicationException( String.Format( "Group {0} is not supported by {1}.", 
                        groupNumber.ToString(), GetType().Name ) );
            }
            // Runs only after the array exists, so the base marks the group as ready with real
            // package slots behind it.
            base.InitializeDelayLoadGroup( groupNumber );
        }

        /// <summary>
		/// Returns a cloned copy of this object.
		/// </summary>
		override public object Clone() {
			// The base copy shares reference fields with the source, so each reference field below
			// is replaced with its own copy to keep edits on the clone off the original.
			UPSShipmentDHO dho = (UPSShipmentDHO)base.Clone();
			// Null fields stay null in the clone, so their getters still create fresh defaults
			// later rather than sharing one.
			if ( this.m_closeTime != null ) {
				dho.m_closeTime = (TimeStructData)this.m_closeTime.Clone();
			}
			if ( this.m_otherEmailAddresses != null ) {
				// A string array Clone copies only the slots; since strings cannot change, that is
				// enough.
				dho.m_otherEmailAddresses = (string[])this.m_otherEmailAddresses.Clone();
			}
			if ( this.m_packages != null ) {
				// The package array gets its elements copied as well, so each package in the clone
				// is a separate object.
				dho.m_packages = Helpers.DeepCopyArrayUsingClone( this.m_packages );
			}
			if ( this.m_readyByTime != null ) {
				dho.m_readyByTime = (TimeStructData)this.m_readyByTime.Clone();
			}
			if ( this.m_shipToAddress != null ) {
				dho.m_shipToAddress = (NameAndAddressData)this.m_shipToAddress.Clone();
			}
			return dho;
		}

		#region Public Properties

        /// <summary>
        /// Gets or sets the amount to charge (payable by the Receiver) for each package shipped to the Receiver at each
        /// delivery address.
        /// </summary>
		public decimal? AmountPerPackage {
			// Nullable, so no value is different from zero; HasAmountPerPackage is kept as a
			// separate flag.
			get { return m_amountPerPackage; }
			set { m_amountPerPackage = value; }
		}

        /// <summary>
        /// Gets or sets whether to add the shipment cost to the invoice as a discounted line item, (TRUE), or
        /// a negative non-discountable line item, (FALSE).
        /// </summary>
        public bool BillToInvoice {
            get { return m_billToInvoice; }
            set { m_billToInvoice = value; }
        }

        /// <summary>
        /// Gets or sets whether only a cashier's check is accepted for the COD amount.
        /// </summary>
		public bool CashiersCheckOnly {
			get { return m_cashiersCheckOnly; }
			set { m_cashiersCheckOnly = value; }
		}

		/// <summary>
        /// Gets or sets the amount to charge the Receiver when the order is delivered.
        /// </summary>
        public decimal CODAmount {
			get { return m_CODAmount; }
			set { m_CODAmount = value; }
		}

        /// <summary>
        /// Gets or sets the name of the contact person who will accept the package for pickup.
        /// </summary>
        public string ContactName {
            get { return m_contactName; }
            set { m_contactName = value; }
        }

        /// <summary>
        /// Gets or sets the phone number of the contact person who will accept the package for pickup.
        /// </summary>
        public string ContactPhone {
            get { return m_contactPhone; }
            set { m_contactPhone = value; }
        }

        /// <summary>
        /// Gets or sets the DeliveryConfirmationType associated with this UPS shipment. 
        /// </summary>
        public DeliveryConfirmationType DeliveryConfirmation {
            get { return m_deliveryConfirmation; }
            set { m_deliveryConfirmation = value; }
        }

		/// <summary>
		/// Gets or sets whether all other email addresses (s), should also receive a copy of the UPS shipping notification email.
		/// </summary>
		public bool EmailOther {
			get { return m_emailOther; }
			set { m_emailOther = value; }
		}

		/// <summary>
		/// Gets or sets whether the Receiver of the shipment should recieve the UPS 
		/// shipping notification email.
		/// </summary>
		public bool EmailReceiver {
			get { return m_emailReceiver; }
			set { m_emailReceiver = value; }
		}

		/// <summary>
		/// Gets or sets whether the shipping department contact should receive email notification that this package has been shipped.
		/// </summary>
		public bool EmailShipper {
			get { return m_emailShipper; }
			set { m_emailShipper = value; }
		}

        /// <summary>
        /// Gets or sets a unique identifier for instances of this class.
        /// </summary>
		public Guid GUID {
			get { 
                // The first read of an empty key makes a new one and keeps it, so the same object
                // returns the same GUID after that; setting Guid.Empty has the next read replace
                // it.
                if ( m_GUID == Guid.Empty ) {
                    m_GUID = Guid.NewGuid();
                }
                return m_GUID; 
            }
			set { m_GUID = value; }
		}

		/// <summary>
        /// Gets or sets a value for shipping handling charges.
		/// </summary>
		public decimal HandlingCharge {
			get { return m_handlingCharge; }
			set { m_handlingCharge = value; }
		}

		/// <summary>
        /// Gets or sets whether the optional shipment cost per package is used.
		/// </summary>
		public bool HasAmountPerPackage {
			get { return m_hasAmountPerPackage; }
			set { m_hasAmountPerPackage = value; }
		}

		/// <summary>
        /// Gets or sets whether this shipment, through UPS, has a handling charge.
		/// </summary>
		public bool HasHandlingCharge {
			get { return m_hasHandlingCharge; }
			set { m_hasHandlingCharge = value; }
		}

    	/// <summary>
       /// Gets or sets whether an optional invoice discount line item amount should be applied to the invoice.
       /// </summary>
		public bool HasInvoiceLineTotal {
			get { return m_hasInvoiceLineTotal; }
			set { m_hasInvoiceLineTotal = value; }
		}

		/// <summary>
        /// Gets or sets the total for all invoice discount line items.
		/// </summary>
        public decimal? InvoiceLineTotal {
			// Nullable in the same way as AmountPerPackage, with HasInvoiceLineTotal as its own
			// flag.
			get { return m_invoiceLineTotal; }
			set { m_invoiceLineTotal = value; }
		}

        /// <summary>
        /// Gets or sets the number of the invoice the shipping item goes with.
        /// </summary>
		public string InvoiceNumber {
			get { return m_invoiceNumber; }
			set { m_invoiceNumber = value; }
		}

        /// <summary>
        /// Gets or sets whether the shipment is paid by the receiver on delivery.
        /// </summary>
		public bool IsCOD {
			get { return m_isCOD; }
			set { m_isCOD = value; }
		}

        /// <summary>
        /// Gets or sets the number E-mail addresses to use.
        /// </summary>
		public uint NumberOfEmailAddrs {
			// Kept as a separate number; nothing here ties it to the length of
			// OtherEmailAddresses.
			get { return m_numberOfEmailAddrs; }
			set { m_numberOfEmailAddrs = value; }
		}

		/// <summary>
        /// Gets or sets the number of package items for the shipment.
		/// </summary>
		public uint NumberOfPackages {
			// The count of packages in use; the Packages array stays at 200 slots whatever this
			// is.
			get { return m_numberOfPackages; }
			set { m_numberOfPackages = value; }
		}

        /// <summary>
        /// Gets or sets the email addresses to use for sending the shipper notification message.
        /// </summary>
		public string[] OtherEmailAddresses {
			get {
				// A first read with no array builds five empty strings, so callers can index 0 to
				// 4 without checking for null; an array that was set is returned as given,
				// whatever its length.
				if ( m_otherEmailAddresses == null ) {
					// Array indices are 0 based.
					m_otherEmailAddresses = new string[ 5 ];
					for ( int i = 0; i < 5; ++i ) {
						m_otherEmailAddresses[ i ] = String.Empty;
					}
				}
				return m_otherEmailAddresses;
			}
			// Setting null puts it back to lazy, so the next read builds a new five-slot array.
			set { m_otherEmailAddresses = value; }
		}

		/// <summary>
		/// Gets or sets the pickup percentage value for shipping charges.
		/// </summary>
        public decimal? PercentageOfTotal {
			get { return m_percentageOfTotal; }
			set { m_percentageOfTotal = value; }
		}

        /// <summary>
        /// Gets or sets the date the shipment should be picked up at the receiving dock for shipment.
        /// </summary>
        public DateTime PickupDate {
			get { return m_pickupDate; }
			set { m_pickupDate = value; }
		}

		/// <summary>
        /// Gets or sets the floor name or number the carrier needs to look into to find the shipment packages ready for pickup.
		/// </summary>
		public string PickupFloor {
			get { return m_pickupFloor; }
			set { m_pickupFloor = value; }
        }

        /// <summary>
        /// Gets or sets the room the carrier needs to look into to find the shipment packages ready for pickup.
        /// </summary>
        public string PickupRoom {
            get { return m_pickupRoom; }
            set { m_pickupRoom = value; }
        }

        /// <summary>
        /// Gets or sets whether this is a schedule pickup service.
        /// </summary>
		public bool PickupService {
			get { return m_pickupService; }
			set { m_pickupService = value; }
		}

        /// <summary>
        /// Gets or sets the order of the field in an emailed picklist.
        /// </summary>
		public uint PostOrder {
			get { return m_postOrder; }
			set { m_postOrder = value; }
		}

        /// <summary>
        /// Gets or sets the unique record number for instances of this class.
        /// </summary>
		public int RecordNumber {
			get { return m_recordNumber; }
			set { m_recordNumber = value; }
        }

        /// <summary>
        /// Gets or sets wheter this is a residential delivery.
        /// </summary>
		public bool ResidentialDelivery {
			get { return m_residentialDelivery; }
			set { m_residentialDelivery = value; }
		}

		/// <summary>
        /// Gets or sets whether to deliver the shipment on Saturday (TRUE), or another day.
		/// </summary>
		public bool SaturdayDelivery {
			get { return m_saturdayDelivery; }
			set { m_saturdayDelivery = value; }
		}

        /// <summary>
        /// Gets or sets whether to process the order on the next Saturday (TRUE), or another day.
        /// </summary>
        public bool SaturdayPickup {
            get { return m_saturdayPickup; }
            set { m_saturdayPickup = value; }
        }

		/// <summary>
        /// Gets or sets the requested shipping method.
		/// </summary>
		public ServiceLevelType ServiceLevel {
			get { return m_serviceLevel; }
			set { m_serviceLevel = value; }
		}

		/// <summary>
        /// Gets or sets the date the UPS notification was created.
		/// </summary>
		public DateTime ShipmentDate {
			get { return m_shipmentDate; }
			set { m_shipmentDate = value; }
		}
		
        /// <summary>
        /// Gets or sets a description of the shipment - what is being shipped.
        /// </summary>
		public string ShipmentDescription {
			get { return m_shipmentDescription; }
			set { m_shipmentDescription = value; }
		}

        /// <summary>
        /// Gets or sets the unique shipment ID.
        /// </summary>
		public string ShipmentIDNum {
			get { return m_shipmentIDNum; }
			set { m_shipmentIDNum = value; }
		}

        /// <summary>
        /// Gets or sets the number of the shipment based on the Pro Forma number applied to an invoice.
        /// </summary>
		public string ShipmentNumber {
			get { return m_shipmentNumber; }
			set { m_shipmentNumber = value; }
		}

        /// <summary>
        /// Gets or sets the name of the company contact requesting the notification message.
        /// </summary>
		public string ShipperAttnName {
			get { return m_shipperAttnName; }
			set { m_shipperAttnName = value; }
		}

		/// <summary>
        /// Gets or sets the shipping cost.
		/// </summary>
		public decimal ShippingCharge {
			get { return m_shippingCharge; }
			set { m_shippingCharge = value; }
		}

    	/// <summary>
        /// Gets or sets the name of the contact person receiving this shipment.
		/// </summary>
		public string ShipToAttention {
			get { return m_shipToAttention; }
			set { m_shipToAttention = value; }
		}

        /// <summary>
        /// Gets or sets the e-mail address of the contact person receiving this shipment.
        /// </summary>
		public string ShipToEmail {
			get { return m_shipToEmail; }
            set { m_shipToEmail = value; }
		}

		/// <summary>
        /// Gets or sets the phone number of the contact person receiving this shipment.
		/// </summary>
		public string ShipToPhoneNumber {
			get { return m_shipToPhoneNumber; }
			set { m_shipToPhoneNumber = value; }
		}

        /// <summary>
        /// Gets or sets the shipment company, or person, to send the shipment to.
        /// </summary>
		public RecipientType ShipToRecipientType {
			get { return m_shipToRecipientType; }
			set { m_shipToRecipientType = value; }
		}

		/// <summary>
        /// Gets or sets the record number for the ship to the recipient.
		/// </summary>
		public int ShipToRecNum {
			get { return m_shipToRecNum; }
			set { m_shipToRecNum = value; }
		}

		/// <summary>
		/// Gets or sets the shipment status
		/// </summary>
		public ShipmentStatusType Status {
			get { return m_status; }
			set { m_status = value; }
        }

        /// <summary>
        /// Gets or sets the time the package is Closed for packing and the UPS pickup truck arrives.
        /// </summary>
        public TimeStructData CloseTime {
            get {
                // Built only on first read, so a null value from a set or from a copy is never
                // seen by callers.
                if ( m_closeTime == null ) {
                    m_closeTime = new TimeStructData();
                }
                return m_closeTime;
            }
			set { m_closeTime = value; }
		}

        /// <summary>
        /// Gets or sets information about each shipment item.
        /// </summary>
        public UPSPackageData[] Packages {
            get {
                // Builds the same 200-slot pre-filled array as delay-load group 1, so a read
                // before or after that group is loaded sees the same shape.
                if ( m_packages == null ) {
                    // Array indices are 0 based.
                    m_packages = new UPSPackageData[ 200 ];
                    for ( int i = 0; i < 200; ++i ) {
                        m_packages[ i ] = new UPSPackageData();
                    }
                }
                return m_packages;
            }
			// The setter takes any array, or null, as given; null goes back to lazy building on
			// the next read.
			set { m_packages = value; }
		}

		/// <summary>
        /// Gets or sets the time the packages are ready for pickup.
		/// </summary>
		public TimeStructData ReadyByTime {
            get {
                // Lazily created like CloseTime; setting null is followed by a new default on the
                // next read.
                if ( m_readyByTime == null ) {
                    m_readyByTime = new TimeStructData();
                }
                return m_readyByTime;
            }
			set { m_readyByTime = value; }
		}

		/// <summary>
        /// Gets or sets the name and address of the shipment receiver.
		/// </summary>
		public NameAndAddressData ShipToAddress {
			get {
				// An empty name and address stands in until one is set, so callers can read its
				// fields without checking for null.
				if ( m_shipToAddress == null ) {
					m_shipToAddress = new NameAndAddressData();
				}
				return m_shipToAddress;
			}
			set {
				m_shipToAddress = value;
			}
		}
    #endregion
        #endregion
    }
}
