using System;
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Unfocused is declared last but has the value 0, so it is the enum's default.
	/// </summary>
	public enum PromptVisibilityStyle 
	{
        /// <summary>
        /// The prompt is always visible and will affect the uses of the Text property - NYI
        /// </summary>
		Always = 1,

        /// <summary>
        /// The prompt is always visible but will not affect the uses of the Text property - NYI
        /// </summary>
		Focused = 2,

        /// <summary>
        /// The prompt is only visible when the text box is no longer focused and there is no text - NYI
        /// </summary>
		Unfocused = 0,

        /// <summary>The prompt shows while the text box is empty (012's mapping dialogs).</summary>
        ShowWhenEmpty,

        /// <summary>The prompt shows until the text reaches its maximum length.</summary>
        UntilMaxLimit,

        /// <summary>The prompt shows while the text box is focused or hovered.</summary>
        FocusedOrHovered,
	}

    /// <summary>
    /// Event handler prototype for notifying application logic of tree node changes
    /// </summary>
    public delegate void NodeChangedEventHander( object sender, NodeChangedEventArgs e );

    /// <summary>
	/// Summary description for ISageTreeCtrl.
	/// </summary>
    public interface ISageTreeDataSource
    {
        /// <summary>
        /// To help minimize the interface for UIWebBrowser, this method has been added
        /// for "filling in" remaining SageTreeNodeInfo's fields for other methods that
        /// only need to return Tag values.
        /// </summary>
        /// <param name="node">istance to fill with source data</param>
        void                    GetNodeInfo( SageTreeNodeInfo node );

        /// <summary>
        /// To search under the currentNode in the direction provided, return the next node that has the searchText.  
        /// </summary>
        /// <param name="currentNode">The node from which to start searching. Set to NULL to search whole tree</param>
        /// <param name="searchText">The text to search for.</param>
        /// <param name="caseSensitive">True to make sure each character matches casing.</param>
        /// <returns>The next node that contains the search text.</returns>
        SageTreeNodeInfo        FindNextNodeWithText( SageTreeNodeInfo currentNode, string searchText, bool caseSensitive );

        /// <summary>
        /// To get the parent of this node.
        /// </summary>
        /// <param name="currentNode">Used as a reference node to find the next potential node from.</param>
        /// <returns>The parentNode or NULL if not found.</returns>
        SageTreeNodeInfo        GetParentNode( SageTreeNodeInfo currentNode );

        /// <summary>
        /// Find the next sibling node.
        /// </summary>
        /// <param name="currentNode">Used as a reference node to find the next potential node from.</param>
        /// <returns>The sibling node with same parent and wrap at end or NULL if not found.</returns>
        SageTreeNodeInfo        GetNextSiblingNode( SageTreeNodeInfo currentNode );

        /// <summary>
        /// Find the previous sibling node.
        /// </summary>
        /// <param name="currentNode">Used as a reference node to find the next potential node from.</param>
        /// <returns>The sibling node with same parent and wrap at end or NULL if not found.</returns>
        SageTreeNodeInfo        GetPreviousSiblingNode( SageTreeNodeInfo currentNode );

        /// <summary>
        /// Find the first child of this node.
        /// </summary>
        /// <param name="currentNode">Parent whose child node we want to find. Root node if NULL </param>
        /// <returns>First child node or NULL if not found.</returns>
        SageTreeNodeInfo        GetFirstChildNode( SageTreeNodeInfo currentNode );

        /// <summary>
        /// To search within the tree using predefined orders
        /// </summary>
        /// <param name="currentNode">Root point or node from which to start traversing. NULL means to start from the root. </param>
        /// <param name="traversalOrder">tree traversal enum values</param>
        /// <returns>null at the end of the tree search</returns>
        SageTreeNodeInfo        Traverse( SageTreeNodeInfo currentNode, TreeTraversalOrder traversalOrder );

        /// <summary>
        /// Re/Sorts all root nodes and their child nodes
        /// </summary>
        /// <param name="sortIndex"></param>
        /// <param name="sortDir"></param>
        void                    Sort( int sortIndex, PropertySortDirection sortDir );

        /// <summary>
        /// sortable view of this data source
        /// </summary>
        int                     SortableColumnCount { get; }

        /// <summary>
        /// To determine rootNodes
        /// </summary>
        int                     RootNodeCount { get; }

        ///<summary>
        /// Searches for rows in the table based on a value match
        /// could return multiple results
        /// </summary>
        ///<param name="value">string value to search for</param>
        ///<param name="allowPartialMatch">true to allow for partial match</param>
        ///<param name="caseSensitive">true if seach should be case sensitive</param>
        int[] findNode (string value, bool allowPartialMatch, bool caseSensitive);

        /// <summary>
        /// Used to request the "full value" of an individual cell for UI-React "QueryCellValue" event.
        /// "Full value" means the data we would want to use for a tool tip or for populating an
        /// editor that could be larger than the maximum displayed.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        string GetFullValue(SageTreeNodeInfo node);

        /// <summary>
        /// Raised when the data source has been updated.
        /// </summary>
        event System.EventHandler Updated;
    }
} /* Sage.DALRONO.ACS.Framework.UI.Controls */
