/*
 * Holds one notification rule as a serializable data object. It carries scalar fields for alert
 * type, condition, description, inactive flag, record number and modification time. It also holds
 * a lazily created additional message and two child lists, one of condition values and one of
 * recipients. Its key comes from the Guid property, which creates and stores a new Guid the first
 * time it is read while empty. The child lists are built on first access with data sources bound
 * to this rule, and the Has...BeenLoaded properties report only whether that has happened. Every
 * property name listed maps to group 0 for load tracking, and Clone copies whichever children
 * already exist.
 */
namespace Sage.Zenvato.DataAccess
{
   using System;
   using System.Diagnostics;
   using Sage.DALRONO.RALNONO.Framework.Common;
   using Sage.DALRONO.RALNONO.Framework.Common.Collections;
   using Sage.DALRONO.RALNONO.Framework.DataAccess;
   using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

   [System.Serializable]
   public class NotificationRuleDHO : ZenvatoDHO
   {
      //----------------------------------------------------------------------
      // Local variables and collections
      private NotificationAdditionalMessageDHO m_additionalMessage;
      private int m_additionalMessageKey;
      private int m_alertType;
      private int m_condition;
      private EntityDHOList m_conditionValues;
      private string m_description = String.Empty;
      private System.Guid m_guid;
      private bool m_isInactive;
      private DateTime m_lastModifiedDateTime;
      private EntityDHOList m_recipients;
      private int m_recordNumber;

      //----------------------------------------------------------------------
      // Class constructors/destructors
      public NotificationRuleDHO()
         : base()
      {
      }

      //----------------------------------------------------------------------
      // Data key
      public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
      {
         // Reading Key goes through the Guid getter, so on an object whose Guid is still empty
         // this call assigns and keeps a new random Guid.
         get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(this.Guid); }
      }

      //----------------------------------------------------------------------
      // Simple properties
      public int AdditionalMessageKey
      {
         [DebuggerStepThrough]
         get { return m_additionalMessageKey; }
         [DebuggerStepThrough]
         set { m_additionalMessageKey = value; }
      }

      public int AlertType
      {
         [DebuggerStepThrough]
         get { return m_alertType; }
         [DebuggerStepThrough]
         set { m_alertType = value; }
      }
      public int Condition
      {
         [DebuggerStepThrough]
         get { return m_condition; }
         [DebuggerStepThrough]
         set { m_condition = value; }
      }
      public string Description
      {
         [DebuggerStepThrough]
         get { return m_description; }
         [DebuggerStepThrough]
         set { m_description = value; }
      }
      public System.Guid Guid
      {
         // Guid.Empty means "not yet assigned": the first read replaces it with a new Guid and
         // stores it, so later reads return the same value. Setting Guid.Empty again makes the
         // next read create a different one.
         get { if (m_guid == Guid.Empty){ m_guid = Guid.NewGuid(); } return m_guid; }
         [DebuggerStepThrough]
         set { m_guid = value; }
      }
      public bool IsInactive
      {
         [DebuggerStepThrough]
         get { return m_isInactive; }
         [DebuggerStepThrough]
         set { m_isInactive = value; }
      }
      public DateTime LastModifiedDateTime
      {
         [DebuggerStepThrough]
         get { return m_lastModifiedDateTime; }
         [DebuggerStepThrough]
         set { m_lastModifiedDateTime = value; }
      }
      public int RecordNumber
      {
         [DebuggerStepThrough]
         get { return m_recordNumber; }
         [DebuggerStepThrough]
         set { m_recordNumber = value; }
      }
      //----------------------------------------------------------------------
      // Complex properties

      public bool HasAdditionalMessageBeenLoaded
      {
         // This is true only after AdditionalMessage has been read or set to a non-null value.
         // Reading AdditionalMessage itself creates the object, so check this flag first when
         // creation must not be forced.
         get { return m_additionalMessage != null; }
      }
      
      public NotificationAdditionalMessageDHO AdditionalMessage
      {
         get
         {
            // The first read creates an empty message object. Assigning null through the setter
            // clears it, so the next read creates another.
            if (m_additionalMessage == null)
            {
               m_additionalMessage = new NotificationAdditionalMessageDHO();
            }
            return m_additionalMessage;
         }
         [DebuggerStepThrough]
         set { m_additionalMessage = value; }
      }

      public bool HasConditionValuesBeenLoaded
      {
         get { return m_conditionValues != null; }
      }

      public EntityDHOList ConditionValues
      {
         get
         {
            if (m_conditionValues == null)
            {
               // The data source gets this rule as its owner, which ties the list to this
               // instance. The list is kept until LoadDefaults clears the field, and the next read
               // then builds a new one.
               m_conditionValues = new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.NotificationConditionValueDHODataSource(this));
            }
            return m_conditionValues;
         }
      }
      
      
      public bool HasRecipientsBeenLoaded
      {
         get { return m_recipients != null; }
      }
      
      public EntityDHOList Recipients
      {
         get
         {
            if (m_recipients == null)
            {
               // This works like ConditionValues: the list is built once, with a data source owned
               // by this rule, and reused until LoadDefaults clears it.
               m_recipients = new EntityDHOList(new Sage.Zenvato.DataAccess.Collections.NotificationRecipientDHODataSource(this));
            }
            return m_recipients;
         }
      }

      //----------------------------------------------------------------------
      // Group management and methods
      public override int GetGroupNumber(string propertyName)
      {
         // Every listed name belongs to group 0, including Revision, which is not declared in this
         // class. Any other name returns -1.
         switch (propertyName)
         {
            case "AdditionalMessage":
            case "AdditionalMessageKey":
            case "AlertType":
            case "Condition":
            case "ConditionValues":
            case "Description":
            case "Guid":
            case "IsInactive":
            case "LastModifiedDateTime":
            case "Recipients":
            case "RecordNumber":
            case "Revision":
               return 0;
         }
         return -1;
      }

      public override bool IsPropertyLoaded(string propertyName)
      {
         // For example, "Description" maps to 0, so the answer is whether group 0 has been loaded.
         // An unlisted name maps to -1 and is passed to the base class.
         int groupNumber = GetGroupNumber(propertyName);
         if (groupNumber >= 0)
         {
            return HasGroupBeenLoaded(groupNumber);
         }
         return base.IsPropertyLoaded(propertyName);
      }

      //----------------------------------------------------------------------
      // Cloning
      public override object Clone()
      {
         NotificationRuleDHO dhoClone = (NotificationRuleDHO)base.Clone();

         // Only children already created on this object are copied, so cloning never forces an
         // unloaded child into existence.
         if (m_additionalMessage != null)
         {
             dhoClone.m_additionalMessage = (NotificationAdditionalMessageDHO) m_additionalMessage.Clone();
         }
         if (m_conditionValues != null)
         {
            // The clone's list gets its own data source, owned by dhoClone and created with false
            // as its second argument. CopyFrom then fills it from the original list, so the
            // clone's list is bound to the clone, not to this rule.
            Sage.Zenvato.DataAccess.Collections.NotificationConditionValueDHODataSource dataSource = new Sage.Zenvato.DataAccess.Collections.NotificationConditionValueDHODataSource(dhoClone, false);
            dhoClone.m_conditionValues = new EntityDHOList(dataSource);
            dhoClone.m_conditionValues.CopyFrom(m_conditionValues);
         }
         if (m_recipients != null)
         {
            Sage.Zenvato.DataAccess.Collections.NotificationRecipientDHODataSource dataSource = new Sage.Zenvato.DataAccess.Collections.NotificationRecipientDHODataSource(dhoClone, false);
            dhoClone.m_recipients = new EntityDHOList(dataSource);
            dhoClone.m_recipients.CopyFrom(m_recipients);
         }
         return dhoClone;
      }
      
      //------------------------------------------------------------------------
      // Custom properties and methods

      public void LoadDefaults()
      {
         // set properties to default values
         this.m_conditionValues = null;
         // Clearing both list fields makes the next read of ConditionValues or Recipients build a
         // fresh list bound to this rule. The additional message and the scalar fields are left as
         // they are.
         this.m_recipients = null;
      }
   }
}
