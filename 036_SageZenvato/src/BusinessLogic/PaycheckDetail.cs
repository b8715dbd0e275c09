using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A line of a paycheck (050's PaycheckDetailDHO/PaycheckDetailDLO): a pay field's amount on the payroll journal.
    /// </summary>
    public class PaycheckDetail : TransactionDetail, IKeyedData<KeyInfo<Guid>>
    {
        public PaycheckDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public PaycheckDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public PaycheckDetail(ITracksChanges parent, string parentPropertyName, PaycheckDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new PaycheckDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as PaycheckDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return PaycheckDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new PaycheckDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new PaycheckDetail(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(GUID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        /// <summary>
        /// The property enum of a paycheck line property, by name (the names of PaycheckDetailProperty).
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            PropertyEnums.PaycheckDetailProperty property;
            if (!Enum.TryParse(propertyName, out property))
                throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            return property;
        }
    }
}
