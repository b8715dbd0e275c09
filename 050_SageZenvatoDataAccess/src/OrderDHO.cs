/*
 * Holds the data for an order header and maps order detail lines to and from database rows.
 * OrderDHO keeps header values and creates its two address objects on first read. It reports group
 * 0 for each property it declares, so load checks go through HasGroupBeenLoaded, and it copies its
 * addresses when cloned. OrderDetailDLO extends the transaction-detail mapping for group 0:
 * SelectFieldsForGroup appends ten columns, FillDHOFromReader reads them back in the same order
 * through a shared column cursor, and the insert and update methods bind the same ten fields as
 * parameters. Each override calls its base first, so base columns and parameters come before the
 * ones added here.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;


namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Order header holder built on TransactionDHO; its key comes from the journal GUID, and every
    /// property declared here belongs to load group 0.
    /// </summary>
    [Serializable()]
    public abstract class OrderDHO : TransactionDHO
    {
        decimal m_discountAmount;
        DateTime? m_discountdate;
        int m_dropShipRecordNumber;
        ushort m_isDropShip;
        uint m_lastUsedDistNumber;
        /// <summary>
        /// String fields start as string.Empty, so their getters return a non-null value until a
        /// caller assigns null.
        /// </summary>
        string m_purchOrder = string.Empty;
        ushort m_POSOisClosed;
        ushort m_printCommentAtEnd;
        DateTime? m_shipByDate;
        DateTime? m_shipDate;
        string m_shipVia = string.Empty;
        string m_termsDescription = string.Empty;
        /// <summary>
        /// The address fields start null and are created on first read through MainAddress or
        /// ShipTo; Clone tests these fields directly rather than the properties.
        /// </summary>
        NameAndAddressData m_mainAddress;
        NameAndAddressData m_shipTo;

 
        public OrderDHO()
        {            
        }

        /// <summary>
        /// A new key is built on each read from the current JournalGUID, so it follows any later
        /// change to that GUID.
        /// </summary>
        public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
        {
            get { return new KeyInfo<Guid>(this.JournalGUID); }
        }

        public decimal DiscountAmount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_discountAmount; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_discountAmount = value; }

        }

        public DateTime? Discountdate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_discountdate; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_discountdate = value; }

        }

        public int DropShipRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_dropShipRecordNumber; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_dropShipRecordNumber = value; }

        }

        public ushort IsDropShip
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_isDropShip; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_isDropShip = value; }

        }

        public uint LastUsedDistNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_lastUsedDistNumber; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_lastUsedDistNumber = value; }

        }        

        public ushort POSOisClosed
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_POSOisClosed; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_POSOisClosed = value; }

        }

        public ushort PrintCommentAtEnd
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_printCommentAtEnd; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_printCommentAtEnd = value; }

        }

        public string PurchOrder
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_purchOrder; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_purchOrder = value; }

        }

        public DateTime? ShipByDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_shipByDate; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_shipByDate = value; }

        }

        public DateTime? ShipDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_shipDate; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_shipDate = value; }

        }

        public string ShipVia
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_shipVia; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_shipVia = value; }

        }

        public string TermsDescription
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_termsDescription; }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_termsDescription = value; }

        }

        /// <summary>
        /// Never returns null: a null field, including one set to null through the setter, is
        /// replaced by a new empty NameAndAddressData on the next read.
        /// </summary>
        public NameAndAddressData MainAddress
        {
            get
            {
                if (m_mainAddress == null)
                {
                    m_mainAddress = new NameAndAddressData();
                }
                return m_mainAddress;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_mainAddress = value; }
        }

        /// <summary>
        /// Same lazy creation as MainAddress, so reading ShipTo on a fresh object gives an empty
        /// address rather than null.
        /// </summary>
        public NameAndAddressData ShipTo
        {
            get
            {
                if (m_shipTo == null)
                {
                    m_shipTo = new NameAndAddressData();
                }
                return m_shipTo;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set { m_shipTo = value; }
        }

        /// <summary>
        /// Returns the group number for the passed in property name.
        /// </summary>
        /// <param name="propertyName">The property name to check.</param>
        /// <returns>The group number.</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // Each property declared in this class maps to group 0, and any other name returns -1.
            // This override does not consult base.GetGroupNumber, so a new property added here
            // needs its own case, or its load state falls to the base check. Example: "ShipVia"
            // gives 0, but "JournalGUID" is not listed and gives -1.
            switch (propertyName)
            {
                case "DiscountAmount": return 0;
                case "Discountdate": return 0;
                case "DropShipRecordNumber": return 0;
                case "IsDropShip": return 0;
                case "LastUsedDistNumber": return 0;
                case "POSOisClosed": return 0;
                case "PrintCommentAtEnd": return 0;
                case "PurchOrder": return 0;
                case "ShipByDate": return 0;
                case "ShipDate": return 0;
                case "ShipVia": return 0;
                case "TermsDescription": return 0;
                case "MainAddress": return 0;
                case "ShipTo": return 0;
                default: return -1;
            }
        }

        /// <summary>
        /// Is the property loaded? 
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        /// <returns>True if loaded, false if not.</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = this.GetGroupNumber(propertyName);
            // A non-negative group is answered by the group load flag; -1 hands the name to the
            // base class. So "ShipTo" is checked through HasGroupBeenLoaded(0), and an unlisted
            // name goes to base.IsPropertyLoaded.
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
        /// Clone the DHO
        /// </summary>
        /// <returns>A clone of the DHO with copied addresses.</returns>
        public override Object Clone()
        {
            // base.Clone builds the copy; the address objects are then replaced with their own
            // clones so the copy and the original do not share them.
            OrderDHO newObj = (OrderDHO)base.Clone();

            // Testing the field instead of the property keeps Clone from creating an empty address
            // on the original. When the field is null, the copy keeps whatever base.Clone gave it.
            if (m_mainAddress != null)
            {
                newObj.m_mainAddress = (NameAndAddressData)this.MainAddress.Clone();
            }
            if (m_shipTo != null)
            {
                newObj.m_shipTo = (NameAndAddressData)this.ShipTo.Clone();
            }

            return newObj;
        }
    } // class OrderDHO

    /// <summary>
    /// Maps OrderDetailDHO objects to database rows for group 0 only; each method casts the
    /// EntityDHO it receives to OrderDetailDHO, so any other type throws InvalidCastException.
    /// </summary>
    public abstract class OrderDetailDLO : TransactionDetailDLO
    {
        #region Protected Methods

        protected OrderDetailDLO()
        {
        }

        /// <summary>
        /// Fills the specific group from a db record.
        /// </summary>
        /// <param name="groupNumber">The group number to be filled.</param>
        /// <param name="fromRecord">The record we are filling from.</param>
        /// <param name="dhoBase">the data holder object base</param>
        /// <param name="currentColumn">the current column</param>
        protected override void FillDHOFromReader(
            int groupNumber,
            IDataRecord fromRecord,
            EntityDHO dhoBase,
            ref int currentColumn)
        {
            // The base reads its own columns first and advances currentColumn through the ref
            // parameter, so the reads below start right after the base columns.
            base.FillDHOFromReader(
                groupNumber,
                fromRecord,
                dhoBase,
                ref currentColumn);

            OrderDetailDHO dhoFull = ((OrderDetailDHO)(dhoBase));
            switch (groupNumber)
            {
                case 0:
                    {
                        // Reads must follow the order of SelectFieldsForGroup, so reorder both
                        // together. Example: if the base leaves currentColumn at 5, AmountReceived
                        // comes from 5, UMGUID from 14, and currentColumn ends at 15 for any
                        // caller that continues.
                        dhoFull.AmountReceived = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        dhoFull.ItemRecordNumber = EntityDLO.GetInt32(fromRecord, currentColumn++);
                        dhoFull.POCreated = EntityDLO.GetByte(fromRecord, currentColumn++);
                        dhoFull.QtyReceived = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        dhoFull.Quantity = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        dhoFull.StockingQtyReceived = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        dhoFull.StockingQuantity = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        // StockingUnitPrice and UnitPrice are filled from the columns named
                        // StockingUnitCost and UnitCost.
                        dhoFull.StockingUnitPrice = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        dhoFull.UnitPrice = EntityDLO.GetDecimal(fromRecord, currentColumn++);
                        dhoFull.UnitMeasureGuid = EntityDLO.GetGuid(fromRecord, currentColumn++);
                        // Set after all the assignments above, so the values just loaded are
                        // flagged as unchanged.
                        dhoFull.IsUnchanged = true;
                    }
                    break;
                default:
                    {
                        // Any group other than 0 throws, naming the group and the concrete class.
                        // By then the base has already run for that group.
                        throw new ApplicationException(string.Format(@"Group {0} is not supported by {1}.",
                            groupNumber.ToString(),
                            this.GetType().Name));
                    }
            }
        }

        /// <summary>
        /// Select the fields for the specified group.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <returns>A string containing the select fields.</returns>
        protected override string SelectFieldsForGroup(int groupNumber)
        {
            string base_result = base.SelectFieldsForGroup(groupNumber);
            // Adds a separator only when the base returned columns. Example: a base result of
            // "\"A\"" becomes "\"A\", " before this group's list is appended, while a null or
            // empty base gets no leading comma.
            if (base_result != null &&
                base_result.Length != 0)
            {
                base_result += ", ";
            }

            switch (groupNumber)
            {
                case 0:
                    {
                        // The ten names are double-quoted identifiers, in the exact order
                        // FillDHOFromReader reads them. Adding a column means changing this list,
                        // the reads, both parameter methods and the update column list.
                        base_result += String.Format(
                            @"""AmountReceived""" +
                           @", """ + @"ItemRecordNumber""" +
                           @", """ + @"POCreated""" +
                           @", """ + @"QtyReceived""" +
                           @", """ + @"Quantity""" +
                           @", """ + @"StockingQtyReceived""" +
                           @", """ + @"StockingQuantity""" +
                           @", """ + @"StockingUnitCost""" +
                           @", """ + @"UnitCost""" +
                           @", """ + @"UMGUID""",
                           new object[] {
                        "AmountReceived",
                        "ItemRecordNumber",
                        "POCreated",
                        "QtyReceived",
                        "Quantity",
                        "StockingQtyReceived",
                        "StockingQuantity",
                        "StockingUnitCost",
                        "UMGUID",
                        "UnitCost"});
                    }
                    break;
                default:
                    {
                        throw new ApplicationException(string.Format(@"Group {0} is not supported by {1}.",
                            groupNumber.ToString(),
                            this.GetType().Name));
                    }
            }
            // For group 0 this is the base columns followed by the ten detail columns.
            return base_result;
        }

        /// <summary>
        /// Add insert command parameters for the DHO.
        /// </summary>
        /// <param name="baseDHO">The DHO.</param>
        /// <param name="command">The command.</param>
        /// <param name="dbOperation">The database operation.</param>
        /// <param name="isReusingCmd">Is the command being reused?</param>
        protected override void
            AddInsertCommandParametersForDHO(
                EntityDHO baseDHO,
                IDbCommand command,
                DbOperationContext dbOperation,
                bool isReusingCmd)
        {
            // Base parameters are added before the detail parameters.
            base.AddInsertCommandParametersForDHO(
                baseDHO,
                command,
                dbOperation,
                isReusingCmd);

            IDbDataParameter parameter;
            OrderDetailDHO dhoFull = ((OrderDetailDHO)(baseDHO));
            // Insert takes no group number, so all ten detail fields are bound on every insert.
            // Each parameter name carries a ':' prefix.
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":ItemRecordNumber",
                DbType.Int32, dhoFull.ItemRecordNumber);
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":StockingQuantity",
                DbType.Decimal, dhoFull.StockingQuantity);
            // Precision 39 with scale 19 allows 19 digits after the decimal point and 20 before
            // it; every decimal parameter here uses the same pair.
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":StockingUnitCost",
                DbType.Decimal, dhoFull.StockingUnitPrice);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":AmountReceived",
                DbType.Decimal, dhoFull.AmountReceived);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":StockingQtyReceived",
                DbType.Decimal, dhoFull.StockingQtyReceived);
            parameter.Precision = 39;
            parameter.Scale = 19;
            // The GUID goes through AddGuidParameter, which takes no DbType argument, unlike the
            // other parameters.
            parameter = EntityDLO.AddGuidParameter(command, isReusingCmd,
                ":UMGUID",
                dhoFull.UnitMeasureGuid);
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":Quantity",
                DbType.Decimal, dhoFull.Quantity);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":QtyReceived",
                DbType.Decimal, dhoFull.QtyReceived);
            parameter.Precision = 39;
            parameter.Scale = 19;
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":UnitCost",
                DbType.Decimal, dhoFull.UnitPrice);
            parameter.Precision = 39;
            parameter.Scale = 19;
            // POCreated is cast to byte to match DbType.Byte.
            parameter = EntityDLO.AddParameter(command, isReusingCmd,
                ":POCreated",
                DbType.Byte, (byte)dhoFull.POCreated);
        }

        /// <summary>
        /// Add update command parameters for the DHO.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <param name="baseDHO">The DHO.</param>
        /// <param name="command">The command.</param>
        /// <param name="dbOperation">The database operation.</param>
        /// <param name="isReusingCmd">Is the command being reused?</param>
        protected override void AddUpdateCommandParametersForDHO(
            int groupNumber,
            EntityDHO baseDHO,
            IDbCommand command,
            DbOperationContext dbOperation,
            bool isReusingCmd)
        {
            // Base parameters come first, which matches the base columns coming first in
            // GetUpdateColumnsForGroup.
            base.AddUpdateCommandParametersForDHO(
                groupNumber,
                baseDHO,
                command,
                dbOperation,
                isReusingCmd);

            IDbDataParameter parameter;
            OrderDetailDHO dhoFull = ((OrderDetailDHO)(baseDHO));
            switch (groupNumber)
            {
                case 0:
                    {
                        // Parameters are added in the same order as the "= ?" markers in
                        // GetUpdateColumnsForGroup. Keep the two in step, since "?" markers are
                        // matched by position and a mismatch would put values in the wrong
                        // columns.
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":ItemRecordNumber",
                            DbType.Int32, dhoFull.ItemRecordNumber);
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":StockingQuantity",
                            DbType.Decimal, dhoFull.StockingQuantity);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":StockingUnitCost",
                            DbType.Decimal, dhoFull.StockingUnitPrice);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":AmountReceived",
                            DbType.Decimal, dhoFull.AmountReceived);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":StockingQtyReceived",
                            DbType.Decimal, dhoFull.StockingQtyReceived);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddGuidParameter(command, isReusingCmd,
                            ":UMGUID",
                            dhoFull.UnitMeasureGuid);
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":Quantity",
                            DbType.Decimal, dhoFull.Quantity);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":QtyReceived",
                            DbType.Decimal, dhoFull.QtyReceived);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":UnitCost",
                            DbType.Decimal, dhoFull.UnitPrice);
                        parameter.Precision = 39;
                        parameter.Scale = 19;
                        parameter = EntityDLO.AddParameter(command, isReusingCmd,
                            ":POCreated",
                            DbType.Byte, (byte)dhoFull.POCreated);
                    }
                    break;
                default:
                    {
                        // Only group 0 has parameters; any other group throws after the base has
                        // already added its parameters to the command.
                        throw new ApplicationException(string.Format(@"Group {0} is not supported by {1}.",
                            groupNumber.ToString(),
                            this.GetType().Name));
                    }
            }
        }

        /// <summary>
        /// Gets the Update Columns for a specific group.
        /// </summary>
        /// <param name="groupNumber">The group number.</param>
        /// <returns>A string containing the update columns.</returns>
        protected override string GetUpdateColumnsForGroup(int groupNumber)
        {
            String base_result = base.GetUpdateColumnsForGroup(groupNumber);
            // Same separator rule as SelectFieldsForGroup: ", " is added only after a non-empty
            // base result.
            if (base_result != null && base_result.Length > 0)
            {
                base_result = base_result + ", ";
            }

            switch (groupNumber)
            {
                case 0:
                    {
                        // Builds the assignment list of an update statement. Example: a base
                        // result of "\"A\" = ?" becomes "\"A\" = ?, \"ItemRecordNumber\" = ?, …,
                        // \"POCreated\" = ?", with ten markers added here.
                        base_result = base_result +
                           @"""ItemRecordNumber"" = ?" +
                           @", ""StockingQuantity"" = ?" +
                           @", ""StockingUnitCost"" = ?" +
                           @", ""AmountReceived"" = ?" +
                           @", ""StockingQtyReceived"" = ?" +
                           @", ""UMGUID"" = ?" +
                           @", ""Quantity"" = ?" +
                           @", ""QtyReceived"" = ?" +
                           @", ""UnitCost"" = ?" +
                           @", ""POCreated"" = ?";
                    }
                    break;
                default:
                    {
                        // Any other group throws here, as in the other methods.
                        throw new ApplicationException(string.Format(@"Group {0} is not supported by {1}.",
                            groupNumber.ToString(),
                            this.GetType().Name));
                    }
            }
            // For group 0 this is the base assignments followed by the ten detail assignments.
            return base_result;
        }
        #endregion
    } // class OrderDetailDLO
}
