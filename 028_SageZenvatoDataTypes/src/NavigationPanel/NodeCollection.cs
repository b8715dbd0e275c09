using System.Collections.Generic;

namespace Sage.Zenvato.DataTypes.NavigationPanel
{
  /// <summary>
  /// Represents a collection of nodes.
  /// </summary>
  public class NodeCollection
  {
    // Collection of nodes
    private List<Node> m_nodes;

    // Parent of the collection
    private Node m_parent;

    /// <summary>
    /// Constructor
    /// </summary>
    public NodeCollection()
      : this( null )
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="parent">The parent node of this collection.</param>
    public NodeCollection( Node parent )
    {
      // Nodes added here get this parent assigned; a collection built with the default constructor
      // leaves added nodes with a null parent.
      m_parent = parent;
      m_nodes = new List<Node>();
    }

    /// <summary>
    /// The parent node of this collection.
    /// </summary>
    public Node Parent
    {
      get { return m_parent; }
    }

    /// <summary>
    /// Accessor.
    /// </summary>
    /// <param name="index">The index of the item requested.</param>
    /// <returns>The node stored in the collection at the specified index.</returns>
    public Node this[ int index ]
    {
      get
      {
        Node node = null;

        // An out-of-range index returns null rather than throwing.
        if ( ( index >= 0 ) && ( index < m_nodes.Count ) )
        {
          node = m_nodes[ index ];
        }

        return node;
      }
    }

    /// <summary>
    /// Adds the specified node to the collection.
    /// </summary>
    /// <param name="node">The node to add.</param>
    public void AddNode( Node node )
    {
      if ( node != null )
      {
        // The parent is overwritten even if the node already sits in another collection, which
        // keeps it listed there too.
        node.Parent = Parent;
        // Duplicates are allowed; the same node can be added twice.
        m_nodes.Add( node );
      }
    }

    /// <summary>
    /// Removes all nodes from the collection.
    /// </summary>
    public void RemoveAllNodes()
    {
      // Removed nodes keep their Parent reference.
      m_nodes.Clear();
    }

    /// <summary>
    /// Removes the specified node from the collection.
    /// </summary>
    /// <param name="node">The node to remove.</param>
    public void RemoveNode( Node node )
    {
      if ( node != null )
      {
        // Removes only the first occurrence, and a node not in the list is ignored.
        m_nodes.Remove( node );
      }
    }

    /// <summary>
    /// Removes the node at the specified index from the collection.
    /// </summary>
    /// <param name="index">The index of the node to remove.</param>
    public void RemoveNodeAt( int index )
    {
      // An out-of-range index is ignored silently.
      if ( ( index >= 0 ) && ( index < m_nodes.Count ) )
      {
        m_nodes.RemoveAt( index );
      }
    }
  }
}
