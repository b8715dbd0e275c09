using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess
{
    /// <summary> The data-holder object serving the PaycheckDetail table. </summary>
    [SerializableAttribute()]
    public class PaycheckDetailDHO : TransactionDetailDHO
    {
        /// <summary>
        /// The constructor initializes base fields to appropriate default values
        /// </summary>
        public PaycheckDetailDHO()
            : base()
        {
            // We know what journal these belong to...
            this.Journal = Sage.Zenvato.DataTypes.JournalType.Payroll;
        }

        #region Methods
        /// <summary>
        /// This is a read-only Key that can be used with DataContext methods that
        /// require a Key parameter.
        /// </summary>
        public override KeyInfoBase Key
        {
            // The key is built from GUID on every call, so it always reflects the current value.
            get { return (new KeyInfo<Guid>(this.GUID)); }
        }
        #endregion

        #region data properties
        /// <summary>
        /// Gets or sets the EmpRecordNumber property
        /// </summary>
        public uint EmpRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (m_empRecordNumber); }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_empRecordNumber = value; }
        }

        /// <summary>
        /// Gets or sets the LaborBurdenPercent property
        /// </summary>
        public decimal LaborBurdenPercent
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (m_laborBurdenPercent); }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_laborBurdenPercent = value; }
        }

        /// <summary>
        /// Gets or sets the PayrollFieldNumber property
        /// </summary>
        public uint PayrollFieldNumber
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (m_payrollFieldNumber); }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_payrollFieldNumber = value; }
        }

        /// <summary>
        /// Gets or sets the Hours property
        /// </summary>
        public decimal Hours
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (m_hours); }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_hours = value; }
        }

        /// <summary>
        /// Gets or sets the UsedForReimbExp property
        /// </summary>
        public bool UsedForReimbExp
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return (m_usedForReimbExp); }
            [System.Diagnostics.DebuggerStepThrough()]
            set { m_usedForReimbExp = value; }
        }

        #endregion

        /// <summary>
        /// Gets the group number for the given property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <returns>The group number of -1 if not found.</returns>
        public override int GetGroupNumber(string propertyName)
        {
            // All properties of this class load together as group 0. Returning -1 hands any other
            // name back to the base.
            switch (propertyName)
            {
                case "EmpRecordNumber":
                case "LaborBurdenPercent":
                case "PayrollFieldNumber":
                case "Hours":
                case "UsedForReimbExp":
                    return (0);
                default:
                    return (-1);
            }
        }

        /// <summary>
        /// Determines if a property is loaded.
        /// </summary>
        /// <param name="propertyName">The name of the property to check.</param>
        /// <returns>TRUE if the property is loaded</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            // A property of this class counts as loaded once its group has been read; other names
            // are decided by the base.
            int groupNumber = this.GetGroupNumber(propertyName);
            if (groupNumber >= 0)
            {
                return (base.HasGroupBeenLoaded(groupNumber));
            }
            return (base.IsPropertyLoaded(propertyName));
        }

        /// <summary>
        /// Overridden to clone the sub-parts.
        /// </summary>
        /// <returns>A copy of this object instance.</returns>
        public override object Clone()
        {
            // No additional work is done beyond the base clone.
            PaycheckDetailDHO dho = (PaycheckDetailDHO)base.Clone();
            return (dho);
        }

        #region Private fields
        private uint m_empRecordNumber;
        private decimal m_laborBurdenPercent;
        private uint m_payrollFieldNumber;
        private decimal m_hours;
        private bool m_usedForReimbExp;
        #endregion
    }
}
