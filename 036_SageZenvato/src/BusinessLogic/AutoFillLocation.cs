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
    public partial class AutoFillLocation : ZenvatoBusinessObject, IKeyedData<KeyInfo<uint, string>>
    {
        public AutoFillLocation()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AutoFillLocation(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AutoFillLocation(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AutoFillLocation(AutoFillLocationDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public AutoFillLocation(ITracksChanges parent, string parentPropertyName, AutoFillLocationDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected AutoFillLocationDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AutoFillLocationDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return AutoFillLocationDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new AutoFillLocationDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new AutoFillLocation(DHO.Key);
        }

        public uint RecType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RecType; }
            set
            {
                if (RecType != value)
                {
                    PrePropertySet("RecType", RecType, value);
                    try
                    {
                        MyDHO.RecType = value;
                    }
                    finally
                    {
                        PostPropertySet("RecType", value);
                    }
                }
            }
        }

        public string LocationText
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LocationText; }
            set
            {
                if (LocationText != value)
                {
                    PrePropertySet("LocationText", LocationText, value);
                    try
                    {
                        MyDHO.LocationText = value;
                    }
                    finally
                    {
                        PostPropertySet("LocationText", value);
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<UInt32, String>(RecType, LocationText));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecType": return PropertyEnums.AutoFillLocationProperty.RecType;
                case "LocationText": return PropertyEnums.AutoFillLocationProperty.LocationText;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteAutoFillLocation(UInt32 recType, String locationText)
        {
            AutoFillLocationDLO.Instance.Delete(new KeyInfo<UInt32, String>(recType, locationText));
        }

        public void Load(UInt32 recType, String locationText)
        {
            base.Load(new KeyInfo<UInt32, String>(recType, locationText));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAutoFillLocationExist(UInt32 recType, String locationText)
        {
            return DoesEntityExist(new KeyInfo<UInt32, String>(recType, locationText), AutoFillLocationDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfoBase key = e.Data.IDKey;
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(AutoFillLocation), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(AutoFillLocation), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(AutoFillLocation), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(AutoFillLocation), type, new KeyInfo<UInt32, String>(RecType, LocationText), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(AutoFillLocation), AMNotificationType.AMDelete, new KeyInfo<UInt32, String>(RecType, LocationText), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler AutoFillLocationSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(AutoFillLocation));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(AutoFillLocation));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(AutoFillLocation));
                if (!HasStaticSavedEventHandler(typeof(AutoFillLocation)) && !HasStaticDeletedEventHandler(typeof(AutoFillLocation)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(AutoFillLocation));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler AutoFillLocationDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(AutoFillLocation));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(AutoFillLocation));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(AutoFillLocation));
                if (!HasStaticSavedEventHandler(typeof(AutoFillLocation)) && !HasStaticDeletedEventHandler(typeof(AutoFillLocation)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(AutoFillLocation));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<uint, string> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<uint, string>)MyDHO.Key; }
        }

    }
}
