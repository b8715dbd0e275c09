using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class BelviVanTaxIDMap : ZenvatoBusinessObject, IKeyedData<KeyInfo<int>>
    {
        public BelviVanTaxIDMap()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanTaxIDMap(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanTaxIDMap(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanTaxIDMap(BelviVanTaxIDMapDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public BelviVanTaxIDMap(ITracksChanges parent, string parentPropertyName, BelviVanTaxIDMapDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected BelviVanTaxIDMapDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as BelviVanTaxIDMapDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return BelviVanTaxIDMapDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new BelviVanTaxIDMapDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new BelviVanTaxIDMap(DHO.Key);
        }

        public Int32 RecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RecordNumber; }
            set
            {
                if (RecordNumber != value)
                {
                    PrePropertySet("RecordNumber", RecordNumber, value);
                    try
                    {
                        MyDHO.RecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RecordNumber", value);
                    }
                }
            }
        }

        public Guid BelviVanTaxID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.BelviVanTaxID; }
            set
            {
                if (BelviVanTaxID != value)
                {
                    PrePropertySet("BelviVanTaxID", BelviVanTaxID, value);
                    try
                    {
                        MyDHO.BelviVanTaxID = value;
                    }
                    finally
                    {
                        PostPropertySet("BelviVanTaxID", value);
                    }
                }
            }
        }

        public Guid SalesTaxID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesTaxID; }
            set
            {
                if (SalesTaxID != value)
                {
                    PrePropertySet("SalesTaxID", SalesTaxID, value);
                    try
                    {
                        MyDHO.SalesTaxID = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesTaxID", value);
                    }
                }
            }
        }

        public Boolean IsTaxCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.IsTaxCode; }
            set
            {
                if (IsTaxCode != value)
                {
                    PrePropertySet("IsTaxCode", IsTaxCode, value);
                    try
                    {
                        MyDHO.IsTaxCode = value;
                    }
                    finally
                    {
                        PostPropertySet("IsTaxCode", value);
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            retVal.Add(new KeyInfo<Guid, Boolean>(BelviVanTaxID, IsTaxCode));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return PropertyEnums.BelviVanTaxIDMapProperty.RecordNumber;
                case "BelviVanTaxID": return PropertyEnums.BelviVanTaxIDMapProperty.BelviVanTaxID;
                case "SalesTaxID": return PropertyEnums.BelviVanTaxIDMapProperty.SalesTaxID;
                case "IsTaxCode": return PropertyEnums.BelviVanTaxIDMapProperty.IsTaxCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteBelviVanTaxIDMap(Int32 recordNumber)
        {
            BelviVanTaxIDMapDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesBelviVanTaxIDMapExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), BelviVanTaxIDMapDLO.Instance);
        }

        public static void DeleteBelviVanTaxIDMap(Guid belviVanTaxID, Boolean isTaxCode)
        {
            BelviVanTaxIDMapDLO.Instance.Delete(new KeyInfo<Guid, Boolean>(belviVanTaxID, isTaxCode));
        }

        public void Load(Guid belviVanTaxID, Boolean isTaxCode)
        {
            base.Load(new KeyInfo<Guid, Boolean>(belviVanTaxID, isTaxCode));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesBelviVanTaxIDMapExist(Guid belviVanTaxID, Boolean isTaxCode)
        {
            return DoesEntityExist(new KeyInfo<Guid, Boolean>(belviVanTaxID, isTaxCode), BelviVanTaxIDMapDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfoBase key = e.Data.IDKey;
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(BelviVanTaxIDMap), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(BelviVanTaxIDMap), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(BelviVanTaxIDMap), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(BelviVanTaxIDMap), type, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(BelviVanTaxIDMap), AMNotificationType.AMDelete, new KeyInfo<Int32>(RecordNumber), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler BelviVanTaxIDMapSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(BelviVanTaxIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanTaxIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(BelviVanTaxIDMap));
                if (!HasStaticSavedEventHandler(typeof(BelviVanTaxIDMap)) && !HasStaticDeletedEventHandler(typeof(BelviVanTaxIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanTaxIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler BelviVanTaxIDMapDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(BelviVanTaxIDMap));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanTaxIDMap));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(BelviVanTaxIDMap));
                if (!HasStaticSavedEventHandler(typeof(BelviVanTaxIDMap)) && !HasStaticDeletedEventHandler(typeof(BelviVanTaxIDMap)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(BelviVanTaxIDMap));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<int> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<int>)MyDHO.Key; }
        }

        /// <summary>
        /// The record number of the map whose <paramref name="propertyName"/> column holds
        /// <paramref name="value"/>, or 0 when there is none.
        /// </summary>
        private static int FindRecordNumber(string propertyName, Guid value)
        {
            EntityDLO dlo = BelviVanTaxIDMapDLO.Instance;
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                System.Data.IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT " + dlo.ColumnNameFromProperty("RecordNumber") + " FROM " + dlo.TableName +
                    " WHERE " + dlo.ColumnNameFromProperty(propertyName) + " = ?";
                EntityDLO.AddGuidParameter(command, ":" + propertyName, value);
                object result = command.ExecuteScalar();
                return (result == null || result is DBNull) ? 0 : Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// Loads the map of a local sales tax code; throws <see cref="RecordNotFoundException"/>
        /// when the code has none.
        /// </summary>
        public static BelviVanTaxIDMap LoadByTaxCodeGuid(Guid salesTaxID)
        {
            BelviVanTaxIDMap map;
            if (!TryLoadByTaxCodeGuid(salesTaxID, out map))
                throw new RecordNotFoundException(salesTaxID.ToString(), "No tax map for the sales tax code.");
            return map;
        }

        /// <summary>
        /// Loads the map of a local sales tax code; false (and null) when the code has none.
        /// </summary>
        public static bool TryLoadByTaxCodeGuid(Guid salesTaxID, out BelviVanTaxIDMap map)
        {
            map = null;
            int recordNumber = FindRecordNumber("SalesTaxID", salesTaxID);
            if (recordNumber == 0)
                return false;
            map = new BelviVanTaxIDMap(new KeyInfo<int>(recordNumber));
            return true;
        }

        /// <summary>
        /// The local sales tax code a connected tax rate is mapped to.
        /// </summary>
        public static Guid GetSalesTaxId(Guid belviVanTaxID)
        {
            return new BelviVanTaxIDMap(new KeyInfo<Guid, Boolean>(belviVanTaxID, true)).SalesTaxID;
        }

        /// <summary>
        /// Maps a local sales tax code to a connected tax rate: the code's map takes the rate,
        /// or a new map is saved.
        /// </summary>
        public static void UpdateTaxRateMap(Guid belviVanTaxID, Guid salesTaxID)
        {
            BelviVanTaxIDMap map;
            if (!TryLoadByTaxCodeGuid(salesTaxID, out map))
            {
                map = new BelviVanTaxIDMap();
                map.SalesTaxID = salesTaxID;
                map.IsTaxCode = true;
            }
            map.BelviVanTaxID = belviVanTaxID;
            map.Save();
        }

    }
}
