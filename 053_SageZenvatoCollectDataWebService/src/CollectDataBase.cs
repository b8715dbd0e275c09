/*
 * Holds the fields that every collected record shares (account, serial number, version, product
 * type code and seat count) and defines value equality over them. Derived record types call
 * base.Equals first and then compare their own fields, so this method supplies the null, reference
 * and exact-type checks for the whole chain. CollectDataList.RemoveData goes through List.Remove,
 * which uses these Equals overrides to choose the item it drops.
 */
using System;
using Sage.Zenvato.CollectData.WebService.Data.CollectData;

namespace Sage.Zenvato.CollectData.WebService.Data
{
    [Serializable]
    public abstract class CollectDataBase
    {
        private string m_accountId;
        private string m_serialNumber;
        private string m_version;

        /// <summary>
        /// In some cases this may be the contract number
        /// </summary>
        public string AccountId
        {
            get { return m_accountId; }
            set { m_accountId = value; }
        }

        /// <summary>
        /// These may not be assigned in the case of the license server
        /// </summary>
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public int ProductTypeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Seat count is the actual number of users
        /// </summary>
        public int SeatCount
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            
            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            // An exact runtime type match rather than an is test, so an ErrorData never equals a
            // SanMeterData even when all five shared fields agree.
            if(GetType() != obj.GetType())
                return false;

            // The type test above means obj is of this exact runtime type, so base_obj is never
            // null here.
            CollectDataBase base_obj = obj as CollectDataBase;
            // String fields compare by ordinal value with ==, so two nulls match and "abc" does
            // not match "ABC".
            return (
                 AccountId == base_obj.AccountId &&
                 SerialNumber == base_obj.SerialNumber &&
                 Version == base_obj.Version &&
                 ProductTypeCode == base_obj.ProductTypeCode &&
                 SeatCount == base_obj.SeatCount);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
