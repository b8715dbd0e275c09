#region " Using Blocks "

using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

#endregion

namespace Sage.Zenvato.DataAccess
{
    /// <summary class='Internal'>
    /// This DHO holds all of the information for a single NotificationType.
    /// This is the data objects equivelant of a tuple, or row from a
    /// database table.
    /// </summary>
    [Serializable]
    public class NotificationDHO : ZenvatoDHO
    {
        #region " Instance Members "

        /// <summary class='Internal'>
        /// Handles the RecordNumber.
        /// </summary>
        private int m_recordNumber = 0;

        /// <summary class='Internal'>
        /// Handles the Guid.
        /// </summary>
        private Guid m_guid = Guid.Empty;

        /// <summary class='Internal'>
        /// Handles the ModifiedBy.
        /// </summary>
        private string m_modifiedBy = String.Empty;

        /// <summary class='Internal'>
        /// Handles the Status.
        /// </summary>
        private int m_status = 0;

        /// <summary class='Internal'>
        /// Handles the UserGuidKey.
        /// </summary>
        private Guid m_userGuidKey = Guid.Empty;

        /// <summary class='Internal'>
        /// Handles the AlertType.
        /// </summary>
        private int m_alertType = 0;

        /// <summary class='Internal'>
        /// Handles the InsertDateTime.
        /// </summary>
        private DateTime m_insertDateTime = DateTime.MinValue;

        /// <summary class='Internal'>
        /// Handles the ModifyDateTime.
        /// </summary>
        private DateTime m_modifyDateTime = DateTime.MinValue;

        /// <summary class='Internal'>
        /// Handles the PostOrder.
        /// </summary>
        private int m_postOrder = 0;

        /// <summary class='Internal'>
        /// Handles the MessageKey.
        /// </summary>
        private int m_messageKey = 0;

        /// <summary class='Internal'>
        /// Handles the AdditionalMessageKey.
        /// </summary>
        private int m_additionalMessageKey = 0;

        /// <summary class='Internal'>
        /// User friendly name to display to the user in Notification Center.
        /// </summary>
        private string m_ruleDescription = String.Empty;

        /// <summary class='Internal'>
        /// Lazily loaded parent of this DHO.
        /// </summary>
        private NotificationMessageDHO m_message;

        /// <summary class='Internal'>
        /// Lazily loaded parent of this DHO.
        /// </summary>
        private NotificationAdditionalMessageDHO m_additionalMessage;
        #endregion

        #region " Construction "

        #region " Construction Methods "

        /// <summary class='Internal'>
        /// Constructs a new DHO instance.
        /// </summary>
        public NotificationDHO() : base()
        {
            // Do nothing.
        }

        #endregion

        #endregion

        #region " Properties and Methods "

        #region " Key Methods "
        /// <summary> 
        /// Gets the key object representing this DHO's key values.
        /// </summary> 
        public override KeyInfoBase Key
        {
            get
            {
                // The key is always Guid-based. Reading it can create a Guid, as the Guid getter
                // shows.
                return new KeyInfo<Guid>(Guid);
            }
        }
        #endregion

        #region " Property Accessor Methods "

        #region RecordNumber
        /// <summary class='Internal'>
        /// Gets or sets the RecordNumber property.
        /// </summary>
        public Int32 RecordNumber
        {
            [DebuggerStepThrough] get { return m_recordNumber;  }
            [DebuggerStepThrough] set { m_recordNumber = value;  }
        }
        #endregion

        #region Guid
        /// <summary class='Internal'>
        /// Gets or sets the Guid property.
        /// </summary>
        public Guid Guid
        {
            get
            {
                // An empty Guid is replaced with a new one the first time it is read. This means
                // the getter never returns Guid.Empty, and a new record gets its identity lazily.
                if ( m_guid == Guid.Empty )
                {
                    m_guid = System.Guid.NewGuid();
                }
                return m_guid;
            }
            // Setting Guid.Empty is allowed, but the next read replaces it with a new Guid.
            [DebuggerStepThrough] set { m_guid = value;  }
        }
        #endregion

        #region Status
        /// <summary class='Internal'>
        /// Gets or sets the Status property.
        /// </summary>
        public Int32 Status
        {
            [DebuggerStepThrough] get { return m_status;  }
            [DebuggerStepThrough] set { m_status = value;  }
        }
        #endregion

        #region UserGuidKey
        /// <summary class='Internal'>
        /// Gets or sets the UserGuidKey property.
        /// </summary>
        public Guid UserGuidKey
        {
            [DebuggerStepThrough] get { return m_userGuidKey;  }
            [DebuggerStepThrough] set { m_userGuidKey = value;  }
        }
        #endregion
        #region AlertType
        /// <summary class='Internal'>
        /// Gets or sets the AlertType property.
        /// </summary>
        public Int32 AlertType
        {
            [DebuggerStepThrough] get { return m_alertType;  }
            [DebuggerStepThrough] set { m_alertType = value;  }
        }
        #endregion

        #region InsertDateTime
        /// <summary class='Internal'>
        /// Gets or sets the InsertDateTime property.
        /// </summary>
        public DateTime InsertDateTime
        {
            [DebuggerStepThrough] get { return m_insertDateTime;  }
            [DebuggerStepThrough] set { m_insertDateTime = value;  }
        }
        #endregion

        #region ModifiedBy
        /// <summary class='Internal'>
        /// Gets or sets the ModifiedBy property.
        /// </summary>
        public string ModifiedBy
        {
            [DebuggerStepThrough] get { return m_modifiedBy;  }
            [DebuggerStepThrough] set { m_modifiedBy = value;  }
        }
        #endregion

        #region ModifyDateTime
        /// <summary class='Internal'>
        /// Gets or sets the ModifyDateTime property.
        /// </summary>
        public DateTime ModifyDateTime
        {
            [DebuggerStepThrough] get { return m_modifyDateTime;  }
            [DebuggerStepThrough] set { m_modifyDateTime = value;  }
        }
        #endregion

        #region PostOrder
        /// <summary class='Internal'>
        /// Gets or sets the PostOrder property.
        /// </summary>
        public Int32 PostOrder
        {
            [DebuggerStepThrough] get { return m_postOrder;  }
            [DebuggerStepThrough] set { m_postOrder = value;  }
        }
        #endregion

        #region MessageKey
        /// <summary class='Internal'>
        /// Gets or sets the MessageKey property.
        /// </summary>
        public Int32 MessageKey
        {
            [DebuggerStepThrough] get { return m_messageKey;  }
            [DebuggerStepThrough] set { m_messageKey = value;  }
        }
        #endregion

        #region AdditionalMessageKey
        /// <summary class='Internal'>
        /// Gets or sets the AdditionalMessageKey property.
        /// </summary>
        public Int32 AdditionalMessageKey
        {
            [DebuggerStepThrough] get { return m_additionalMessageKey;  }
            [DebuggerStepThrough] set { m_additionalMessageKey = value;  }
        }
        #endregion
        #region RuleDescription

        /// <summary class='Internal'>
        /// Gets or sets the RuleDescription property.
        /// </summary>
        public string RuleDescription
        {
            [DebuggerStepThrough] get { return m_ruleDescription; }
            [DebuggerStepThrough] set { m_ruleDescription = value; }
        }

        #endregion
        #region Message
        /// <summary class='Internal'>
        /// Determines whether the Message property has already been loaded.
        /// </summary>
        public bool HasMessageBeenLoaded
        {
            get
            {
                // This checks the field directly. Reading Message would create an empty instance,
                // so this would then always report true.
                return m_message != null;
            }
        }

        /// <summary class='Internal'>
        /// Gets or sets the Message property.
        /// </summary>
        public NotificationMessageDHO Message
        {
            get
            {
                // The getter never returns null. On first access it creates an empty message,
                // which also makes HasMessageBeenLoaded true from then on.
                if ( m_message == null )
                {
                    m_message = new NotificationMessageDHO();
                }
                return m_message;
            }
            [DebuggerStepThrough]
            set
            {
                m_message = value;
            }
        }
        #endregion
        #region AdditionalMessage
        /// <summary class='Internal'>
        /// Determines whether the AdditionalMessage property has already been loaded.
        /// </summary>
        public bool HasAdditionalMessageBeenLoaded
        {
            get
            {
                // This checks the field directly, because the AdditionalMessage getter creates an
                // instance on demand.
                return m_additionalMessage != null;
            }
        }

        /// <summary class='Internal'>
        /// Gets or sets the AdditionalMessage property.
        /// </summary>
        public NotificationAdditionalMessageDHO AdditionalMessage
        {
            get
            {
                // The getter never returns null. On first access it creates an empty additional
                // message, which also makes HasAdditionalMessageBeenLoaded true.
                if ( m_additionalMessage == null )
                {
                    m_additionalMessage = new NotificationAdditionalMessageDHO();
                }
                return m_additionalMessage;
            }
            [DebuggerStepThrough]
            set
            {
                m_additionalMessage = value;
            }
        }
        #endregion
        #endregion

        #region " Helper Methods "

        #region GetGroupNumber
        /// <summary>
        /// Gets the group number in which the given property name resides.
        /// </summary>
        ///
        /// <param name="propertyName">
        /// The name of the property (not the internal column name).
        /// </param>
        ///
        /// <returns>
        /// Either a number indicating the group in which the property resides, or -1 if the
        /// property is in no group.
        /// </returns>
        ///
        /// <remarks>
        /// All properties of an entity may only be contained within a single group.
        /// </remarks>
        public override int GetGroupNumber(string propertyName)
        {
            // Every listed property is in group 0, including the Message and AdditionalMessage
            // objects. Any other name returns -1, so that IsPropertyLoaded defers to the base
            // class.
            switch ( propertyName )
            {
                // Group 0
                case nameof(RecordNumber):
                case nameof(Guid):
                case nameof(Status):
                case nameof(UserGuidKey):
                case nameof(AlertType):
                case nameof(InsertDateTime):
                case nameof(ModifiedBy):
                case nameof(ModifyDateTime):
                case nameof(PostOrder):
                case nameof(MessageKey):
                case nameof(AdditionalMessageKey):
                case nameof(Message):
                case nameof(AdditionalMessage):
                case nameof(RuleDescription):
                    return 0;
            }
            return -1;
        }
        #endregion

        #region IsPropertyLoaded
        /// <summary>
        /// Determines whether the given property has yet been loaded.
        /// </summary>
        ///
        /// <param name="propertyName">
        /// The name of the property (not the internal column name).
        /// </param>
        ///
        /// <returns>
        /// Whether or not the property has been loaded.
        /// </returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int groupNumber = GetGroupNumber(propertyName);
            // Group 0 properties are reported as loaded only when their whole group has been
            // loaded. Names that are in no group are checked by the base class.
            if ( groupNumber >= 0 )
            {
                return HasGroupBeenLoaded(groupNumber);
            }
            return base.IsPropertyLoaded(propertyName);
        }

        #endregion
        #region Clone
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        ///
        /// <returns>
        /// The cloned copy.
        /// </returns>
        public override object Clone()
        {
            NotificationDHO retVal =
                (NotificationDHO)base.Clone();
            // The message objects are cloned separately so that the copy does not share them with
            // the original. Null fields stay null, so the copy's lazy getters behave the same.
            if ( m_message != null )
            {
                retVal.m_message = (NotificationMessageDHO)m_message.Clone();
            }
            if ( m_additionalMessage != null )
            {
                retVal.m_additionalMessage = (NotificationAdditionalMessageDHO)m_additionalMessage.Clone();
            }
            return retVal;
        }

        #endregion

        #endregion

        #endregion

    }
}
