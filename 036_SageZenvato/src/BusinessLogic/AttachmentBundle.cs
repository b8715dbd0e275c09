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
    public partial class AttachmentBundle : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public AttachmentBundle()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AttachmentBundle(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AttachmentBundle(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AttachmentBundle(AttachmentBundleDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public AttachmentBundle(ITracksChanges parent, string parentPropertyName, AttachmentBundleDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected AttachmentBundleDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AttachmentBundleDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return AttachmentBundleDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new AttachmentBundleDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new AttachmentBundle(DHO.Key);
        }

        public Guid Guid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                if (Guid != value)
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

        public string ZipFileName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ZipFileName; }
            set
            {
                if (ZipFileName != value)
                {
                    PrePropertySet("ZipFileName", ZipFileName, value);
                    try
                    {
                        MyDHO.ZipFileName = value;
                    }
                    finally
                    {
                        PostPropertySet("ZipFileName", value);
                    }
                }
            }
        }

        public string Password
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Password; }
            set
            {
                if (Password != value)
                {
                    PrePropertySet("Password", Password, value);
                    try
                    {
                        MyDHO.Password = value;
                    }
                    finally
                    {
                        PostPropertySet("Password", value);
                    }
                }
            }
        }

        public AttachmentItemType ItemType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ItemType; }
            set
            {
                if (ItemType != value)
                {
                    PrePropertySet("ItemType", ItemType, value);
                    try
                    {
                        MyDHO.ItemType = value;
                    }
                    finally
                    {
                        PostPropertySet("ItemType", value);
                    }
                }
            }
        }

        public Guid ItemGuid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ItemGuid; }
            set
            {
                if (ItemGuid != value)
                {
                    PrePropertySet("ItemGuid", ItemGuid, value);
                    try
                    {
                        MyDHO.ItemGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("ItemGuid", value);
                    }
                }
            }
        }

        public ulong ZipFileSize
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ZipFileSize; }
            set
            {
                if (ZipFileSize != value)
                {
                    PrePropertySet("ZipFileSize", ZipFileSize, value);
                    try
                    {
                        MyDHO.ZipFileSize = value;
                    }
                    finally
                    {
                        PostPropertySet("ZipFileSize", value);
                    }
                }
            }
        }

        private AttachmentList m_attachments;
        public AttachmentList Attachments
        {
            get
            {
                if (m_attachments == null)
                {
                    m_attachments = new AttachmentList(MyDHO.Attachments);
                    m_attachments.SetParentInfo(this, "Attachments");
                    if (!IsAdded && !MyDHO.Attachments.HasAnyDataBeenLoaded)
                        m_attachments.LoadAll();
                    PropertyInitialized("Attachments");
                }
                return m_attachments;
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasAttachmentsBeenLoaded)
            {
                // The attachments hang off the bundle's Guid.
                foreach (Attachment attachment in Attachments)
                    attachment.BundleGuid = Guid;
                Attachments.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasAttachmentsBeenLoaded)
                    Attachments.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasAttachmentsBeenLoaded)
                Attachments.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasAttachmentsBeenLoaded)
                Attachments.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasAttachmentsBeenLoaded)
                retVal = Attachments.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_attachments = null;
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            DetachFromWrappers();
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            DetachFromWrappers();
            base.DetachFromDataSource();
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(Guid));
            retVal.Add(new KeyInfo<AttachmentItemType, Guid>(ItemType, ItemGuid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Guid": return PropertyEnums.AttachmentBundleProperty.Guid;
                case "ZipFileName": return PropertyEnums.AttachmentBundleProperty.ZipFileName;
                case "Password": return PropertyEnums.AttachmentBundleProperty.Password;
                case "ItemType": return PropertyEnums.AttachmentBundleProperty.ItemType;
                case "ItemGuid": return PropertyEnums.AttachmentBundleProperty.ItemGuid;
                case "ZipFileSize": return PropertyEnums.AttachmentBundleProperty.ZipFileSize;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteAttachmentBundle(Guid guid)
        {
            AttachmentBundleDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAttachmentBundleExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), AttachmentBundleDLO.Instance);
        }

        public static void DeleteAttachmentBundle(AttachmentItemType itemType, Guid itemGuid)
        {
            AttachmentBundleDLO.Instance.Delete(new KeyInfo<AttachmentItemType, Guid>(itemType, itemGuid));
        }

        public void Load(AttachmentItemType itemType, Guid itemGuid)
        {
            base.Load(new KeyInfo<AttachmentItemType, Guid>(itemType, itemGuid));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesAttachmentBundleExist(AttachmentItemType itemType, Guid itemGuid)
        {
            return DoesEntityExist(new KeyInfo<AttachmentItemType, Guid>(itemType, itemGuid), AttachmentBundleDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(AttachmentBundle), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(AttachmentBundle), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(AttachmentBundle), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(AttachmentBundle), type, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(AttachmentBundle), AMNotificationType.AMDelete, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler AttachmentBundleSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(AttachmentBundle));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(AttachmentBundle));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(AttachmentBundle));
                if (!HasStaticSavedEventHandler(typeof(AttachmentBundle)) && !HasStaticDeletedEventHandler(typeof(AttachmentBundle)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(AttachmentBundle));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler AttachmentBundleDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(AttachmentBundle));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(AttachmentBundle));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(AttachmentBundle));
                if (!HasStaticSavedEventHandler(typeof(AttachmentBundle)) && !HasStaticDeletedEventHandler(typeof(AttachmentBundle)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(AttachmentBundle));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>
        /// The attachment bundle of an item (an employee's photo, a review, ...): the stored one,
        /// or a new one for the item when it has none yet.
        /// </summary>
        public static AttachmentBundle Get(Guid itemGuid)
        {
            EntityDLO dlo = AttachmentBundleDLO.Instance;
            object bundleGuid;
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                System.Data.IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT " + dlo.ColumnNameFromProperty("Guid") + " FROM " + dlo.TableName +
                    " WHERE " + dlo.ColumnNameFromProperty("ItemGuid") + " = ?";
                System.Data.IDbDataParameter param = command.CreateParameter();
                param.DbType = System.Data.DbType.Guid;
                param.Value = itemGuid;
                command.Parameters.Add(param);
                bundleGuid = command.ExecuteScalar();
            }

            if (bundleGuid == null || bundleGuid is DBNull)
            {
                AttachmentBundle bundle = new AttachmentBundle();
                bundle.Guid = Guid.NewGuid();
                bundle.ItemGuid = itemGuid;
                return bundle;
            }
            return new AttachmentBundle(new KeyInfo<Guid>(bundleGuid is Guid ? (Guid)bundleGuid : new Guid((byte[])bundleGuid)));
        }

        /// <summary>
        /// Takes an attachment out of the bundle; a stored one is deleted when the bundle's
        /// attachments are saved.
        /// </summary>
        public void RemoveAttachment(Attachment attachment)
        {
            if (attachment.IsAdded)
                Attachments.Remove(attachment);
            else
                Attachments.Delete(attachment);
        }

    }
}
