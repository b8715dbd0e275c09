using System;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Information providedd by a NodeChanged event.
    /// </summary>
    public class NodeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Denotes the entity that caused the NodeChanged event.
        /// </summary>
        public enum ChangeSourceType
        {
            /// <summary>
            /// The source is undefined.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// The source is the keybord.
            /// </summary>
            Keyboard = 1,

            /// <summary>
            /// The source is the mouse.
            /// </summary>
            MouseClick = 2,

            /// <summary>
            /// The user confirmed the node (double-click or Enter).
            /// </summary>
            NavigationBack = 3
        }

        // members
        private SageTreeNodeInfo m_oldNode;
        /// <summary>
        /// The old and new nodes may each be null, for example when nothing was selected before or
        /// after the change.
        /// </summary>
        private SageTreeNodeInfo m_newNode;
        /// <summary>
        /// Unknown (0) is the default value when no source is given.
        /// </summary>
        private ChangeSourceType m_changeSource;

        /// <summary>
        /// Initializes the object with the old and new nodes.
        /// </summary>
        /// <param name="oldNode">The previously selected node (could be null).</param>
        /// <param name="newNode">The selected node (could be null).</param>
        /// <param name="changeSource">The entity that caused the changw.</param>
        public NodeChangedEventArgs(SageTreeNodeInfo oldNode, SageTreeNodeInfo newNode, ChangeSourceType changeSource)
        {
            m_oldNode = oldNode;
            m_newNode = newNode;
            m_changeSource = changeSource;
        }

        /// <summary>
        /// The old (previoulsy selected) node.
        /// </summary>
        public SageTreeNodeInfo OldNode
        {
            get { return m_oldNode; }
        }

        /// <summary>
        /// The new (selected) node.
        /// </summary>
        public SageTreeNodeInfo NewNode
        {
            get { return m_newNode; }
        }

        /// <summary>
        /// The object that caused the selection.
        /// </summary>
        public ChangeSourceType ChangeSource
        {
            get { return m_changeSource; }
        }
    }
}
