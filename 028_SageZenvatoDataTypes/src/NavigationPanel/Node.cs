namespace Sage.Zenvato.DataTypes.NavigationPanel
{
  /// <summary>
  /// This class represents a node object used within the navigation panel's treeview control.
  /// </summary>
  public class Node
  {
    /// <summary>
    /// A new node always gets an empty child collection, so Children is not null unless a caller
    /// sets it to null.
    /// </summary>
    private NodeCollection m_children;
    private Node m_parent;
    private string m_text;
    private int m_value;

    // private variable for userdata. This is a general purpose object that the 
    // applications can associate a maximum of one object with a particular node.
    private object m_userdata;

    // Default values
    public const string DefaultText = "Default Node Text";
    public const int DefaultValue = 0;

    /// <summary>
    /// Default constructor
    /// </summary>
    public Node()
      : this( DefaultText, DefaultValue )
    {
    }


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="text">The text for this node</param>
    /// <param name="value">The value for this node</param>
    public Node( string text, int value )
    {
      m_value = value;
      m_text = text;
      m_children = new NodeCollection();
      m_parent = null;
    }

    /// <summary>
    /// The collection of this node's children.
    /// </summary>
    public NodeCollection Children
    {
      get { return m_children; }
      set { m_children = value; }
    }

    /// <summary>
    /// The parent of this node.
    /// </summary>
    public Node Parent
    {
      get { return m_parent; }
      set { m_parent = value; }
    }

    /// <summary>
    /// The text associated with this node.
    /// </summary>
    public string Text
    {
      get
      {
        return m_text;
      }

      set
      {
        // No events are raised when the new text equals the old one, including null to null.
        if ( m_text != value )
        {
          // Build arguments describing the event.
          NodeTextChangeArguments args = new NodeTextChangeArguments( this, m_text, value );

          // Notify of the pending change.
          OnTextChanging( args );

          // Allow the change to occur.
          m_text = value;

          // Notify of the change.
          OnTextChanged( args );
        }
      }
    }

    /// <summary>
    /// The value associated with this node.
    /// </summary>
    public int Value
    {
      get
      {
        return m_value;
      }

      set
      {
        // As with Text, setting the current value raises no events.
        if ( m_value != value )
        {
          // Build arguments describing the event.
          NodeValueChangeArguments args = new NodeValueChangeArguments( this, m_value, value );

          // Notify of the pending change.
          OnValueChanging( args );

          // Allow the change to occur.
          m_value = value;

          // Notify of the change.
          OnValueChanged( args );
        }
      }
    }

    /// <summary>
    /// A general purpose object the application associates with this node.
    /// </summary>
    public object Userdata
    {
      get { return m_userdata; }
      set { m_userdata = value; }
    }

    /// <summary>
    /// Called when the node's text changes.
    /// </summary>
    /// <param name="args">Additional data regarding the change.</param>
    protected virtual void OnTextChanged( NodeTextChangeArguments args )
    {
      // Derived classes that override these must call the base method, or subscribed handlers are
      // never raised.
      FireTextChanged( args );
    }

    /// <summary>
    /// Called when the node's text is about to change.
    /// </summary>
    /// <param name="args">Additional data regarding the change.</param>
    protected virtual void OnTextChanging( NodeTextChangeArguments args )
    {
      FireTextChanging( args );
    }

    /// <summary>
    /// Called when the node's value changes.
    /// </summary>
    /// <param name="args">Additional data regarding the change.</param>
    protected virtual void OnValueChanged( NodeValueChangeArguments args )
    {
      FireValueChanged( args );
    }

    /// <summary>
    /// Called when the node's value is changing.
    /// </summary>
    /// <param name="args">Additional data regarding the change.</param>
    protected virtual void OnValueChanging( NodeValueChangeArguments args )
    {
      FireValueChanging( args );
    }

    /// <summary>
    /// Raised when the node's text changes.
    /// </summary>
    public event NodeTextChangeDelegate TextChanged;

    /// <summary>
    /// Raised when the node's text is changing.
    /// </summary>
    public event NodeTextChangeDelegate TextChanging;

    /// <summary>
    /// Raised when the node's value changes.
    /// </summary>
    public event NodeValueChangeDelegate ValueChanged;

    /// <summary>
    /// Raised when the node's value is changing.
    /// </summary>
    public event NodeValueChangeDelegate ValueChanging;

    /// <summary>
    /// Raises the TextChanged event.
    /// </summary>
    /// <param name="args">Additional data regarding the event.</param>
    private void FireTextChanged( NodeTextChangeArguments args )
    {
      // The null check guards against raising an event with no subscribers; handlers receive only
      // the arguments object, with no sender.
      if ( TextChanged != null )
      {
        TextChanged( args );
      }
    }

    /// <summary>
    /// Raises the TextChanging event.
    /// </summary>
    /// <param name="args">Additional data regarding the event.</param>
    private void FireTextChanging( NodeTextChangeArguments args )
    {
      if ( TextChanging != null )
      {
        TextChanging( args );
      }
    }

    /// <summary>
    /// Raises the ValueChanged event.
    /// </summary>
    /// <param name="args">Additional data regarding the event.</param>
    private void FireValueChanged( NodeValueChangeArguments args )
    {
      if ( ValueChanged != null )
      {
        ValueChanged( args );
      }
    }

    /// <summary>
    /// Raises the ValueChanging event.
    /// </summary>
    /// <param name="args">Additional data regarding the event.</param>
    private void FireValueChanging( NodeValueChangeArguments args )
    {
      if ( ValueChanging != null )
      {
        ValueChanging( args );
      }
    }
  }
}
