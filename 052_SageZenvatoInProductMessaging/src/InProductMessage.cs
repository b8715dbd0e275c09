using System;
using System.Linq;
using System.Xml.Serialization;

namespace Sage.Zenvato.InProductMessaging
{
    /// <summary>
    /// This class represents a simple object of information that needs to be communicated to the user. This is the data structure
    ///  of the messages that is sent by the web service or received from the local APIs.
    /// </summary>
    public class MessageReturn
    {
        /// <summary>
        /// The id for this message
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// The subject of the message.  
        /// Limits: 200 characters
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// The actual message text
        /// Limits: 4000 characters
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// The URL to follow for more information
        /// Limits: 2083 characters
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// The date at which the message is valid
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// The date the message is no longer valid
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// The severity of the message. 0 is low severity, 1 is important, 2 is critical
        /// </summary>
        public int Severity { get; set; }
        /// <summary>
        /// This is the category the message falls in. Ex. Marketing, Syncing, Payroll, etc
        /// </summary>
        public string Category { get; set; }

        public MessageReturn()
        {

        }

    }


    /// <summary>
    /// This class represents the message information that is presented to the user and kept in a local message queue. This includes
    /// additional flags for individual message states.
    /// </summary>
    public class InProductMessage : MessageReturn, System.IComparable<InProductMessage>
    {
        /// <summary>
        /// XmlSerializer needs a parameterless constructor to rebuild messages from the message
        /// list file.
        /// </summary>
        public InProductMessage()
        {

        }

        /// <summary>
        /// Constructor that takes a MessageReturn. Copies contents to our local IPM.
        /// </summary>
        /// <param name="myMessage">MessageReturn to copy contents from.</param>
        public InProductMessage(MessageReturn myMessage)
        {
            // Each property is copied by hand, so a property added to MessageReturn must also be
            // copied here. Read, Dismissed and Deleted start false.
            this.Id = myMessage.Id;
            this.Subject = myMessage.Subject;
            this.Text = myMessage.Text;
            this.URL = myMessage.URL;
            this.StartDate = myMessage.StartDate;
            this.EndDate = myMessage.EndDate;
            this.Severity = myMessage.Severity;
            this.Category = myMessage.Category;
        }


        /// <summary>
        /// Flag for whether the message has been read.
        /// </summary>
        public bool Read { get; set; }
        /// <summary>
        /// Flag for wether the message has been dismissed.
        /// </summary>
        public bool Dismissed { get; set; }
        /// <summary>
        /// Flag for whether the message has been previously deleted.
        /// </summary>
        public bool Deleted { get; set; }

        [XmlIgnore]
        private const string READ_STATUS = "Read";
        [XmlIgnore]
        private const string UNREAD_STATUS = "Unread";

        /// <summary>
        /// String to translate message read state.
        /// </summary>
        [XmlIgnore]
        public string Status
        {
            // Status is worked out from Read each time and is never written to the file.
            get
            {
                if (Read)
                    return READ_STATUS;
                else
                    return UNREAD_STATUS;
            }
        }

        /// <summary>
        /// Flag for whether the message is currently selected.
        /// </summary>
        [XmlIgnore]
        public bool Select
        {
            // Select is not serialized, so the selection is lost when the list is written and read
            // back.
            get;
            set;
        }

        #region IComparable<InProductMessage> Members

        /// <summary>
        /// This overried functions determines the relative rank of this message vs others, in order to determine which
        /// stays and which gets replaced.
        /// </summary>
        /// <param name="compareMessageReturn">The message to compare woith.</param>
        /// <returns>Relative rank values of zero, -1, 1.  0 = equal, -1 = Greater than and 1 = Less than other.</returns>
        public int CompareTo(InProductMessage compareMessageReturn)
        {
            // A null comparand counts as lower, so this message ranks ahead of it.
            if (compareMessageReturn == null)
            {
                return 1;
            }
            else
            {
                // A negative result sorts this message first. Higher Severity comes first; for
                // example, Severity 2 against 1 returns -1, so List.Sort puts critical messages at
                // the front.
                if (this.Severity > compareMessageReturn.Severity)
                {
                    return -1;
                }
                else if (this.Severity == compareMessageReturn.Severity)
                {
                    // For equal Severity, the later StartDate comes first.
                    if (this.StartDate.CompareTo(compareMessageReturn.StartDate) > 0)
                    {
                        return -1;
                    }
                    // Equal Severity and equal StartDate return 0. An earlier StartDate falls
                    // through to 1, as does lower Severity.
                    if (this.StartDate.CompareTo(compareMessageReturn.StartDate) == 0)
                    {
                        return 0;
                    }
                }
                return 1;
            }
        }

        #endregion
    }
}
