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
    public partial class Attachment : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public Attachment()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Attachment(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Attachment(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Attachment(AttachmentDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Attachment(ITracksChanges parent, string parentPropertyName, AttachmentDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected AttachmentDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AttachmentDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return AttachmentDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new AttachmentDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Attachment(DHO.Key);
        }

        public System.Guid Guid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                if (!object.Equals(Guid, value))
                {
                    PrePropertySet("Guid", Guid, value);
                    try
                    {
                        MyDHO.Guid = value;
                    }
                    finally
                    {
                        PostPropertySet("Guid", value);
                    }
                }
            }
        }

        public System.Guid BundleGuid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.BundleGuid; }
            set
            {
                if (!object.Equals(BundleGuid, value))
                {
                    PrePropertySet("BundleGuid", BundleGuid, value);
                    try
                    {
                        MyDHO.BundleGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("BundleGuid", value);
                    }
                }
            }
        }

        public string FileName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.FileName; }
            set
            {
                if (FileName != value)
                {
                    PrePropertySet("FileName", FileName, value);
                    try
                    {
                        MyDHO.FileName = value;
                    }
                    finally
                    {
                        PostPropertySet("FileName", value);
                    }
                }
            }
        }

        public uint OriginalSize
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.OriginalSize; }
            set
            {
                if (OriginalSize != value)
                {
                    PrePropertySet("OriginalSize", OriginalSize, value);
                    try
                    {
                        MyDHO.OriginalSize = value;
                    }
                    finally
                    {
                        PostPropertySet("OriginalSize", value);
                    }
                }
            }
        }

        public System.DateTime LastModified
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastModified; }
            set
            {
                if (!object.Equals(LastModified, value))
                {
                    PrePropertySet("LastModified", LastModified, value);
                    try
                    {
                        MyDHO.LastModified = value;
                    }
                    finally
                    {
                        PostPropertySet("LastModified", value);
                    }
                }
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(Guid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Guid": return PropertyEnums.AttachmentProperty.Guid;
                case "BundleGuid": return PropertyEnums.AttachmentProperty.BundleGuid;
                case "FileName": return PropertyEnums.AttachmentProperty.FileName;
                case "OriginalSize": return PropertyEnums.AttachmentProperty.OriginalSize;
                case "LastModified": return PropertyEnums.AttachmentProperty.LastModified;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteAttachment(Guid guid)
        {
            AttachmentDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAttachmentExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), AttachmentDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Attachment), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Attachment), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Attachment), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Attachment), type, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Attachment), AMNotificationType.AMDelete, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler AttachmentSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Attachment));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Attachment));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Attachment));
                if (!HasStaticSavedEventHandler(typeof(Attachment)) && !HasStaticDeletedEventHandler(typeof(Attachment)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Attachment));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler AttachmentDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Attachment));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Attachment));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Attachment));
                if (!HasStaticSavedEventHandler(typeof(Attachment)) && !HasStaticDeletedEventHandler(typeof(Attachment)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Attachment));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

    }
}
