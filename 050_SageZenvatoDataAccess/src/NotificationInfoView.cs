using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This is a value type that is initialized all at once and then
    /// never modified.  It represents the state of a Notification 
    /// associated with a Company without regard to other details of
    /// the Notification.
    /// </summary>
    public class NotificationInfoView
	{
        #region Interface Definitions

        #region Constructors

        /// <summary>
        /// Directly constructs the internal state of the view with no support
        /// for further modification.  Internal only (see the framework's
        /// dataaccess for that kind of implementation). All parameters are 
        /// required.
        /// </summary>
        /// <param name="alertType">AlertType (like Notification, Alert, or Exception)</param>
        /// <param name="condition">NotificationCondition</param>
        /// <param name="description">Description previously entered by the user</param>
        /// <param name="recipientUserGuid">User Guid of the recipient</param>
        /// <param name="additionalMessage">Additional message text previously entered by the user</param>
        internal NotificationInfoView(
            AlertType alertType,
            NotificationCondition condition,
            string description,
            Guid recipientUserGuid,
            string additionalMessage
                                     )
        {
            // All fields are readonly and set only here, so an instance never changes after
            // construction.
            m_alertType = alertType;
            m_condition = condition;
            // The strings are stored as given. Null is not rejected.
            m_description = description;
            m_recipientUserGuid = recipientUserGuid;
            // This may be null when no additional message was recorded.
            m_additionalMessage = additionalMessage;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the AlertType of the Notification instance represented by
        /// this view.
        /// </summary>
        public AlertType AlertType
        {
            // The getters only return the stored fields. Nothing here reloads data from the
            // database.
            get { return m_alertType; }
        }

        /// <summary>
        /// Returns the Description of the Notification instance represented by
        /// this view.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Returns the NotificationCondition of the Notification instance represented by
        /// this view.
        /// </summary>
        public NotificationCondition Condition
        {
            get { return m_condition; }
        }

        /// <summary>
        /// Returns the RecipientUserGuid of the Notification instance represented by
        /// this view.
        /// </summary>
        public Guid RecipientUserGuid
        {
            // A Guid value is stored, so Guid.Empty is possible if the caller passes it.
            get { return m_recipientUserGuid; }
        }

        /// <summary>
        /// Returns the AdditionalMessage text of the Notification instance represented
        /// by this view.  May return null if there is no additional message recorded for
        /// the specified Notification.
        /// </summary>
        public string AdditionalMessage
        {
            get { return m_additionalMessage; }
        }

        #endregion

        #endregion
        
        #region Data Fields

        // Set upon construction
        protected readonly AlertType m_alertType;
        /// <summary>
        /// These fields are protected readonly, so subclasses can read them but can only set them
        /// through this constructor.
        /// </summary>
        protected readonly string m_description;
        protected readonly NotificationCondition m_condition;
        protected readonly Guid m_recipientUserGuid;
        protected readonly string m_additionalMessage;

        #endregion
	}
}
