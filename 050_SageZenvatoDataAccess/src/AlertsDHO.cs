namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Diagnostics;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>A DHO Class for Alerts.</summary>
    [Serializable]
    public class AlertsDHO : ZenvatoDHO
    {
        /// <summary>
        /// Alert settings that are held in memory only. The string fields start as empty strings,
        /// so their getters return empty text instead of null until null is assigned.
        /// </summary>
        private ushort m_alertNum;
        private ushort m_alertType;
        private decimal m_amount;
        private ushort m_applyType;
        private string m_bcc = String.Empty;
        private Guid m_budgetGuid;
        private string m_cc = String.Empty;
        private ushort m_conditionType;
        private string m_fromAccount = String.Empty;
        /// <summary>
        /// Guid.Empty stands for "not yet assigned". The Guid getter replaces it with a new value
        /// when it is first read.
        /// </summary>
        private Guid m_Guid = Guid.Empty;
        private bool m_includeNote;
        private bool m_includeStandardMsg;
        private string m_note = String.Empty;
        private bool m_sendEmail;
        private string m_subject = String.Empty;
        private string m_to = String.Empty;
        private string m_toAccount = String.Empty;

        /// <summary>Constructor.</summary>
        public AlertsDHO()
        {
        }

        /// <summary>Key.</summary>
        /// <value>Always returns the Guid.</value>
        public override KeyInfoBase Key
        {
            // The key is always the Guid. Reading it calls the Guid getter, which creates an
            // identifier if none has been set yet.
            get { return new KeyInfo<Guid>( Guid ); }
        }

        /// <summary>Gets or sets the alert num.</summary>
        /// <value>The alert num.</value>
        public ushort AlertNum
        {
            [DebuggerStepThrough]
            get { return m_alertNum; }
            [DebuggerStepThrough]
            set
            {
                m_alertNum = value;
            }
        }


        /// <summary>Gets or sets the type of the alert.</summary>
        /// <value>The type of the alert.</value>
        public ushort AlertType
        {
            [DebuggerStepThrough]
            get { return m_alertType; }
            [DebuggerStepThrough]
            set
            {
                m_alertType = value;
            }
        }


        /// <summary>Gets or sets the amount.</summary>
        /// <value>The amount.</value>
        public decimal Amount
        {
            [DebuggerStepThrough]
            get { return m_amount; }
            [DebuggerStepThrough]
            set
            {
                m_amount = value;
            }
        }

        /// <summary>Gets or sets the type of the apply.</summary>
        /// <value>The type of the apply.</value>
        public ushort ApplyType
        {
            [DebuggerStepThrough]
            get { return m_applyType; }
            [DebuggerStepThrough]
            set
            {
                m_applyType = value;
            }
        }


        /// <summary>Gets or sets the Bcc.</summary>
        /// <value>The Bcc.</value>
        public string Bcc
        {
            [DebuggerStepThrough]
            get { return m_bcc; }
            [DebuggerStepThrough]
            set
            {
                m_bcc = value;
            }
        }

        /// <summary>Gets or sets the budget unique identifier.</summary>
        /// <value>The budget unique identifier.</value>
        public Guid BudgetGuid
        {
            get
            {
                // The getter never returns Guid.Empty. The first read of an unset value creates a
                // new one and keeps it, so later reads return the same value.
                if ( m_budgetGuid == Guid.Empty )
                {
                    m_budgetGuid = Guid.NewGuid();
                }

                return m_budgetGuid;
            }
            [DebuggerStepThrough]
            set
            {
                // Assigning Guid.Empty here makes the next read create a new identifier instead of
                // returning Empty.
                m_budgetGuid = value;
            }
        }

        /// <summary>Gets or sets the Cc.</summary>
        /// <value>The Cc.</value>
        public string Cc
        {
            [DebuggerStepThrough]
            get { return m_cc; }
            [DebuggerStepThrough]
            set
            {
                m_cc = value;
            }
        }


        /// <summary>Gets or sets the type of the condition.</summary>
        /// <value>The type of the condition.</value>
        public ushort ConditionType
        {
            [DebuggerStepThrough]
            get { return m_conditionType; }
            [DebuggerStepThrough]
            set
            {
                m_conditionType = value;
            }
        }


        /// <summary>Gets or sets from account.</summary>
        /// <value>From account.</value>
        public string FromAccount
        {
            [DebuggerStepThrough]
            get { return m_fromAccount; }
            [DebuggerStepThrough]
            set
            {
                m_fromAccount = value;
            }
        }

        /// <summary>Gets or sets the unique identifier.</summary>
        /// <value>The unique identifier.</value>
        public Guid Guid
        {
            get
            {
                // The identifier is created lazily in the same way as BudgetGuid. This getter
                // never returns Guid.Empty, so the key is always usable.
                if ( m_Guid == Guid.Empty )
                {
                    m_Guid = Guid.NewGuid();
                }

                return m_Guid;
            }
            [DebuggerStepThrough]
            set
            {
                // Assigning Guid.Empty means the next read, including a read through Key, gets a
                // newly created identifier.
                m_Guid = value;
            }
        }

        /// <summary>Gets or sets a value indicating whether [include note].</summary>
        /// <value>true if [include note], false if not.</value>
        public bool IncludeNote
        {
            [DebuggerStepThrough]
            get { return m_includeNote; }
            [DebuggerStepThrough]
            set
            {
                m_includeNote = value;
            }
        }


        /// <summary>Gets or sets a value indicating whether [include standard MSG].</summary>
        /// <value>true if [include standard MSG], false if not.</value>
        public bool IncludeStandardMsg
        {
            [DebuggerStepThrough]
            get { return m_includeStandardMsg; }
            [DebuggerStepThrough]
            set
            {
                m_includeStandardMsg = value;
            }
        }


        /// <summary>Gets or sets the note.</summary>
        /// <value>The note.</value>
        public string Note
        {
            [DebuggerStepThrough]
            get { return m_note; }
            [DebuggerStepThrough]
            set
            {
                m_note = value;
            }
        }


        /// <summary>Gets or sets a value indicating whether [send email].</summary>
        /// <value>true if [send email], false if not.</value>
        public bool SendEmail
        {
            [DebuggerStepThrough]
            get { return m_sendEmail; }
            [DebuggerStepThrough]
            set
            {
                m_sendEmail = value;
            }
        }


        /// <summary>Gets or sets the subject.</summary>
        /// <value>The subject.</value>
        public string Subject
        {
            [DebuggerStepThrough]
            get { return m_subject; }
            [DebuggerStepThrough]
            set
            {
                m_subject = value;
            }
        }

        /// <summary>Gets or sets to.</summary>
        /// <value>To.</value>
        public string To
        {
            [DebuggerStepThrough]
            get { return m_to; }
            [DebuggerStepThrough]
            set
            {
                m_to = value;
            }
        }

        /// <summary>Gets or sets to account.</summary>
        /// <value>To account.</value>
        public string ToAccount
        {
            [DebuggerStepThrough]
            get { return m_toAccount; }
            [DebuggerStepThrough]
            set
            {
                m_toAccount = value;
            }
        }

        /// <summary>Gets the group number for a given property name.</summary>
        /// <remarks>All known properties are in group zero.</remarks>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The group number, or -1 if the property is unknown.</returns>
        public override int GetGroupNumber( string propertyName )
        {
            // Every known property, including Revision, belongs to group 0, so loading that group
            // loads them all. Any other name returns -1.
            switch ( propertyName )
            {
                case "AlertNum" :
                case "AlertType" :
                case "Amount" :
                case "ApplyType" :
                case "Bcc" :
                case "BudgetGuid" :
                case "Cc" :
                case "ConditionType" :
                case "FromAccount" :
                case "Guid" :
                case "IncludeNote" :
                case "IncludeStandardMsg" :
                case "Note" :
                case "Revision" :
                case "SendEmail" :
                case "Subject" :
                case "To" :
                case "ToAccount" :
                    return 0;
            }
            return -1;
        }


        /// <summary>Returns whether or not the specified property has been loaded.</summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// true if this property has already been loaded, false otherwise.  False indicates that the property was not
        /// defined.
        /// </returns>
        public override bool IsPropertyLoaded( string propertyName )
        {
            // A result of -1 means this class does not know the property, so the base class
            // decides instead.
            int groupNumber = GetGroupNumber( propertyName );
            if ( groupNumber >= 0 )
            {
                // For a known property, the answer is whether its group has been loaded, since
                // properties are loaded by group and not one at a time.
                return HasGroupBeenLoaded( groupNumber );
            }

            return base.IsPropertyLoaded( propertyName );
        }

        /// <summary>Clones this object.</summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            // The base class creates the copy. This class adds no copying of its own for its
            // fields.
            AlertsDHO returnObject = ( AlertsDHO )base.Clone();
            return returnObject;
        }

    }
}
