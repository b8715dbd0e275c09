/*
 * Builds a tree of NodeView controls from a NavigationListDefinition, recursing through each
 * NodeDefinition's children. CreateNodesFromListDefinition makes the root views at level 0 and
 * hands each one to CreateNodeFromDefinitions. That method calls itself with level + 1 and the new
 * view as parent. Per-level styling comes from the definition's lists through
 * GetItemFromListAtLevel. The stored CurrentNavigationMode is read while nodes are created, so it
 * must be set beforehand; it decides whether enabled flags come from the definitions.
 */
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.UI;
using System.Collections.Generic;
using System.Drawing;

namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    public class NavigationListModel
    {
        /// <summary>
        /// The same list object is returned by Nodes, and the setter replaces the reference without
        /// copying it.
        /// </summary>
        public LinkedList<NodeView> m_nodes;

        private NavigationMode m_currentNavigationMode;

        public NavigationListModel()
        {
            m_nodes = new LinkedList<NodeView>();
            m_currentNavigationMode = NavigationMode.TopDown;
        }

        public LinkedList<NodeView> Nodes
        {
            get
            {
                return m_nodes;
            }
            set
            {
                m_nodes = value;
            }
        }

        public NavigationMode CurrentNavigationMode
        {
            get
            {
                return m_currentNavigationMode;
            }
            set
            {
                m_currentNavigationMode = value;
            }
        }

        /// <summary>
        /// Returns a fresh list and leaves Nodes untouched; a null listDef gives an empty list.
        /// Both handlers are attached to every node in the tree.
        /// </summary>
        public LinkedList<NodeView> CreateNodesFromListDefinition(NavigationListDefinition listDef, NodeClickedDelegate textClickedHandler, NodeClickedDelegate iconClickedHandler)
        {
            LinkedList<NodeView> newNodeList = new LinkedList<NodeView>();

            if (listDef != null)
            {
                foreach (NodeDefinition rootNodeDef in listDef.Nodes)
                {
                    newNodeList.AddLast(CreateNodeFromDefinitions(listDef, rootNodeDef, 0, null, textClickedHandler, iconClickedHandler));
                }
            }

            // In TopDown mode the first root is forced enabled whatever its definition says, so
            // navigation always has a starting point.
            if (this.CurrentNavigationMode == NavigationMode.TopDown && newNodeList.First != null)
            {
                newNodeList.First.Value.Enabled = true;
                newNodeList.First.Value.NodeEnabled = true;
            }

            return newNodeList;
        }

        /// <summary>
        /// A null nodeDef or listDef still yields a blank NodeView rather than null, so callers can
        /// add the result unconditionally.
        /// </summary>
        public NodeView CreateNodeFromDefinitions(NavigationListDefinition listDef, NodeDefinition nodeDef, int level, NodeView parent, NodeClickedDelegate textClickedHandler, NodeClickedDelegate iconClickedHandler)
        {
            NodeView newNodeView = new NodeView();

            if (nodeDef != null && listDef != null)
            {
                newNodeView.NodeText = nodeDef.Text;
                newNodeView.Value = nodeDef.Value;
                newNodeView.NodeUserdata = nodeDef.Userdata;

                if (this.CurrentNavigationMode == NavigationMode.TopDown)
                {
                    newNodeView.NodeEnabled = nodeDef.Enabled;
                }
                else
                {
                    newNodeView.NodeEnabled = false;
                }
                
                newNodeView.UpdateIcon();
                // Selection is matched by Value, so duplicate Values in the definition would mark
                // several views as selected.
                newNodeView.Selected = ((listDef.SelectedNode != null && listDef.SelectedNode.Value == nodeDef.Value));
                newNodeView.ChildrenExpanded = nodeDef.ChildrenExpanded;
                
                newNodeView.Available = nodeDef.Available;
                // Visible starts out mirroring Available, so unavailable nodes are created hidden.
                newNodeView.Visible = nodeDef.Available;

                newNodeView.NodeParent = parent;
                
                // The roots use index 0 of each style list; deeper levels reuse the last entry
                // once the list runs out, for example Indentions [0, 10, 20] at level 4 gives 20.
                newNodeView.SpaceAbove = GetItemFromListAtLevel<int>(listDef.SpacesAbove, level);
                newNodeView.Indent = GetItemFromListAtLevel<int>(listDef.Indentions, level);
                newNodeView.EnabledIcon = GetItemFromListAtLevel<Image>(listDef.EnabledIcons, level);
                newNodeView.DisabledIcon = GetItemFromListAtLevel<Image>(listDef.DisabledIcons, level);
                newNodeView.SelectedIcon = GetItemFromListAtLevel<Image>(listDef.SelectedIcons, level);
                newNodeView.EnabledFont = GetItemFromListAtLevel<Font>(listDef.EnabledFonts, level);
                newNodeView.DisabledFont = GetItemFromListAtLevel<Font>(listDef.DisabledFonts, level);
                newNodeView.SelectedFont = GetItemFromListAtLevel<Font>(listDef.SelectedFonts, level);
                newNodeView.EnabledForeColor = GetItemFromListAtLevel<Color>(listDef.EnabledForeColors, level);
                newNodeView.DisabledForeColor = GetItemFromListAtLevel<Color>(listDef.DisabledForeColors, level);
                newNodeView.SelectedForeColor = GetItemFromListAtLevel<Color>(listDef.SelectedForeColors, level);
                newNodeView.SelectedBackColor = GetItemFromListAtLevel<Color>(listDef.SelectedBackColors, level);
                newNodeView.BackColor = GetItemFromListAtLevel<Color>(listDef.BackColors, level);
                newNodeView.TabStop = false;

                newNodeView.TextClicked += textClickedHandler;
                newNodeView.IconClicked += iconClickedHandler;
                
                // Each child is built one level deeper with this view as its parent, so the
                // recursion depth equals the depth of the definition tree.
                foreach (NodeDefinition childNodeDef in nodeDef.Children)
                {
                    newNodeView.AddChild(CreateNodeFromDefinitions(listDef, childNodeDef, level + 1, newNodeView, textClickedHandler, iconClickedHandler));
                }
            }
            return newNodeView;
        }        

        /// <summary>
        /// Reading itemList[0] first means an empty list throws. A level outside the list, whether
        /// negative or too large, returns the last entry: with Count 3, level 5 or level -1 both
        /// give index 2.
        /// </summary>
        private T GetItemFromListAtLevel<T>(List<T> itemList, int level)
        {
            T result = itemList[0];
            if (level >= 0 && level < itemList.Count)
            {
                result = itemList[level];
            }
            else
            {
                result = itemList[itemList.Count - 1];
            }

            return result;
        }

    }
}
