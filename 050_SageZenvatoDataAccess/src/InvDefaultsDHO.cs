/*
 * Holds one set of inventory defaults as a data-holder object: flags, numeric settings, and arrays
 * of custom fields, item class defaults, price levels and ship-via descriptions. The object's key
 * is built from a Guid that is generated and stored on first read if none was set. The array
 * properties are allocated on first read at fixed sizes, so callers can index them without a null
 * check. GetGroupNumber puts every listed property in group 0, and IsPropertyLoaded uses that to
 * ask whether that single group has been loaded. Clone gives the copy its own arrays in place of
 * those on the base clone.
 */
namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using Sage.Collaboration.Common;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Microsoft.VisualBasic;
    [Serializable]
    public class InvDefaultsDHO : ZenvatoDHO
    {
        //--------------------------------------------------------------
        // Private variables
        //--------------------------------------------------------------
        private ushort m_accountingModule;
        private bool m_allowDuplicatePartNumber;
        private bool m_allowDuplicateUpcSku;
        private bool m_autoCreatePOForDropShip;
        private bool m_autoCreatePOForNonDropShip;
        private bool m_autoCreatePOForWorkTickets;
        /// <summary>
        /// Null until CustomFields is first read or assigned; Clone reads this and the other array
        /// fields directly, so cloning never triggers the lazy allocation.
        /// </summary>
        private CustomFieldData[] m_customFields;
        private int m_defaultFreightAcctRecNumber;
        private ItemClassDefaultData[] m_defaultItem;
        private Guid m_guid;
        private ushort m_includePOWhenCalcQuantityAvail;
        private ushort m_includeWorkTicketWhenCalcQuantityAvail;
        private PriceLevelData[] m_priceLevel;
        private OutOfStockWarning m_salesInvoiceOutOfStockWarning;
        private OutOfStockWarning m_salesOrderOutOfStockWarning;
        /// <summary>
        /// Backing store for ShipViaDescription; stays null until the getter or setter fills it.
        /// </summary>
        private string[] m_shipViaDescription;
        private bool m_userDoesNotWantUnitOfMeasure;
        private int m_defaultItemClass;
        //--------------------------------------------------------------
        // Public properties
        //--------------------------------------------------------------
        public InvDefaultsDHO() : base()
        {
        }

        /// <summary>
        /// A new key object is built on every read, but it wraps the stored Guid, so repeated reads
        /// on one instance carry the same value even when the Guid was generated lazily by that
        /// first read.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(this.Guid);
            }
        }

        public ushort AccountingModule
        {
            [DebuggerStepThrough()]
            get
            {
                return m_accountingModule;
            }
            [DebuggerStepThrough()]
            set
            {
                m_accountingModule = value;
            }
        }

        public bool AllowDuplicatePartNumber
        {
            [DebuggerStepThrough()]
            get
            {
                return m_allowDuplicatePartNumber;
            }
            [DebuggerStepThrough()]
            set
            {
                m_allowDuplicatePartNumber = value;
            }
        }

        public bool AllowDuplicateUpcSku
        {
            [DebuggerStepThrough()]
            get
            {
                return m_allowDuplicateUpcSku;
            }
            [DebuggerStepThrough()]
            set
            {
                m_allowDuplicateUpcSku = value;
            }
        }

        public bool AutoCreatePOForDropShip
        {
            [DebuggerStepThrough()]
            get
            {
                return m_autoCreatePOForDropShip;
            }
            [DebuggerStepThrough()]
            set
            {
                m_autoCreatePOForDropShip = value;
            }
        }

        public bool AutoCreatePOForNonDropShip
        {
            [DebuggerStepThrough()]
            get
            {
                return m_autoCreatePOForNonDropShip;
            }
            [DebuggerStepThrough()]
            set
            {
                m_autoCreatePOForNonDropShip = value;
            }
        }

        public bool AutoCreatePOForWorkTickets
        {
            [DebuggerStepThrough()]
            get
            {
                return m_autoCreatePOForWorkTickets;
            }
            [DebuggerStepThrough()]
            set
            {
                m_autoCreatePOForWorkTickets = value;
            }
        }

        /// <summary>
        /// The default freight GL account.
        /// </summary>
        public int DefaultFreightAcctRecNumber
        {
            [DebuggerStepThrough()]
            get
            {
                return m_defaultFreightAcctRecNumber;
            }
            [DebuggerStepThrough()]
            set
            {
                m_defaultFreightAcctRecNumber = value;
            }
        }
        public Guid Guid
        {
            get
            {
                // An empty Guid counts as unset, so reading Guid or Key on a new object assigns a
                // value. Setting Guid.Empty makes the next read generate a different Guid.
                if (m_guid == Guid.Empty) m_guid = Guid.NewGuid();
                return m_guid;
            }
            [DebuggerStepThrough()]
            set
            {
                m_guid = value;
            }
        }

        public ushort IncludePOWhenCalcQuantityAvail
        {
            [DebuggerStepThrough()]
            get
            {
                return m_includePOWhenCalcQuantityAvail;
            }
            [DebuggerStepThrough()]
            set
            {
                m_includePOWhenCalcQuantityAvail = value;
            }
        }

        public ushort IncludeWorkTicketWhenCalcQuantityAvail
        {
            [DebuggerStepThrough()]
            get
            {
                return m_includeWorkTicketWhenCalcQuantityAvail;
            }
            [DebuggerStepThrough()]
            set
            {
                m_includeWorkTicketWhenCalcQuantityAvail = value;
            }
        }

        public OutOfStockWarning SalesInvoiceOutOfStockWarning
        {
            [DebuggerStepThrough()]
            get
            {
                return m_salesInvoiceOutOfStockWarning;
            }
            [DebuggerStepThrough()]
            set
            {
                m_salesInvoiceOutOfStockWarning = value;
            }
        }

        public OutOfStockWarning SalesOrderOutOfStockWarning
        {
            [DebuggerStepThrough()]
            get
            {
                return m_salesOrderOutOfStockWarning;
            }
            [DebuggerStepThrough()]
            set
            {
                m_salesOrderOutOfStockWarning = value;
            }
        }

        /// <summary>
        /// The ten different ship via descriptions.
        /// </summary>
        public string[] ShipViaDescription
        {
            get
            {
                // A null array, whether never set or set to null, is replaced by a fresh one on
                // the next read.
                if (m_shipViaDescription == null)
                {
                    // Unlike the other arrays, the ten slots are left as null strings, so readers
                    // must allow for null descriptions.
                    this.m_shipViaDescription = new string[10];
                }
                return m_shipViaDescription;
            }
            [DebuggerStepThrough()]
            set
            {
                m_shipViaDescription = value;
            }
        }

        public bool UserDoesNotWantUnitOfMeasure
        {
            [DebuggerStepThrough()]
            get
            {
                return m_userDoesNotWantUnitOfMeasure;
            }
            [DebuggerStepThrough()]
            set
            {
                m_userDoesNotWantUnitOfMeasure = value;
            }
        }

        public int DefaultItemClass
        {
            [DebuggerStepThrough()]
            get
            {
                return m_defaultItemClass;
            }
            [DebuggerStepThrough()]
            set
            {
                m_defaultItemClass = value;
            }
        }
        public CustomFieldData[] CustomFields
        {
            get
            {
                // Five default elements are built, each constructed so that callers can set
                // members on them at once; an array assigned through the setter keeps whatever
                // length it had.
                if (m_customFields == null)
                {
                    this.m_customFields = new CustomFieldData[5];
                    for (int i = 0; i < 5; i++)
                    {
                        this.m_customFields[i] = new CustomFieldData();
                    }
                }
                return m_customFields;
            }
            [DebuggerStepThrough()]
            set
            {
                m_customFields = value;
            }
        }
        public ItemClassDefaultData[] DefaultItem
        {
            get
            {
                if (m_defaultItem == null)
                {
                    // Twelve elements are created and each one constructed, so DefaultItem[11] is
                    // the last valid index on a lazily built array.
                    this.m_defaultItem = new ItemClassDefaultData[12];
                    for (int i = 0; i < 12; i++)
                    {
                        this.m_defaultItem[i] = new ItemClassDefaultData();
                    }
                }
                return m_defaultItem;
            }
            [DebuggerStepThrough()]
            set
            {
                m_defaultItem = value;
            }
        }
        public PriceLevelData[] PriceLevel
        {
            get
            {
                if (m_priceLevel == null)
                {
                    // Ten price levels are created, each constructed, matching the ten ship-via
                    // slots in size.
                    this.m_priceLevel = new PriceLevelData[10];
                    for (int i = 0; i < 10; i++)
                    {
                        this.m_priceLevel[i] = new PriceLevelData();
                    }
                }
                return m_priceLevel;
            }
            [DebuggerStepThrough()]
            set
            {
                m_priceLevel = value;
            }
        }
        /// <summary>
        /// All properties that belong to this settings set map to group 0, so they are loaded
        /// together. Any other name, for example "Foo", gets -1. A property added to this class
        /// must also be listed here, or IsPropertyLoaded will send it to the base check instead of
        /// the group check.
        /// </summary>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "AccountingModule":
                case "AllowDuplicatePartNumber":
                case "AllowDuplicateUpcSku":
                case "AutoCreatePOForDropShip":
                case "AutoCreatePOForNonDropShip":
                case "AutoCreatePOForWorkTickets":
                case "CustomFields":
                case "DefaultFreightAcctRecNumber":
                case "DefaultItem":
                case "Guid":
                case "IncludePOWhenCalcQuantityAvail":
                case "IncludeWorkTicketWhenCalcQuantityAvail":
                case "PriceLevel":
                // Revision is listed as well, so it is reported as loaded together with the rest
                // of group 0.
                case "Revision":
                case "SalesInvoiceOutOfStockWarning":
                case "SalesOrderOutOfStockWarning":
                case "ShipViaDescription":
                case "UserDoesNotWantUnitOfMeasure":
                case "DefaultItemClass":
                    return 0;
                default:
                    return -1;
            }
        }

        public override bool IsPropertyLoaded(string propertyName)
        {
            // For example, "PriceLevel" yields 0, so the answer is whether group 0 was loaded; an
            // unlisted name yields -1 and the base decides.
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            else
            {
                return base.IsPropertyLoaded(propertyName);
            }
        }

        public override object Clone()
        {
            // The base clone supplies the copy; the steps below give the copy its own array
            // instances, so changes to slots in one object's arrays do not show up in the other's.
            InvDefaultsDHO copy = (InvDefaultsDHO)base.Clone();
            // Null arrays are skipped, so the copy keeps whatever the base clone gave it for these
            // fields.
            if (m_customFields != null)
            {
                copy.m_customFields = Helpers.DeepCopyArrayUsingClone(m_customFields);
            }
            if (m_defaultItem != null)
            {
                copy.m_defaultItem = Helpers.DeepCopyArrayUsingClone(m_defaultItem);
            }
            if (m_priceLevel != null)
            {
                copy.m_priceLevel = Helpers.DeepCopyArrayUsingClone(m_priceLevel);
            }
            if (m_shipViaDescription != null)
            {
                // The new array always has ten slots, the same size the getter uses. It is filled
                // by index from the source, so any slot past the source length stays null.
                copy.m_shipViaDescription = new string[10];
                for (int i = 0; i < m_shipViaDescription.Length; i++)
                {
                    object element = m_shipViaDescription[i];
                    // String implements ICloneable, and its Clone returns the same instance.
                    // Non-null entries therefore share their string with the original, which is
                    // harmless because strings are immutable. Null entries fall through to the
                    // else branch and stay null.
                    ICloneable icl = element as ICloneable;
                    if (icl != null)
                    {
                        copy.m_shipViaDescription[i] = (string)icl.Clone();
                    }
                    else
                    {
                        copy.m_shipViaDescription[i] = this.m_shipViaDescription[i];
                    }
                }
            }
            return copy;
        }
    }
}
