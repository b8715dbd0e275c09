/*
 * A FlowLayoutPanel that hosts NodeView trees and offers lookup, selection, expand/collapse,
 * enabling and hiding, all keyed by a node's integer Value. It creates a NavigationListController
 * passing itself. Building and inserting nodes are delegated to that controller, and its Nodes
 * list serves as the root of every search. Lookups walk the tree depth-first and stop at the first
 * Value match. Selection raises NodeSelected before any state changes, so a handler can cancel it.
 * Next/previous selection walks the sibling LinkedLists and parent links to find the neighbouring
 * node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Sage.Zenvato.DataTypes.NavigationPanel;
using System.Drawing;

namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    
    [DesignTimeVisible(true)]
    public class NavigationListView : FlowLayoutPanel
    {
        private NavigationListController m_controller;

        public event NodeClickedDelegate NodeSelected;
        public event NodeClickedDelegate TextClicked;
        public event NodeClickedDelegate IconClicked;
        /// <summary>
        /// The only node this view treats as selected; SelectNode updates it and clears the
        /// Selected flag of the previous node.
        /// </summary>
        private NodeView m_currentSelectedNode = null;

        /// <summary>
        /// Subtracted from the panel width when sizing nodes, leaving room for a vertical
        /// scrollbar.
        /// </summary>
        public const int ScrollBarWidth = 18;

        public NavigationListView()
        {
            m_controller = new NavigationListController(this);
        }

        protected NavigationListController Controller 
        { 
            get 
            { 
                return m_controller; 
            } 
            set 
            { 
                m_controller = value; 
            } 
        }

        public NodeView SelectedNode 
        { 
            get 
            { 
                return m_currentSelectedNode;
            } 
        }

        public NavigationMode CurrentNavigationMode 
        {  
            get 
            { 
                return Controller.CurrentNavigationMode;
            } 
            set 
            { 
                Controller.CurrentNavigationMode = value;
            } 
        }

        public void SetListFromDefinition(NavigationListDefinition listDef)
        {
            Controller.CreateNodeList(listDef);
        }

        /// <summary>
        /// An unknown afterNodeValue is ignored. The lookup returns the LinkedListNode inside the
        /// sibling list that holds the match, so the controller receives a position in the correct
        /// list.
        /// </summary>
        public void InsertNodeFromDefinition(int afterNodeValue, NavigationListDefinition listDef, NodeDefinition nodeDef, int level)
        {
            LinkedListNode<NodeView> node = SearchTreeForLinkedListNode(Controller.Nodes, afterNodeValue);
            if (node != null)
            {
                Controller.InsertNodeFromDefinition(node, listDef, nodeDef, level);
            }
        }

        public void AddNodeFromDefinition(int parentNodeValue, NavigationListDefinition listDef, NodeDefinition nodeDef, int level)
        {
            LinkedListNode<NodeView> node = SearchTreeForLinkedListNode(Controller.Nodes, parentNodeValue);
            if (node != null)
            {
                Controller.AddNodeFromDefinition(node, listDef, nodeDef, level);
            }
        }

        /// <summary>
        /// Only the nodes of the given list are added, in list order; each gets a minimum width
        /// taken from the panel width at that moment and a minimum height of 16.
        /// </summary>
        public void SetNodesOnPanel(LinkedList<NodeView> nodeList)
        {
            foreach (NodeView node in nodeList)
            {
                node.MinimumSize = new Size(Width - ScrollBarWidth, 16);
                node.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                node.TabStop = false;
                this.TabStop = false;
                Controls.Add(node);
            }
        }

        /// <summary>
        /// The new node goes into the same control collection as afterNode, which is the panel
        /// itself for a top-level node. Add appends it, then SetChildIndex moves it just after
        /// afterNode. For example, with afterNode at index 2 of 5 controls, afterIndex is 3; the
        /// node is added at index 5 and moved to 3.
        /// </summary>
        public void InsertNodeOnPanel(NodeView afterNode, NodeView node)
        {
            Control.ControlCollection targetCollection;

            if (afterNode.Parent == null)
            {
                targetCollection = this.Controls;
            }
            else
            {
                targetCollection = afterNode.Parent.Controls;
            }

            node.MinimumSize = new Size(Width - ScrollBarWidth, 16);
            node.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // If afterNode is not in the collection, IndexOf returns -1 and the new node is moved
            // to the front.
            int afterIndex = targetCollection.IndexOf(afterNode) + 1;
            targetCollection.Add(node);
            targetCollection.SetChildIndex(targetCollection[targetCollection.Count - 1], afterIndex);
            
        }

        public void EnableNode(int value, bool enabled)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                // A node that is not Available cannot be enabled, whatever is requested.
                node.NodeEnabled = (enabled && node.Available);
            }
        }

        public void RenameNode(int value, string newName)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                node.NodeText = newName;
                node.Refresh();
            }
        }

        /// <summary>
        /// The node is only hidden, disabled and marked unavailable; it stays in the tree and
        /// FindNode still returns it.
        /// </summary>
        public void DeleteNode(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                node.Visible = false;
                node.NodeEnabled = false;
                node.Available = false;
            }
        }

        /// <summary>
        /// The child is dropped from both the root list and the parent's Children.
        /// LinkedList.Remove returns false rather than throwing when the node is absent, so
        /// removing from the list that lacks it is harmless.
        /// </summary>
        public void RemoveNode(int parentNodeValue, int childNodeValue)
        {
            NodeView child = FindNode(childNodeValue);
            NodeView parent = FindNode(parentNodeValue);

            if (child != null && parent != null)
            {
                Controller.Nodes.Remove(child);
                parent.Children.Remove(child);
            }
        }

        public void CollapseNodesChildren(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                SetNodesChildrenExpandedStatus(node, false);
            }
        }

        public void DisableNode(int value)
        {
            EnableNode(value, false);
        }

        public void EnableNode(int value)
        {
            EnableNode(value, true);
        }

        public void ExpandNodesChildren(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                SetNodesChildrenExpandedStatus(node, true);                
            }
        }
        
        /// <summary>
        /// Climbs to the root ancestor and expands only that root's children. For C under B under
        /// A, current ends at A. For a root node, current stays null and the helper ignores it.
        /// </summary>
        public void ExpandNodesParents(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                NodeView current = node.NodeParent;
                NodeView parent = node;

                while (parent.NodeParent != null)
                {
                    current = parent.NodeParent;
                    parent = current;
                }

                SetNodesChildrenExpandedStatus(current, true);      
            }
        }

        public NodeView FindNode(int value)
        {
            return SearchTree(Controller.Nodes, value);
        }

        public void HideNode(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                node.Available = false;
            }
        }

        public void SelectPreviousNode()
        {
            // Does nothing when no node is selected yet.
            NodeView node = SelectedNode == null ? null : FindPreviousNode(SelectedNode);

            if (node != null)
            {
                SelectNode(node);
            }
        }

        public void SelectNextNode()
        {
            NodeView node = SelectedNode == null ? null : FindNextNode(SelectedNode);

            if (node != null)
            {
                // Next navigation forces the found node enabled so SelectNode's enabled check
                // passes; previous navigation does not, and relies on its search skipping disabled
                // nodes.
                node.NodeEnabled = true;
                SelectNode(node);
            }
        }

        public void SelectNode(NodeView node)
        {
            // Disabled or unavailable nodes are refused silently. The event fires before any state
            // change, so a cancel leaves selection, expansion and scrolling untouched.
            if (node != null && node.NodeEnabled && node.Available)
            {
                NodeClickedArguments selectionArgs = new NodeClickedArguments(node.Node);

                OnNodeSelected(selectionArgs);
                if (selectionArgs.Canceled == false)
                {
                    node.ExpandParents();
                    node.Selected = true;
                    SetNodesChildrenExpandedStatus(node, true);
                    // Reselecting the current node keeps it selected instead of clearing it.
                    if (m_currentSelectedNode != null && (m_currentSelectedNode != node))
                    {
                        m_currentSelectedNode.Selected = false;
                    }
                    m_currentSelectedNode = node; 
                    
                    this.ScrollControlIntoView(SelectedNode);
                }
            }
        }

        public bool SelectNode(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                SelectNode(node);
            }
            
            // Reports only whether a node with that Value exists, not whether the selection went
            // through; it may have been refused or canceled.
            return node != null;
        }

        public void ShowNode(int value)
        {
            NodeView node = FindNode(value);
            
            if (node != null)
            {
                node.Available = true;
            }
        }

        public void ToggleNodesChildrenExpandedStatus(int value)
        {
            NodeView node = FindNode(value);

            if (node != null)
            {
                SetNodesChildrenExpandedStatus(node, !node.ChildrenExpanded);
            }
        }

        public void NodeTextWasClicked(NodeClickedArguments args)
        {
            OnTextClicked(args);
        }

        public void NodeIconWasClicked(NodeClickedArguments args)
        {
            OnIconClicked(args);
        }

        /// <summary>
        /// Virtual so a subclass can intercept selection; the base version just raises
        /// NodeSelected.
        /// </summary>
        protected virtual void OnNodeSelected(NodeClickedArguments args)
        {
            FireNodeSelected(args);
        }

        protected virtual void OnTextClicked(NodeClickedArguments args)
        {
            FireTextClicked(args);
        }

        protected virtual void OnIconClicked(NodeClickedArguments args)
        {
            FireIconClicked(args);
        }

        /// <summary>
        /// Pre-order depth-first search: each node is tested before its children, and its children
        /// before its later siblings. With duplicate Values the first one met in that order wins,
        /// and null entries are skipped.
        /// </summary>
        private NodeView SearchTree(LinkedList<NodeView> nodeTree, int value)
        {
            NodeView foundNode = null;
            int i = 0;

            foreach (NodeView node in nodeTree)
            {
                if (node != null)
                {
                    if (node.Value == value)
                    {
                        foundNode = node;
                        break;
                    }
                    else
                    {
                        foundNode = SearchTree(node.Children, value);
                        if (foundNode != null)
                        {
                            break;
                        }
                    }
                }
                i++;
            }

            return foundNode;
        }

        /// <summary>
        /// Same traversal as SearchTree, but returns the LinkedListNode from the list that actually
        /// holds the match. nodeTree.Find rescans that list linearly for the first equal element.
        /// </summary>
        private LinkedListNode<NodeView> SearchTreeForLinkedListNode(LinkedList<NodeView> nodeTree, int value)
        {
            LinkedListNode<NodeView> foundNode = null;
            int i = 0;

            foreach (NodeView node in nodeTree)
            {
                if (node != null)
                {
                    if (node.Value == value)
                    {
                        foundNode = nodeTree.Find(node);
                        break;
                    }
                    else
                    {
                        foundNode = SearchTreeForLinkedListNode(node.Children, value);
                        if (foundNode != null)
                        {
                            break;
                        }
                    }
                }
                i++;
            }

            return foundNode;
        }

        /// <summary>
        /// Tolerates null so callers such as ExpandNodesParents can pass a missing ancestor.
        /// </summary>
        private void SetNodesChildrenExpandedStatus(NodeView node, bool status)
        {
            if (node != null)
            {
                node.ChildrenExpanded = status;
            }
        }

        private void FireNodeSelected(NodeClickedArguments args)
        {
            // The null check avoids invoking the event when nobody has subscribed; the same
            // pattern applies to the two methods below.
            if (NodeSelected != null)
            {
                NodeSelected(args);
            }
        }

        private void FireTextClicked(NodeClickedArguments args)
        {
            if (TextClicked != null)
            {
                TextClicked(args);
            }
        }

        private void FireIconClicked(NodeClickedArguments args)
        {
            if (IconClicked != null)
            {
                IconClicked(args);
            }
        }

        /// <summary>
        /// Starting at the candidate's own position, returns the first Visible node among it and
        /// its later siblings. Returns null if none is visible or the candidate is not found in its
        /// parent's list. Visibility is the only test here; Available and NodeEnabled are not
        /// checked.
        /// </summary>
        private NodeView FindNextAvailableNode(NodeView candidateNode)
        {
            for (LinkedListNode<NodeView> nextNode = FindLinkedListNode(candidateNode); nextNode != null; nextNode = nextNode.Next)
            {
                if (nextNode.Value.Visible == true)
                {
                    return nextNode.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Children are considered only when they are expanded. Scanning from the first child
        /// already covers the later ones, so in effect this returns the first visible child.
        /// </summary>
        private NodeView FindNextAvailableChildNode(NodeView candidateNode)
        {
            if (candidateNode.ChildrenExpanded)
            {
                foreach (NodeView childNode in candidateNode.Children)
                {
                    NodeView next = FindNextAvailableNode(childNode);
                    if (next != null && next.Visible == true)
                    {
                        return next;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Order of preference: the first visible child if expanded, then a later visible sibling,
        /// then a later visible sibling of each ancestor in turn. For roots A with children A1 and
        /// A2, followed by root B, moving on from A2 finds no children and no sibling after A2, so
        /// it takes B from the root list.
        /// </summary>
        private NodeView FindNextNode(NodeView currentNode)
        {
            NodeView activeNode = currentNode;
            NodeView nextNode = null;

            nextNode = FindNextAvailableChildNode(currentNode);

            if (nextNode != null)
            {
                return nextNode;
            }

            while (nextNode == null && activeNode != null)
            {
                LinkedList<NodeView> parentList;

                if (activeNode.NodeParent == null)
                {
                    parentList = m_controller.Nodes;
                }
                else
                {
                    parentList = currentNode.NodeParent.Children;
                }

                LinkedListNode<NodeView> activeNodeLinkedListNode = parentList.Find(activeNode);
                
                if (activeNodeLinkedListNode != null && activeNodeLinkedListNode.Next != null)
                {
                    nextNode = FindNextAvailableNode(activeNodeLinkedListNode.Next.Value);     
                }
                
                // No later sibling found: a root-level node ends the search here, otherwise the
                // search moves to the siblings after its parent.
                if (nextNode == null)
                {
                    if (activeNode.NodeParent == null)
                    {
                        activeNodeLinkedListNode = m_controller.Nodes.Find(activeNode);
                        if (activeNodeLinkedListNode != null && activeNodeLinkedListNode.Next != null)
                        {
                            return FindNextAvailableNode(activeNodeLinkedListNode.Next.Value);
                        }
                        else
                        {
                            return null;
                        }
                    }


                    // Siblings of the parent live in the grandparent's Children, or in the root
                    // list when the parent is itself a root.
                    LinkedList<NodeView> grandParentList;

                    if (activeNode.NodeParent.NodeParent == null)
                    {
                        grandParentList = m_controller.Nodes;
                    }
                    else
                    {
                        grandParentList = activeNode.NodeParent.NodeParent.Children;
                    }

                    activeNodeLinkedListNode = grandParentList.Find(activeNode.NodeParent);

                    if (activeNodeLinkedListNode != null && activeNodeLinkedListNode.Next != null)
                    {
                        nextNode = FindNextAvailableNode(activeNodeLinkedListNode.Next.Value);
                    }
                    
                    // Still nothing, so the loop climbs one level and repeats the same sibling
                    // search from the parent.
                    if (nextNode == null)
                    {
                        activeNode = activeNode.NodeParent;    
                    }
                    
                    continue;
                }
                break;
            }

            return nextNode;
        }

        /// <summary>
        /// Returns null when the node is not in the list its parent link points to.
        /// </summary>
        private LinkedListNode<NodeView> FindLinkedListNode(NodeView node)
        {
            LinkedList<NodeView> parentList = FindParentList(node);

            if (parentList != null)
            {
                return parentList.Find(node);
            }
            else
            {
                return null;
            }
        }

        private LinkedList<NodeView> FindParentList(NodeView node)
        {
            LinkedList<NodeView> parentList;

            if (node.NodeParent == null)
            {
                parentList = m_controller.Nodes;
            }
            else
            {
                parentList = node.NodeParent.Children;
            }

            return parentList;
        }
        
        /// <summary>
        /// Unlike the forward search, this one requires Available and NodeEnabled rather than
        /// Visible. An unusable candidate falls back to searching the siblings before it.
        /// </summary>
        private NodeView FindPreviousAvailableNode(NodeView candidateNode)
        {
            if (candidateNode.Available && candidateNode.NodeEnabled)
            {
                return candidateNode;
            }

            return FindPreviousAvailableChildNode(candidateNode);
        }

        /// <summary>
        /// Walks backward from the candidate to the first earlier sibling that is available and
        /// enabled. If that sibling has children, the result is its deepest last descendant, which
        /// is the node shown just above the candidate. For siblings X (children X1, X2 with child
        /// X2a) then Y, stepping back from Y lands on X2a. Returns null when no earlier sibling
        /// qualifies.
        /// </summary>
        private NodeView FindPreviousAvailableChildNode(NodeView candidateNode)
        {
            LinkedList<NodeView> nodeParentList;

            if (candidateNode.NodeParent == null)
            {
                nodeParentList = m_controller.Nodes;
            }
            else
            {
                nodeParentList = candidateNode.NodeParent.Children;
            }

            for (LinkedListNode<NodeView> activeNode = nodeParentList.Find(candidateNode); activeNode != null; activeNode = activeNode.Previous)
            {
                if (activeNode.Previous != null && 
                    ((activeNode.Previous.Value.Available == true) && 
                     (activeNode.Previous.Value.NodeEnabled == true)))
                {
                    if (activeNode.Previous.Value.Children.Count > 0)
                    {
                        NodeView parentNode = activeNode.Previous.Value.Children.Last.Value;
                        while (parentNode.Children.Count > 0)
                        {
                            parentNode = parentNode.Children.Last.Value;
                        }

                        NodeView foundNode = FindPreviousAvailableNode(parentNode);
                        // If the deepest descendant is unusable, the search moves up to the last
                        // child of each higher level. Once the parent is a root, that root is
                        // returned as it stands.
                        while (foundNode == null && parentNode.NodeParent != null )
                        {
                            if (parentNode.NodeParent.NodeParent == null)
                            {
                                return parentNode.NodeParent;
                            }

                            LinkedList<NodeView> cousinNodes = parentNode.NodeParent.NodeParent.Children;

                            foundNode = FindPreviousAvailableNode(cousinNodes.Last.Value);
                            parentNode = cousinNodes.Last.Value;
                        }
                            
                        return foundNode; 
                    }
                    else
                    {
                        return activeNode.Previous.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// First searches the siblings before the current node. If none qualify, it moves to the
        /// parent and accepts it when available and enabled, otherwise it searches before the
        /// parent, repeating upward. At the root level with nothing earlier it returns null.
        /// </summary>
        private NodeView FindPreviousNode(NodeView currentNode)
        {
            NodeView activeNode = currentNode;
            NodeView previousNode = null;

            previousNode = FindPreviousAvailableChildNode(currentNode);

            if (previousNode != null)
            {
                return previousNode;
            }

            while (previousNode == null && activeNode.NodeParent != null)
            {
                LinkedList<NodeView> grandParentList;

                if (activeNode.NodeParent.NodeParent == null)
                {
                    grandParentList = m_controller.Nodes;
                }
                else
                {
                    grandParentList = activeNode.NodeParent.NodeParent.Children;
                }

                activeNode = grandParentList.Find(activeNode.NodeParent).Value;

                previousNode = FindPreviousAvailableNode(activeNode);
            }

            return previousNode;
        }
    }
}
