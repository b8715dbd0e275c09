using System;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
namespace Sage.Zenvato.DataAccess
{
    [Serializable()]
    public class EarnSummWageDHO : ZenvatoDHO
    {
        #region Constructors

        public EarnSummWageDHO() : base() { }

        #endregion

        public override KeyInfoBase Key
        {
            // The key pairs the parent summary GUID with the rate number, so each summary holds
            // one hours and pay entry per wage rate.
            get { return new KeyInfo<Guid, Int32>(EarningSummaryGUID, RateNumber); }
        }

        #region Public Properties

        private Guid m_earningSummaryGUID;
        public Guid EarningSummaryGUID
        {
            get { return m_earningSummaryGUID; }
            set { m_earningSummaryGUID = value; }
        }

        private int m_rateNumber;
        public int RateNumber
        {
            get { return m_rateNumber; }
            set { m_rateNumber = value; }
        }

        private decimal m_hours;
        public decimal Hours
        {
            get { return m_hours; }
            set { m_hours = value; }
        }

        private decimal m_pay;
        public decimal Pay
        {
            get { return m_pay; }
            set { m_pay = value; }
        }

        #endregion

        #region EntityDHO Implementation

        /// <summary>
        /// All persisted properties share group 0; any other name returns -1 so IsPropertyLoaded
        /// uses the base rule.
        /// </summary>
        public override int GetGroupNumber(String propertyName)
        {
            switch (propertyName) {
            case "Revision":
            case "EarningSummaryGUID":
            case "RateNumber":
            case "Hours":
            case "Pay":
                return(0);
            default:
                break;
            }
            return (-1);
        }

        /// <summary>
        /// See IEntityDHO.IsPropertyLoaded for details.
        /// If the property can be loaded only as part of some system group of data, this method handles that logic.
        /// Override this method to check your property name to see if there is some more complex
        /// Loaded state determined by groups.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override bool IsPropertyLoaded(String propertyName)
        {
            // A grouped property counts as loaded only once its whole group has been read.
            int group = GetGroupNumber(propertyName);
            if (group >= 0)
                return (HasGroupBeenLoaded(group));
            else
                return (base.IsPropertyLoaded(propertyName));
        }

        public override object Clone()
        {
            EarnSummWageDHO earnsummwage = (EarnSummWageDHO)base.Clone();
            return earnsummwage;
        }

        #endregion
    }
}
