namespace MelmeNex.Services
{
    using System;
    using MelmeNex.Core;

    /// <summary>
    /// The data of a bubble action: which message to show, where (window, control, arrow corner,
    /// offsets, size) and when (initial delay), and how often it may be shown. The new advisor's
    /// counterpart of MelmeNex.Old.UI.BubbleActionData.
    /// </summary>
    [Serializable]
    public class BubbleActionData : ActionDataBase, IHasWindowIdentifier
    {
        public enum ArrowLocation
        {
            TopRight = 0,
            BottomRight = 1,
            BottomLeft = 2,
            TopLeft = 3,
            None = 4
        }

        private const uint SCHEMA_VERSION = 2;

        public BubbleActionData() : base()
        {
            this.Height = 100;
            this.Width = 100;
            this.MessageType = string.Empty;
        }

        /// <summary>
        /// Data written under another schema version is refused.
        /// </summary>
        public uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new MelmeNex.Shared.IncompatibleVersionException(this.Version);
            }
        }

        public Guid MessageID { get; set; }
        public string MessagePath { get; set; }
        public string AbsoluteMessagePath { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int XParentOffset { get; set; }
        public int YParentOffset { get; set; }
        public ArrowLocation ArrowCorner { get; set; }
        public bool ShowAgain { get; set; }
        public string MessageType { get; set; }
        public uint InitialDelay { get; set; }
        public WindowIdentifier WndID { get; set; }

        /// <summary>
        /// How many times the message may be shown by rules; null for no limit.
        /// </summary>
        public MessageDisplayLimit MessageDisplayLimit { get; set; }
    }

    /// <summary>
    /// A display limit: when the message is shown for the last allowed time, the rule variable
    /// named MaxLimitReachedFlag is set to true.
    /// </summary>
    [Serializable]
    public class MessageDisplayLimit
    {
        public int DisplayLimit { get; set; }

        public string MaxLimitReachedFlag { get; set; }
    }
}
