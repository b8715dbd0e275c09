using System.Collections.Generic;

namespace Sage.Zenvato.DataTypes.NavigationPanel
{
  /// <summary>
  /// This is a class to make it easier to create node structures (defined in AppNavigationInfo)
  /// rather than try to string together the nodes with object-specific code
  /// Format this the way AppNavigationInfo_SharedData did in Visual Basic
  /// </summary>
  public class NodeDefinition
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public NodeDefinition()
    {
      // A definition starts enabled, available, collapsed and with no children; Userdata stays
      // null.
      m_value = 0;
      m_text = string.Empty;
      m_enabled = true;
      m_available = true;
      m_childrenExpanded = false;
      m_children = new List<NodeDefinition>();
      m_parent = null;
    }

    /// <summary>
    /// The ID for this node
    /// </summary>
    public int  Value
    {
      get { return m_value; }
      set { m_value = value; }
    }

    /// <summary>
    /// The custom data for this node
    /// </summary>
    public object Userdata
    {
      get { return m_userdata; }
      set { m_userdata = value; }
    }

    /// <summary>
    /// The label for this node
    /// </summary>
    public string Text
    {
      get { return m_text; }
      set { m_text = value; } 
    }

    /// <summary>
    /// Whether this node is enabled
    /// </summary>
    public bool Enabled
    {
      get { return m_enabled; }
      set { m_enabled = value; }
    }

    /// <summary>
    /// Whether this node's children should be expanded or collapsed
    /// </summary>
    public bool ChildrenExpanded
    {
        get { return m_childrenExpanded; }
        set { m_childrenExpanded = value; }
    }

    /// <summary>
    /// Whether this node is available to the current user
    /// </summary>
    public bool Available
    {
      get { return m_available; }
      set { m_available = value; }
    }

    /// <summary>
    /// The collection of children for this node
    /// </summary>
    public List<NodeDefinition> Children
    {
      // Adding a child here does not set that child's Parent; callers must link both directions
      // themselves.
      get { return m_children; }
      set { m_children = value; }
    }

    /// <summary>
    /// This node's parent
    /// </summary>
    public NodeDefinition Parent
    {
      get { return m_parent; }
      set { m_parent = value; }
    }

    private int m_value;
    private string m_text;
    private bool m_enabled;
    private bool m_childrenExpanded;
    private bool m_available;
    private object m_userdata;
    private List<NodeDefinition> m_children;
    private NodeDefinition m_parent;

  }
}
