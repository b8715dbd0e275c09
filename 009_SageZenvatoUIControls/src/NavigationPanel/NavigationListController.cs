/*
 * Builds a navigation list of NodeView items and keeps the model's linked list and the panel view
 * in step. The controller creates its own model; the view is passed in. Every node the model
 * builds gets two delegates bound to this controller's text and icon click handlers. Those
 * handlers send each click back to the view, which updates selection or expansion and then raises
 * its own notification. Structural changes run between the view's SuspendLayout and ResumeLayout
 * calls.
 */
using System.Collections.Generic;


namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    public class NavigationListController
    {
        //VIEW
        private NavigationListView m_view;
        //MODEL
        private NavigationListModel m_model;

        public NavigationListController(NavigationListView view)
        {
            m_view = view;
            // The model is always created here and never taken from the caller, so Nodes starts
            // from whatever a new NavigationListModel holds.
            m_model = new NavigationListModel();
        }

        protected NavigationListView View
        {
            get { return m_view; }
            set { m_view = value; }
        }

        protected NavigationListModel Model
        {
            get { return m_model; }
            set { m_model = value; }
        }

        public LinkedList<NodeView> Nodes
        {
            get { return Model.Nodes; }
            set { Model.Nodes = value; }
        }

        public NavigationMode CurrentNavigationMode
        {
            get { return Model.CurrentNavigationMode; }
            set { Model.CurrentNavigationMode = value; }
        }

        //  MODEL:Model.Nodes
        //  VIEW : SetNodesOnPanel
        public void CreateNodeList(NavigationListDefinition listDef)
        {
            // The whole node list is replaced, not merged, so nodes built by earlier calls are
            // dropped from the model.
            Model.Nodes = Model.CreateNodesFromListDefinition(
                listDef,
                new Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedDelegate(TextClickedHandler),
                new Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedDelegate(IconClickedHandler));
            // Existing panel controls are removed first, so SetNodesOnPanel starts from an empty
            // panel.
            View.Controls.Clear();
            View.SuspendLayout();
            View.SetNodesOnPanel(Model.Nodes);
            View.ResumeLayout(true);
        }


        //  VIEW : InsertNodeOnPanel
        public void InsertNodeFromDefinition(LinkedListNode<NodeView> afterNode, NavigationListDefinition listDef, Sage.Zenvato.DataTypes.NavigationPanel.NodeDefinition nodeDef, int level)
        {
            // The new node gets afterNode's parent, so it is built as a sibling of afterNode at
            // the level the caller passes in.
            NodeView newNodeView = Model.CreateNodeFromDefinitions(
                listDef,
                nodeDef,
                level,
                afterNode.Value.NodeParent,
                new Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedDelegate(TextClickedHandler),
                new Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedDelegate(IconClickedHandler));
            View.SuspendLayout();
            // Top-level nodes go into the main linked list, and nested nodes become children of
            // afterNode's node parent.
            if (afterNode.Value.NodeParent == null)
            {
                // The node is inserted in the main list only if its parent is null.
                Model.Nodes.AddAfter(afterNode, newNodeView);
            }
            else
            {
                afterNode.Value.NodeParent.AddChild(newNodeView);
            }
            // The view places the new node after afterNode whichever list it went into.
            View.InsertNodeOnPanel(afterNode.Value, newNodeView);
            View.ResumeLayout(true);
        }

        /// <summary>
        /// The new node always becomes a child of parentNode.Value, which is also passed as its
        /// parent when it is built; no panel insert call is made here.
        /// </summary>
        public void AddNodeFromDefinition(LinkedListNode<NodeView> parentNode, NavigationListDefinition listDef, Sage.Zenvato.DataTypes.NavigationPanel.NodeDefinition nodeDef, int level)
        {
            NodeView newNodeView = Model.CreateNodeFromDefinitions(
                listDef,
                nodeDef,
                level,
                parentNode.Value,
                new Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedDelegate(TextClickedHandler),
                new Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedDelegate(IconClickedHandler));
            View.SuspendLayout();
            parentNode.Value.AddChild(newNodeView);
            View.ResumeLayout(true);
        }

        //  VIEW : SelectNode, NodeTextWasClicked
        public void TextClickedHandler(Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedArguments args)
        {
            // The clicked node is selected before the view's text-clicked notification is called.
            View.SelectNode(args.Node.Value);
            View.NodeTextWasClicked(args);
        }

        //  VIEW : ToggleNodesChildrenExpandedStatus, NodeIconWasClicked
        public void IconClickedHandler(Sage.Zenvato.DataTypes.NavigationPanel.NodeClickedArguments args)
        {
            // Expansion is toggled before the view's icon-clicked notification is called.
            View.ToggleNodesChildrenExpandedStatus(args.Node.Value);
            View.NodeIconWasClicked(args);
        }
    }//end class NavigationListController
}
