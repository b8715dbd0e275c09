using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A paycheck: a payroll journal entry (050's PaycheckDHO/PaycheckDLO) with its payroll detail lines.
    /// </summary>
    public class Paycheck : Transaction, IKeyedData<KeyInfo<Guid>>
    {
        public Paycheck()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Paycheck(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Paycheck(ITracksChanges parent, string parentPropertyName, PaycheckDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new PaycheckDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as PaycheckDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return PaycheckDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new PaycheckDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Paycheck(DHO.Key);
        }

        public bool ManualCheck
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ManualCheck; }
        }

        public bool DirectDepositCheck
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DirectDepositCheck; }
        }

        /// <summary>
        /// The paycheck's revision: the save counter its row keeps (LastUpdateCounter).
        /// </summary>
        public new IntRevision Revision
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.MyRevision; }
        }

        private PaycheckDetailList m_payrollDetails;
        public PaycheckDetailList PayrollDetails
        {
            get
            {
                if (m_payrollDetails == null)
                {
                    m_payrollDetails = new PaycheckDetailList(MyDHO.PayrollDetails);
                    m_payrollDetails.SetParentInfo(this, "PayrollDetails");
                    if (!IsAdded && !MyDHO.PayrollDetails.HasAnyDataBeenLoaded)
                        m_payrollDetails.LoadAll();
                    PropertyInitialized("PayrollDetails");
                }
                return m_payrollDetails;
            }
        }

        /// <summary>
        /// The detail lines of the transaction.
        /// </summary>
        public override ZenvatoEntityList TransactionDetails
        {
            get { return PayrollDetails; }
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            m_payrollDetails = null;
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            m_payrollDetails = null;
            base.DetachFromDataSource();
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Int32>(PostOrder));
            retVal.Add(new KeyInfo<Guid>(JournalGUID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        /// <summary>
        /// The property enum of a paycheck property, by name (the names of PaycheckProperty).
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            PropertyEnums.PaycheckProperty property;
            if (!Enum.TryParse(propertyName, out property))
                throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            return property;
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        /// <summary>
        /// Translates a key of a Paycheck to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new Paycheck(fromKey).GetKeys())
            {
                if (key is T)
                    return (T)key;
            }
            return null;
        }
    }
}
