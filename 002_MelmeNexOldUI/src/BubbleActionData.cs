namespace MelmeNex.Old.UI
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    using MelmeNex.Old.Interfaces;
    using MelmeNex.Old.Utilities;

    /// <summary>
    /// Schema Data Object for BubbleActionService
    /// </summary>
    [Serializable]
    public class BubbleActionData : ActionDataBase, IHasWindowIdentifier
    {
        #region Enums
        /// <summary>
        /// Arrow Location Type
        /// </summary>
        public enum ArrowLocation
        {
            /// <summary>
            /// Message's Arrow position is on the TopRight corner
            /// </summary>
            TopRight = 0,

            /// <summary>
            /// Message's Arrow position is on the BottomRight corner
            /// </summary>
            BottomRight = 1,

            /// <summary>
            /// Message's Arrow position is on the BottomLeft corner
            /// </summary>
            BottomLeft = 2,

            /// <summary>
            /// Message's Arrow position is on the TopLeft corner
            /// </summary>
            TopLeft = 3,

            /// <summary>
            /// Message doesnt' have an arrow position or it's position is ignored
            /// </summary>
            None = 4
        }
        #endregion Enums

        #region Private Memebers
        /// <summary>
        /// Incremented whenever the serialized layout changes; data written under any other version
        /// is refused by the Version setter.
        /// </summary>
        private const uint SCHEMA_VERSION = 2;        
        #endregion Private Memebers

        #region Public Members

        /// <summary>
        /// Schema version of the BubbleActionData
        /// </summary>
        public uint Version
        {
            get
            {
                return SCHEMA_VERSION;
            }
            // The setter exists so XmlSerializer writes and reads Version. Any value other than
            // SCHEMA_VERSION throws, so XML from another schema version fails to deserialize
            // instead of loading with wrong fields.
            set
            {
                if (value != SCHEMA_VERSION)
                {
                    // The exception carries this.Version, the expected version, not the rejected
                    // value.
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Unique ID for the Message
        /// </summary>
        public Guid MessageID { get; set; }        

        /// <summary>
        /// Path of the AdvisorMessage to display
        /// </summary>
        public string MessagePath { get; set; }

        /// <summary>
        /// (internal only) the absolute path of the message
        /// </summary>
        public string AbsoluteMessagePath { get; set; }

        /// <summary>
        /// Gets/Sets Height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets/Sets Width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or Sets XParentOffset
        /// </summary>
        public int XParentOffset { get; set; }

        /// <summary>
        /// Gets or Sets YParentOffset
        /// </summary>
        public int YParentOffset { get; set; }

        /// <summary>
        /// Gets Or Sets the arrow corner
        /// </summary>
        public ArrowLocation ArrowCorner { get; set; }

        /// <summary>
        /// Tells if the AdvisorMessage should show always or not
        /// </summary>
        public bool ShowAgain { get; set; }

        /// <summary>
        /// Message Classification        
        /// </summary>
        public string MessageType { get; set; }

        /// <summary>
        /// Gets/sets the initial delay
        /// </summary>
        public uint InitialDelay { get; set; }       

        #endregion Public Members
        /// <summary>
        /// Constructor for BubbleActionData.
        /// </summary>
        public BubbleActionData() : base()
        {           
            // A bubble created without explicit size defaults to 100 by 100; deserialization
            // overwrites these only when the XML supplies the elements.
            this.Height = 100;
            this.Width = 100;
            // MessageType starts empty rather than null so callers can compare it without a null
            // check.
            this.MessageType = string.Empty;
        }
        /// <summary>
        /// Constructor with window identifier and message path
        /// </summary>
        /// <param name="wndID"></param>
        /// <param name="htmlContent"></param>
        public BubbleActionData(WindowIdentifier wndID, string htmlContent)
            : this()
        {
            // WndID is stored by reference, so later edits through the service also change the
            // caller's identifier.
            this.WndID = wndID;
            this.MessagePath = htmlContent;
        }

        /// <summary>
        /// Gets/Sets WndID
        /// </summary>
        public WindowIdentifier WndID
        {
            get;
            set;
        }
    }
}
