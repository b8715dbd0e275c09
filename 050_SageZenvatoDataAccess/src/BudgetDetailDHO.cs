using System;
using System.Diagnostics;
using System.Xml.Serialization;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// Holds one account's budget amounts within one budget; the pair of Guids is its key and each
    /// of the NumPeriods amounts maps to one Period column.
    /// </summary>
    [Serializable]
    public class BudgetDetailDHO
        : ZenvatoDHO
    {
        #region[ Constants]

        /// <summary>
        /// Must match the Period0..Period55 column lists and the 0..55 loops in BudgetDetailDLO;
        /// changing it alone leaves the SQL and parameters out of step.
        /// </summary>
        public const uint NumPeriods = 56u;

        #endregion

        #region[ Member Variables]

        private Guid m_budgetGuid;
        private Guid m_accountGuid;
        private Currency[] m_amounts;

        #endregion

        #region[ Constructors]

        public BudgetDetailDHO()
        {
        }

        #endregion

        #region[ Public Methods]

        /// <summary>
        /// Returns a new key representing the current instance of this DHO.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                // A new key object is built on each read, so changing either Guid after storing
                // the key elsewhere leaves that stored key stale.
                return new KeyInfo<Guid, Guid>(this.BudgetGuid, this.AccountGuid);
            }
        }

        #endregion

        #region[ Public Properties]

        public Guid BudgetGuid
        {
            [DebuggerStepThrough]
            get { return this.m_budgetGuid; }
            [DebuggerStepThrough]
            set { this.m_budgetGuid = value; }
        }
        public Guid AccountGuid
        {
            [DebuggerStepThrough]
            get { return this.m_accountGuid; }
            [DebuggerStepThrough]
            set { this.m_accountGuid = value; }
        }

        /// <summary>
        /// Array containg 56 Currency.
        /// </summary>
        public Currency[] Amounts
        {
            get
            {
                // Lazily filled with NumPeriods default Currency values, so readers never see
                // null. A setter-assigned array is returned as is, whatever its length.
                if (this.m_amounts == null)
                {
                    this.m_amounts = new Currency[NumPeriods];
                    for (int i = 0; i < NumPeriods; ++i)
                    {
                        this.m_amounts[i] = new Currency();
                    }
                }
                return this.m_amounts;
            }
            [DebuggerStepThrough]
            set
            {
                this.m_amounts = value;
            }
        }

        #endregion

        #region[ Overridden Methods]

        /// <summary>
        /// This method returns the group number for the given propertyName.
        /// </summary>
        /// <param name="propertyName">The name of the given property.</param>
        /// <returns>If the propertyName is found, then the assocaited group number is returned; otherwise -1.</returns>
        public override int GetGroupNumber(string propertyName)
        {
            switch (propertyName)
            {
                case "BudgetGuid":
                case "AccountGuid":
                case "Amounts":
                    // All three properties share group 0, so loading any of them loads them all.
                    return 0;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// This method returns whether a given property has been loaded.  It can be overriden in DHO's
        /// where some settings are loaded by default (i.e. CurrentTime).
        /// </summary>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNo = GetGroupNumber(propertyName);
            // Properties outside group 0 fall back to the base class rule.
            if (groupNo >= 0)
                return this.HasGroupBeenLoaded(groupNo);
            else
                return base.IsPropertyLoaded(propertyName);
        }

        public override object Clone()
        {
            BudgetDetailDHO dho = (BudgetDetailDHO)base.Clone();

            // Note, m_amounts is not cloneable.
            if (this.m_amounts != null)
            {
                // The copy is always NumPeriods long. A longer source array would overrun it in
                // the loop below.
                dho.m_amounts = new Currency[NumPeriods];
                for (int i = 0; i < this.m_amounts.Length; ++i)
                {
                    object periodAmount = this.m_amounts[i];
                    ICloneable cloneable = periodAmount as ICloneable;
                    if (cloneable != null)
                    {
                        dho.m_amounts[i] = (Currency)cloneable.Clone();
                    }
                    else
                    {
                        // Non-cloneable entries are shared with the source rather than copied.
                        dho.m_amounts[i] = this.m_amounts[i];
                    }
                }
            }
            return dho;
        }

        #endregion
    }
}
