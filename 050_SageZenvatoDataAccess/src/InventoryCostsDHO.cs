using System;

using Sage.Zenvato.DataTypes;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Data Handling Object for <see cref="InventoryCostsDLO"/>.
    /// </summary>
    /// <seealso cref="Sage.Zenvato.DataAccess.InventoryCostsDLO"/>
    [Serializable]
    public class InventoryCostsDHO
        : ZenvatoDHO
    {
        /// <summary>
        /// Default constructor keeps everything null zero'ed out.
        /// </summary>
        public InventoryCostsDHO()
        {
        }

        #region Properties

        /// <summary>
        /// The <see cref="KeyInfoBase">key</see> for this DHO that uniquely
        /// represent it in the database.
        /// 
        /// This key is used to coordinate all persistence operations within
        /// the data tier.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // A new key object is built on every read, but from the Guid property. Reading Key
                // therefore assigns a Guid first if none has been set, and after that it stays
                // stable.
                KeyInfoBase key = new KeyInfo<Guid>(this.Guid);
                return key;
            }
        }

        /// <summary>
        /// CostAcctRecNumber
        /// </summary>
        public Int32 CostAcctRecNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_costAcctRecNumber; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_costAcctRecNumber = value; }
        }

        /// <summary>
        /// Guid
        /// </summary>
        public Guid Guid
        {
            get
            {

                // An unset field is replaced with a new random Guid on first read, so a record
                // always has an identifier before it is keyed or persisted.
                if (m_Guid == Guid.Empty)
                {
                    // The getter mutates state. Two copies that were never given a Guid will each
                    // receive a different one, and assigning Guid.Empty causes a new value to be
                    // generated on the next read.
                    m_Guid = Guid.NewGuid();
                }

                return m_Guid;
            }
            // The setter stores whatever is given, so a Guid read from the database is kept and
            // not regenerated.
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_Guid = value; }
        }

        /// <summary>
        /// HasAvailableItem
        /// </summary>
        public Boolean HasAvailableItem
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_hasAvailableItem; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_hasAvailableItem = value; }
        }

        /// <summary>
        /// InvAcctRecNumber
        /// </summary>
        public Int32 InvAcctRecNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_invAcctRecNumber; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_invAcctRecNumber = value; }
        }

        /// <summary>
        /// IsBegBal
        /// </summary>
        public Boolean IsBegBal
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_isBegBal; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_isBegBal = value; }
        }

        /// <summary>
        /// ItemRecNumber
        /// </summary>
        public Int32 ItemRecNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_itemRecNumber; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_itemRecNumber = value; }
        }

        /// <summary>
        /// JournalType
        /// </summary>
        public UInt32 JournalType
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_journalType; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_journalType = value; }
        }

        /// <summary>
        /// MajorType
        /// </summary>
        public UInt32 MajorType
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_majorType; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_majorType = value; }
        }

        /// <summary>
        /// OptAmount
        /// </summary>
        public Decimal OptAmount
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_optAmount; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_optAmount = value; }
        }

        /// <summary>
        /// OptQty
        /// </summary>
        public Decimal OptQty
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_optQty; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_optQty = value; }
        }

        /// <summary>
        /// PostedFromHere
        /// </summary>
        public Boolean PostedFromHere
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_postedFromHere; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_postedFromHere = value; }
        }

        /// <summary>
        /// PostOrderNumber
        /// </summary>
        public Int32 PostOrderNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_postOrderNumber; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_postOrderNumber = value; }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        public Decimal Quantity
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_quantity; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_quantity = value; }
        }

        /// <summary>
        /// RecordType
        /// </summary>
        public UInt16 RecordType
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_recordType; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_recordType = value; }
        }

        /// <summary>
        /// RefQuantity
        /// </summary>
        public Decimal RefQuantity
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_refQuantity; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_refQuantity = value; }
        }

        /// <summary>
        /// RowNumber
        /// </summary>
        public UInt16 RowNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_rowNumber; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_rowNumber = value; }
        }

        /// <summary>
        /// TransAmount
        /// </summary>
        public Decimal TransAmount
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_transAmount; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_transAmount = value; }
        }

        /// <summary>
        /// TransDate
        /// </summary>
        public DateTime TransDate
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return m_transDate; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_transDate = value; }
        }
        #endregion

        #region Group Property Methods

        /// <summary>
        /// Specify the corresponding group number for this property given.
        /// All of the group numbers (going from the base class DHO to derived),
        /// all should consist of a logically organized set of numbers.
        /// </summary>
        /// <param name="propertyName">
        ///     Specify the group number for this property.
        /// </param>
        /// <returns>
        ///     Returns the zero based index for this property.  Zero always
        ///     represents the "base" group number and greater numbers indicate
        ///     those of "child" members (optional).  -1 means that the
        ///     property is not currently a part of the group number system.
        /// </returns>
        public override int GetGroupNumber(String propertyName)
        {
            // Every persisted property belongs to group 0. Adding a property to this class without
            // listing it here leaves it at -1, outside the group loading system.
            switch (propertyName)
            {
                case "CostAcctRecNumber":
                case "Guid":
                case "HasAvailableItem":
                case "InvAcctRecNumber":
                case "IsBegBal":
                case "ItemRecNumber":
                case "JournalType":
                case "MajorType":
                case "OptAmount":
                case "OptQty":
                case "PostedFromHere":
                case "PostOrderNumber":
                case "Quantity":
                case "RecordType":
                case "RefQuantity":
                // Revision is not declared in this class, but it is still placed in group 0 so it
                // loads together with the other fields.
                case "Revision":
                case "RowNumber":
                case "TransAmount":
                case "TransDate":
                    return 0;
            }
            return -1;
        }

        /// <summary>
        /// Verify whether the property has been loaded yet or not.
        /// This is used for derived DHO's that need to have special "additional"
        /// lookup procedures when performing a fetch or find operation.
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <returns>
        ///     <c>true</c> indicates it has been loaded, <c>false</c> indicates
        ///     that it has not been loaded.
        /// </returns>
        public override Boolean IsPropertyLoaded(string propertyName)
        {
            // Properties that have a group are answered from that group's load state. Only names
            // returning -1 fall through to the base check.
            Int32 groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return this.HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }
        #endregion

        #region ICloneable Members

        /// <summary>Creates a shallow copy of the current object.</summary>
        /// <returns>A copy of the current object.</returns>
        public override Object Clone()
        {
            // A shallow copy: all fields here are value types, so the clone carries the same Guid
            // and therefore the same Key as the original.
            InventoryCostsDHO newData = (InventoryCostsDHO)base.Clone();
            return newData;
        }

        #endregion

        #region member data

        private Int32 m_costAcctRecNumber;
        /// <summary>
        /// Starts as Guid.Empty and is filled lazily by the Guid getter.
        /// </summary>
        private Guid m_Guid;
        private Boolean m_hasAvailableItem;
        private Int32 m_invAcctRecNumber;
        private Boolean m_isBegBal;
        private Int32 m_itemRecNumber;
        private UInt32 m_journalType;
        private UInt32 m_majorType;
        private Decimal m_optAmount;
        private Decimal m_optQty;
        private Boolean m_postedFromHere;
        private Int32 m_postOrderNumber;
        private Decimal m_quantity;
        private UInt16 m_recordType;
        private Decimal m_refQuantity;
        private UInt16 m_rowNumber;
        private Decimal m_transAmount;
        private DateTime m_transDate;

        #endregion
    }
}
