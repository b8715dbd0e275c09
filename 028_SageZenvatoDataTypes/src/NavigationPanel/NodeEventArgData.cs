using System;

namespace Sage.Zenvato.DataTypes.NavigationPanel
{
    /// <summary>
    /// Define  what type of data accompanies an NodeClicked event
    /// </summary>
    public class NodeClickedArguments : EventArgs
    {       
        private Node m_node; // Indicate which node was clicked on.

        /// <summary>
        /// Starts false; a handler sets it to true to ask the raiser to stop the click.
        /// </summary>
        private bool m_canceled;

        /// <summary>
        /// Constructor
        /// </summary>
        public NodeClickedArguments() 
            : this( null )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">The node that was clicked on.</param>
        public NodeClickedArguments( Node node )
        {
            m_node = node;
            m_canceled = false;
    }

        /// <summary>
        /// The node that was clicked on. This is a convenience because the sender is provided.
        /// </summary>
        public Node Node
        {
            get { return m_node; }
            set { m_node = value; }
        }

        public bool Canceled
        {
            get { return m_canceled; }
            set { m_canceled = value; }
        }
    }

    /// <summary>
    /// Define what type of data accompanies an NodeTextChange event. Primarily for use by
    /// the Node class, this class is also used by the NodePanel forms to raise events that
    /// provide data about a node's text being changed.
    /// </summary>
    public class NodeTextChangeArguments : EventArgs
    {
        // Private Variables
        private Node m_node; // Indicate which node's text changed.
        private string m_oldValue; // The previous value.
        private string m_newValue; // The new value.
        
        // Default values
        public static readonly string DefaultValue = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public NodeTextChangeArguments()
            : this( null, DefaultValue, DefaultValue )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">The node whose text has changed.</param>
        /// <param name="oldValue">The old text.</param>
        /// <param name="newValue">The new text.</param>
        public NodeTextChangeArguments( Node node, string oldValue, string newValue )
        {
            // Old and new text are stored as given, including null.
            m_node = node;
            m_oldValue = oldValue;
            m_newValue = newValue;
        }

        /// <summary>
        /// The node from which the event originated. This is a convenience as
        /// the same value is provided via the sender object.
        /// </summary>
        public Node Node
        {
            get { return m_node; }
            set { m_node = value; }
        } 

        /// <summary>
        /// The old text of the node.
        /// </summary>
        public string OldValue
        {
            get { return m_oldValue; }
            set { m_oldValue = value; }
        }

        /// <summary>
        /// The new text of the node.
        /// </summary>
        public string NewValue
        {
            get { return m_newValue; }
            set { m_newValue = value; }
        } 
    }

    /// <summary>
    /// Define how an NodeValueChange event should be.
    /// </summary>
    public class NodeValueChangeArguments : EventArgs
    {
        // Private variables
        private Node m_node; // Indicate which node's value changed.
        private int m_oldValue; // The previous value.
        private int m_newValue; // The new value.

        // Default values
        public const int DefaultValue = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public NodeValueChangeArguments()
            : this( null, DefaultValue, DefaultValue )
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="node">The node whose value has changed.</param>
        /// <param name="oldValue">Theold value.</param>
        /// <param name="newValue">The new value.</param>
        public NodeValueChangeArguments( Node node, int oldValue, int newValue )
        {
            m_node = node;
            m_oldValue = oldValue;
            m_newValue = newValue;
        }


        /// <summary>
        /// The node from which this event originated. This is a convenience as
        /// the same value is provided via the sending object. 
        /// </summary>
        public Node Node
        {
            get { return m_node; }
            set { m_node = value; }
        } 

        /// <summary>
        /// The old value of the node.
        /// </summary>
        public int OldValue
        {
            get { return m_oldValue; }
            set { m_oldValue = value; }
        }

        /// <summary>
        /// The new value of the node.
        /// </summary>
        public int NewValue
        {
            get { return m_newValue; }
            set { m_newValue = value; }
        }
    }
}
