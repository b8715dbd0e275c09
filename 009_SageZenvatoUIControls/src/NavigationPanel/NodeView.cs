using System;
using System.Collections.Generic;
using Sage.Zenvato.DataTypes.NavigationPanel;

namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    /// <summary>
    /// The parameterless constructor lets the designer create an instance with no node.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class NodeView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// This holds all state of the view. Every public property reads and writes through it, and
        /// the Update methods copy its current values into the child controls.
        /// </summary>
        private NodeController m_controller;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox m_picturebox_Icon;
        private System.Windows.Forms.Label m_label_Text;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Raised when the icon of an enabled NodeView is clicked.
        /// </summary>
        public event NodeClickedDelegate IconClicked;

        /// <summary>
        /// Raised when the text of an enabled NodeView is clicked.
        /// </summary>
        public event NodeClickedDelegate TextClicked;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeView"/> class without a Node.
        /// </summary>
        public NodeView() : this(null, true, false, true, false) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeView"/> class for the given Node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="enabled">if set to <c>true</c> the node is enabled.</param>
        /// <param name="selected">if set to <c>true</c> the node is selected.</param>
        /// <param name="childrenExpanded">if set to <c>true</c> the children are expanded.</param>
        /// <param name="available">if set to <c>true</c> the node is available.</param>
        public NodeView(Node node, bool enabled, bool selected, bool childrenExpanded, bool available)
        {
            // The child controls must exist before anything writes to them, and the controller
            // must exist before Initialize reads from it, so these three steps must stay in this
            // order.
            InitializeComponent();
            m_controller = new NodeController(this, node, enabled, selected, childrenExpanded, available);
            Initialize();
        }

        /// <summary>  
        /// Gives the text, indicator and userdata associated with this node in the NavigationPanel.
        /// </summary>        
        public Node Node
        {
            get
            {
                // This is null when the view was built with the parameterless constructor.
                return Controller.Node;
            }
        }

        /// <summary>  
        /// Gives an arbitrary value or tag that can be used to identify the node.  Maps to the value
        /// of the Node associated to this NodeView.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Value;
        /// </remarks>
        public int Value
        {
            get
            {
                return Controller.Value;
            }
            set
            {
                Controller.Value = value;
            }
        }

        /// <summary>
        /// Gives the text shown in the NodeView.  This is always the same as NodeText of the underlying
        /// Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Text;
        /// </remarks>
        public string NodeText
        {
            get
            {
                return Controller.Text;
            }
            set
            {
                Controller.Text = value;
            }
        }

        /// <summary>  
        /// Gives the userdata set in the NodeView.  This is always the same as NodeUserdata of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.NodeUserdata;
        /// </remarks>
        public object NodeUserdata
        {
            get
            {
                return Controller.NodeUserdata;
            }
            set
            {
                Controller.NodeUserdata = value;
            }
        }

        /// <summary>
        /// Gives whether or not the NodeView is selectable by the user.  This is always the opposite of
        /// IsLabelOnly of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Enabled;
        /// </remarks>
        public bool NodeEnabled
        {
            get
            {
                return Controller.Enabled;
            }
            set
            {
                Controller.Enabled = value;
            }
        }

        /// <summary>
        /// Gives whether or not the NodeView is currently selected by the user.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Selected;
        /// </remarks>
        public bool Selected
        {
            get
            {
                return Controller.Selected;
            }
            set
            {
                Controller.Selected = value;
            }
        }

        /// <summary>  
        /// Gives whether or not the NodeView shows its children.  Will be false if the Node has the
        /// HasChildren trigger off or if the Node is collapsed.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.ChildrenExpanded;
        /// </remarks>
        public bool ChildrenExpanded
        {
            get
            {
                return Controller.ChildrenExpanded;
            }
            set
            {
                Controller.ChildrenExpanded = value;
            }
        }

        /// <summary>
        /// Gives whether or not the NodeView is shown in the NavigationPanel.  This functions similarly to
        /// the Visible property of a UI control, but it does not have the windows graphics overhead.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Available;
        /// </remarks>
        public bool Available
        {
            get
            {
                return Controller.Available;
            }
            set
            {
                Controller.Available = value;
            }
        }

        /// <summary>  
        /// Gives the amount of space shown between similarly indented NodeViews.  This is always the same as
        /// SpaceAbove of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.SpaceAbove;
        /// </remarks>
        public int SpaceAbove
        {
            get
            {
                return Controller.SpaceAbove;
            }
            set
            {
                Controller.SpaceAbove = value;
            }
        }

        /// <summary>
        /// Gives the amount of space shown before the left of the icon of the NodeView.  This is used to
        /// differentiate between Node hierarchies.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Indent;
        /// </remarks>
        public int Indent
        {
            get
            {
                return Controller.Indent;
            }
            set
            {
                Controller.Indent = value;
            }
        }

        /// <summary>  
        /// Gives the icon displayed if the NodeView is enabled and selected.  This is always the same as SelectedIcon
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.SelectedIcon;
        /// </remarks>
        public System.Drawing.Image SelectedIcon
        {
            get
            {
                return Controller.SelectedIcon;
            }
            set
            {
                Controller.SelectedIcon = value;
            }
        }

        /// <summary>
        /// Gives the icon displayed if the NodeView is enabled and not selected.  This is always the same as
        /// EnabledIcon of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.EnabledIcon;
        /// </remarks>
        public System.Drawing.Image EnabledIcon
        {
            get
            {
                return Controller.EnabledIcon;
            }
            set
            {
                Controller.EnabledIcon = value;
            }
        }

        /// <summary>  
        /// Gives the icon displayed if the NodeView is disabled.  This is always the same as DisabledIcon
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.DisabledIcon;
        /// </remarks>
        public System.Drawing.Image DisabledIcon
        {
            get
            {
                return Controller.DisabledIcon;
            }
            set
            {
                Controller.DisabledIcon = value;
            }
        }

        /// <summary>
        /// Gives the font used if the NodeView is enabled and selected.  This is always the same as SelectedFont
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.SelectedFont;
        /// </remarks>
        public System.Drawing.Font SelectedFont
        {
            get
            {
                return Controller.SelectedFont;
            }
            set
            {
                Controller.SelectedFont = value;
            }
        }

        /// <summary>
        /// Gives the font used if the NodeView is enabled and not selected.  This is always the same as
        /// EnabledFont of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.EnabledFont;
        /// </remarks>
        public System.Drawing.Font EnabledFont
        {
            get
            {
                return Controller.EnabledFont;
            }
            set
            {
                Controller.EnabledFont = value;
            }
        }

        /// <summary>  
        /// Gives the font used if the NodeView is disabled.  This is always the same as DisabledFont
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.DisabledFont;
        /// </remarks>
        public System.Drawing.Font DisabledFont
        {
            get
            {
                return Controller.DisabledFont;
            }
            set
            {
                Controller.DisabledFont = value;
            }
        }

        /// <summary>
        /// Gives the text color used if the NodeView is enabled and selected.  This is always the same as SelectedTextColor
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.SelectedForeColor;
        /// </remarks>
        public System.Drawing.Color SelectedForeColor
        {
            get
            {
                return Controller.SelectedForeColor;
            }
            set
            {
                Controller.SelectedForeColor = value;
            }
        }

        /// <summary>  
        /// Gives the background color used if the NodeView is enabled and selected.  This is always the same as 
        /// SelectedBackColor
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.SelectedBackColor;
        /// </remarks>
        public System.Drawing.Color SelectedBackColor
        {
            get
            {
                return Controller.SelectedBackColor;
            }
            set
            {
                Controller.SelectedBackColor = value;
            }
        }

        /// <summary>
        /// Gives the background color used for any status of the node
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.BackColor;
        /// </remarks>
        public System.Drawing.Color NodeBackColor
        {
            get
            {
                return Controller.BackColor;
            }
            set
            {
                Controller.BackColor = value;
            }
        }

        /// <summary>
        /// Gives the text color used if the NodeView is enabled and not selected.  This is always the same as
        /// EnabledTextColor of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.EnabledForeColor;
        /// </remarks>
        public System.Drawing.Color EnabledForeColor
        {
            get
            {
                return Controller.EnabledForeColor;
            }
            set
            {
                Controller.EnabledForeColor = value;
            }
        }

        /// <summary>  
        /// Gives the text color used if the NodeView is disabled.  This is always the same as DisabledTextColor
        /// of the underlying Node.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.DisabledForeColor;
        /// </remarks>
        public System.Drawing.Color DisabledForeColor
        {
            get
            {
                return Controller.DisabledForeColor;
            }
            set
            {
                Controller.DisabledForeColor = value;
            }
        }

        /// <summary>  
        /// Gives the font currently used to show the text of this NodeView.  This is one of SelectedFont,
        /// EnabledFont or DisabledFont.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentFont;
        /// </remarks>
        public System.Drawing.Font CurrentFont
        {
            get
            {
                return Controller.CurrentFont;
            }
        }

        /// <summary>  
        /// Gives the icon currently shown next to this NodeView.  This is one of SelectedIcon, EnabledIcon or
        /// DisabledIcon.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentIcon;
        /// </remarks>
        public System.Drawing.Image CurrentIcon
        {
            get
            {
                return Controller.CurrentIcon;
            }
        }

        /// <summary>
        /// Gives the text color currently used for text shown in this NodeView.  This is one of
        /// SelectedTextColor, EnabledTextColor or DisabledTextColor.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentForeColor;
        /// </remarks>
        public System.Drawing.Color CurrentForeColor
        {
            get
            {
                return Controller.CurrentForeColor;
            }
        }

        /// <summary>
        /// Gives the background color used for NodeView.
        /// </summary>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentBackColor;
        /// </remarks>
        public System.Drawing.Color CurrentBackColor
        {
            get
            {
                return Controller.CurrentBackColor;
            }
        }

        /// <summary>  
        /// Gives the list of NodeViews that are children of this NodeView.  This isn't the list of Node children
        /// for the underlying Node because there may be active children that aren't shown.
        /// </summary>
        /// <value>The children.</value>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Children;
        /// </remarks>
        public LinkedList<NodeView> Children
        {
            get
            {
                return Controller.Children;
            }
            set
            {
                // Replacing the list does not change flowLayoutPanel1.Controls, so callers must
                // keep the two in step.
                Controller.Children = value;
            }
        }

        /// <summary>
        /// Gives the reference to the NodeView parent of this NodeView.  This should have
        /// the Node reference that is the Node parent of the Node contained in this NodeView.
        /// </summary>
        /// <value>The node parent.</value>
        /// <remarks>
        /// Code called by this property:
        ///     BusinessLogic.NavigationPanel.NodeController.Parent;
        /// </remarks>
        public NodeView NodeParent
        {
            get
            {
                return Controller.Parent;
            }
            set
            {
                // Setting the parent here does not add this view to the parent's Children or to
                // its panel.
                Controller.Parent = value;
            }
        }

        /// <summary>
        /// Gives the controller that holds the state of this NodeView.
        /// </summary>
        protected NodeController Controller
        {
            get
            {
                return m_controller;
            }
        }

        public void UpdateText()
        {
            m_label_Text.Text = NodeText;
        }

        public void UpdateFont()
        {
            m_label_Text.Font = CurrentFont;
        }

        public void UpdateForeColor()
        {
            m_label_Text.ForeColor = CurrentForeColor;
        }

        public void UpdateBackColor()
        {
            // Both the icon box and the label take the color so the whole row is painted; the
            // label starts out Transparent in the designer.
            m_picturebox_Icon.BackColor = CurrentBackColor;
            m_label_Text.BackColor = CurrentBackColor;
        }

        public void UpdateIcon()
        {
            m_picturebox_Icon.Image = CurrentIcon;
        }

        public void UpdateSpaceAbove()
        {
            // SpaceAbove becomes the top margin, which the parent layout turns into the gap above
            // this row; for example, SpaceAbove 6 leaves 6 pixels above it.
            this.Margin = new System.Windows.Forms.Padding(0, SpaceAbove, 0, 0);
        }

        public void UpdateIndent()
        {
            // Column 0 is the indent spacer, an Absolute column of width 0 from the designer,
            // followed by the 14-pixel icon column and the 100 percent text column. Removing and
            // reinserting at index 0 keeps the style count at three and leaves the other two
            // columns where they are. The child panel starts in column 1, so child rows begin
            // after this indent. For example, a parent with Indent 10 and a child with Indent 8
            // puts the child's icon 18 pixels in from the parent's left edge.
            m_tableLayoutPanel.ColumnStyles.RemoveAt(0);
            m_tableLayoutPanel.ColumnStyles.Insert(0, new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, Indent));
        }

        /// <summary>  
        /// Updates the appearance based on the new enabled status of this NodeView.  If the NodeView
        /// is now enabled, it ensures its ancestors are enabled since disabled nodes cannot have an expanded
        /// children view which holds all active child nodes.  If the NodeView is disabled, it disables all
        /// its active children.  The update also updates the expanded status and the font, icon and text color.
        /// </summary>
        public void UpdateEnabledStatus()
        {
            if (NodeEnabled)
            {
                // Enabling works upward through the parent, and disabling works downward through
                // the children.
                EnableParents();
            }
            else
            {
                DisableChildren();
            }
            // This runs after the enabled change because the child panel's visibility depends on
            // NodeEnabled as well as ChildrenExpanded.
            UpdateChildrenExpandedStatus();
            UpdateFont();
            UpdateIcon();
            UpdateForeColor();
            UpdateBackColor();
        }

        public void UpdateSelectedStatus()
        {
            // A disabled node is not repainted here. A selection change made while it is disabled
            // shows only when UpdateEnabledStatus next refreshes the font, colors and icon.
            if (NodeEnabled)
            {
                UpdateFont();
                UpdateForeColor();
                UpdateBackColor();
                UpdateIcon();
            }
        }

        /// <summary>
        /// Updates the ChildrenExpanded status.  Turns off children visibility if they are currently shown and
        /// vice versa.
        /// </summary>
        public void UpdateChildrenExpandedStatus()
        {
            // The child panel is hidden when this node is collapsed or disabled, so a disabled
            // node never shows its children even while ChildrenExpanded is true.
            flowLayoutPanel1.Visible = (ChildrenExpanded && NodeEnabled);
            // Every control in flowLayoutPanel1 must be a NodeView, because the cast below yields
            // null for any other control and the next line then dereferences it.
            foreach (System.Windows.Forms.Control ctrl in flowLayoutPanel1.Controls)
            {
                NodeView child = ctrl as NodeView;
                // A child row is visible only when this node is expanded and the child is
                // Available, which matches what UpdateAvailableStatus sets on the child itself.
                child.Visible = (ChildrenExpanded && child.Available);
            }
        }

        public void UpdateAvailableStatus()
        {
            // Available is applied through Visible, so hiding a node also hides its child panel
            // and every row under it.
            this.Visible = Available;
        }

        /// <summary>
        /// Adds the child node to the end of the list of child nodes.
        /// </summary>
        /// <param name="node">The node.</param>
        public void AddChild(NodeView node)
        {
            // The minimum width is the panel's width at the moment of adding and is not updated
            // later. The height of 16 matches the fixed first row of the table, and anchoring left
            // and right lets the row stretch with the panel.
            node.MinimumSize = new System.Drawing.Size(flowLayoutPanel1.Width, 16);
            node.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            flowLayoutPanel1.Controls.Add(node);
            // Children and flowLayoutPanel1.Controls are separate lists.
            // UpdateChildrenExpandedStatus walks the controls while DisableChildren walks
            // Children, so both must hold the same nodes.
            Children.AddLast(node);
        }

        /// <summary>
        /// Inserts the child node after the specified node.
        /// </summary>
        /// <param name="afterNode">The after node.</param>
        /// <param name="node">The node.</param>
        public void InsertChild(NodeView afterNode, NodeView node)
        {
            node.MinimumSize = new System.Drawing.Size(flowLayoutPanel1.Width, 16);
            node.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // The index is taken before the new control is added. If afterNode is not in the
            // panel, IndexOf gives -1 and the new node goes first, at index 0.
            int index = flowLayoutPanel1.Controls.IndexOf(afterNode) + 1;            
            flowLayoutPanel1.Controls.Add(node);
            // Controls.Add always appends, so the new node is the last control and is then moved
            // to sit just after afterNode.
            flowLayoutPanel1.Controls.SetChildIndex(flowLayoutPanel1.Controls[flowLayoutPanel1.Controls.Count - 1], index);
            // Children keeps insertion order, not display order. After InsertChild, the list and
            // flowLayoutPanel1.Controls can hold the same nodes in a different order, so code that
            // needs the on-screen order must read the controls.
            Children.AddLast(node);
        }

        /// <summary>
        /// Disables this NodeView'S active children but does not disable it.  This is used when a parent node is disabled.
        /// </summary>
        public void DisableChildren()
        {
            foreach (NodeView child in Children)
            {
                // Only the direct entries of Children are set here; this method does not itself
                // recurse into grandchildren.
                child.NodeEnabled = false;
            }
        }

        /// <summary>
        /// Enables all parents of this NodeView's related Node and expands the parents so this NodeView will be shown.
        /// This method is called for a Node's corresponding NodeView if that Node is enabled.  Using this method
        /// ensures all of the Node's parents are enabled since disabled Nodes cannot have enabled or expanded subNodes.
        /// </summary>
        public void EnableParents()
        {
            if (NodeParent != null)
            {
                // Only the immediate parent is set here. Unlike ExpandParents, nothing in this
                // method walks further up to enable other ancestors.
                NodeParent.NodeEnabled = true;
            }
            ExpandParents();
        }

        /// <summary>
        /// Expands the parents so this NodeView will be shown.
        /// This method is called for a Node's corresponding NodeView if that Node is enabled.  Using this method
        /// ensures all of the Node's parents shown because disabled Nodes cannot have enabled or expanded subNodes.        
        /// </summary>
        public void ExpandParents()
        {
            if (NodeParent != null)
            {
                // The recursion reaches the root first, so ancestors are expanded from the top
                // down and the immediate parent is expanded last.
                NodeParent.ExpandParents();
                NodeParent.ChildrenExpanded = true;
            }
        }

        /// <summary>
        /// Returns the NodeView text.
        /// </summary>
        /// <remarks>
        /// Code called by this method:
        ///     BusinessLogic.NavigationPanel.NodeController.Text;
        /// </remarks>
        public override string ToString()
        {
            return NodeText;
        }

        protected virtual void OnIconClicked(NodeClickedArguments args)
        {
            // Clicks on a disabled node are dropped here, before any handler sees them. An
            // override that does not call this base method loses that check.
            if (NodeEnabled)
            {
                FireIconClicked(args);
            }           
        }

        protected virtual void OnTextClicked(NodeClickedArguments args)
        {
            if (NodeEnabled)
            {
                FireTextClicked(args);
            }
        }

        /// <summary>
        /// Initializes the NodeView text, font, foreground color and icon based on the Node with which
        /// this NodeView is associated.
        /// </summary>
        /// <remarks>
        /// Code called by this method:
        ///     BusinessLogic.NavigationPanel.NodeController.Text;
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentFont;
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentIcon;
        ///     BusinessLogic.NavigationPanel.NodeController.CurrentForeColor;
        ///     BusinessLogic.NavigationPanel.NodeController.SpaceAbove;
        /// </remarks>
        private void Initialize()
        {
            m_label_Text.Text = NodeText;
            m_label_Text.Font = CurrentFont;
            m_picturebox_Icon.Image = CurrentIcon;
            m_label_Text.ForeColor = CurrentForeColor;       
            // Height is clamped by MinimumSize, so a SpaceAbove below 16 still leaves a
            // 16-pixel-high control; for example, SpaceAbove 0 gives Height 16.
            this.Height = Controller.SpaceAbove;  
            // The view starts visible whatever Available holds, so UpdateAvailableStatus has to
            // run before an unavailable node is hidden.
            this.Visible = true;
        }

        private void FireIconClicked(NodeClickedArguments args)
        {
            if (IconClicked != null)
            {
                IconClicked(args);
            }
        }

        private void FireTextClicked(NodeClickedArguments args)
        {
            if (TextClicked != null)
            {
                TextClicked(args);
            }
        }

        private void IconClickHandler(object sender, EventArgs e)
        {
            // Node is null for a view built with the parameterless constructor, so handlers can
            // receive arguments that carry no node.
            OnIconClicked(new NodeClickedArguments(Node));
        }

        private void TextClickHandler(object sender, EventArgs e)
        {
            OnTextClicked(new NodeClickedArguments(Node));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_picturebox_Icon = new System.Windows.Forms.PictureBox();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_label_Text = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_picturebox_Icon)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_picturebox_Icon
            // 
            this.m_picturebox_Icon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_picturebox_Icon.Location = new System.Drawing.Point(0, 0);
            this.m_picturebox_Icon.Margin = new System.Windows.Forms.Padding(0);
            this.m_picturebox_Icon.Name = "m_picturebox_Icon";
            this.m_picturebox_Icon.Size = new System.Drawing.Size(14, 16);
            this.m_picturebox_Icon.TabIndex = 0;
            this.m_picturebox_Icon.TabStop = false;
            this.m_picturebox_Icon.Click += new System.EventHandler(this.IconClickHandler);
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.AutoSize = true;
            this.m_tableLayoutPanel.ColumnCount = 3;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Controls.Add(this.m_picturebox_Icon, 1, 0);
            this.m_tableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 1, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_Text, 2, 0);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 2;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(129, 16);
            this.m_tableLayoutPanel.TabIndex = 2;
            // 
            // m_label_Text
            // 
            this.m_label_Text.AutoSize = true;
            this.m_label_Text.BackColor = System.Drawing.Color.Transparent;
            this.m_label_Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_label_Text.Location = new System.Drawing.Point(14, 0);
            this.m_label_Text.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_Text.MinimumSize = new System.Drawing.Size(0, 16);
            this.m_label_Text.Name = "m_label_Text";
            this.m_label_Text.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.m_label_Text.Size = new System.Drawing.Size(113, 16);
            this.m_label_Text.TabIndex = 1;
            this.m_label_Text.Text = "Default Node Text";
            this.m_label_Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label_Text.Click += new System.EventHandler(this.TextClickHandler);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.m_tableLayoutPanel.SetColumnSpan(this.flowLayoutPanel1, 2);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 16);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(129, 1);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // NodeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(100, 16);
            this.Name = "NodeView";
            this.Size = new System.Drawing.Size(129, 16);
            this.TabStop = false;
            ((System.ComponentModel.ISupportInitialize)(this.m_picturebox_Icon)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    namespace Delegates
    {
        /// <summary>
        /// This class is used as the event argument for an event triggered by changing
        /// a Node's buffer space.
        /// </summary>
        public class NodeModelBufferChangeArguments : EventArgs
        {
            private NodeModel m_nodeModel;
            private int m_oldValue;
            private int m_newValue;
            /// <summary>
            /// The parameterless constructor uses this for both values, so OldValue and NewValue
            /// start at 0.
            /// </summary>
            public const int DefaultValue = 0;

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelBufferChangeArguments"/> class.  This is
            /// the default constructor and sets nothing and is the same as calling the value constructor with
            /// null datafields.
            /// </summary>
            public NodeModelBufferChangeArguments() : this(null, DefaultValue, DefaultValue) { }

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelBufferChangeArguments"/> class.  The
            /// value constructor sets all the datafields.
            /// </summary>
            /// <param name="nodeModel">The node model.</param>
            /// <param name="oldValue">The old value.</param>
            /// <param name="newValue">The new value.</param>
            public NodeModelBufferChangeArguments(NodeModel nodeModel, int oldValue, int newValue)
            {
                m_nodeModel = nodeModel;
                m_oldValue = oldValue;
                m_newValue = newValue;
            }

            /// <summary>  
            /// Gives the reference to the NodeModel that has the changed buffer space value.
            /// </summary>
            /// <value>The node model.</value>
            public NodeModel NodeModel
            {
                get
                {
                    return m_nodeModel;
                }
                set
                {
                    m_nodeModel = value;
                }
            }

            /// <summary>
            /// Gives the old buffer space value.
            /// </summary>
            /// <value>The old value.</value>
            public int OldValue
            {
                get
                {
                    return m_oldValue;
                }
                set
                {
                    m_oldValue = value;
                }
            }

            /// <summary>
            /// Gives the new buffer space value.
            /// </summary>
            /// <value>The new value.</value>
            public int NewValue
            {
                get
                {
                    return m_newValue;
                }
                set
                {
                    m_newValue = value;
                }
            }
        }

        /// <summary>  
        /// This class is used as the event argument for an event triggered by changing
        /// a Node's color.
        /// </summary>
        public class NodeModelColorChangeArguments : EventArgs
        {
            private NodeModel m_nodeModel;
            private System.Drawing.Color m_oldColor;
            private System.Drawing.Color m_newColor;

            /// <summary>
            /// The parameterless constructor uses this for both colors, so OldColor and NewColor
            /// start equal.
            /// </summary>
            public static readonly System.Drawing.Color DefaultColor = System.Drawing.Color.White;

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelColorChangeArguments"/> class.  This is
            /// the default constructor and sets nothing and is the same as calling the value constructor with
            /// null datafields.
            /// </summary>
            public NodeModelColorChangeArguments() : this(null, DefaultColor, DefaultColor) { }

            /// <summary> 
            /// Initializes a new instance of the <see cref="NodeModelColorChangeArguments"/> class.  The
            /// value constructor sets all the datafields.
            /// </summary>
            /// <param name="nodeModel">The node model.</param>
            /// <param name="oldColor">The old color.</param>
            /// <param name="newColor">The new color.</param>
            public NodeModelColorChangeArguments(NodeModel nodeModel, System.Drawing.Color oldColor, System.Drawing.Color newColor)
            {
                m_nodeModel = nodeModel;
                m_oldColor = oldColor;
                m_newColor = newColor;
            }

            /// <summary> 
            /// Gives the reference to the NodeModel that has the changed color value.
            /// </summary>
            /// <value>The node model.</value>
            public NodeModel NodeModel
            {
                get
                {
                    return m_nodeModel;
                }
                set
                {
                    m_nodeModel = value;
                }
            }

            /// <summary>
            /// Gives the old color value.
            /// </summary>
            /// <value>The old color.</value>
            public System.Drawing.Color OldColor
            {
                get
                {
                    return m_oldColor;
                }
                set
                {
                    m_oldColor = value;
                }
            }

            /// <summary>
            /// Gives the new color value.
            /// </summary>
            /// <value>The new color.</value>
            public System.Drawing.Color NewColor
            {
                get
                {
                    return m_newColor;
                }
                set
                {
                    m_newColor = value;
                }
            }
        }

        /// <summary>  
        /// This class is used as the event argument for an event triggered by changing
        /// a Node's font.
        /// </summary>
        public class NodeModelFontChangeArguments : EventArgs
        {
            private NodeModel m_nodeModel;
            private System.Drawing.Font m_oldFont;
            private System.Drawing.Font m_newFont;

            /// <summary>
            /// The parameterless constructor stores this one shared font in both fields, so OldFont
            /// and NewFont hold the same instance until one is set.
            /// </summary>
            public static readonly System.Drawing.Font DefaultFont = System.Drawing.SystemFonts.DefaultFont;

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelFontChangeArguments"/> class.  This is
            /// the default constructor and sets nothing and is the same as calling the value constructor with
            /// null datafields.
            /// </summary>
            public NodeModelFontChangeArguments() : this(null, DefaultFont, DefaultFont) { }

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelFontChangeArguments"/> class.  The
            /// value constructor sets all the datafields.
            /// </summary>
            /// <param name="nodeModel">The node model.</param>
            /// <param name="oldFont">The old font.</param>
            /// <param name="newFont">The new font.</param>
            public NodeModelFontChangeArguments(NodeModel nodeModel, System.Drawing.Font oldFont, System.Drawing.Font newFont)
            {
                m_nodeModel = nodeModel;
                m_oldFont = oldFont;
                m_newFont = newFont;
            }

            /// <summary>
            /// Gives the reference to the NodeModel that has the changed font value.
            /// </summary>
            /// <value>The node model.</value>
            public NodeModel NodeModel
            {
                get
                {
                    return m_nodeModel;
                }
                set
                {
                    m_nodeModel = value;
                }
            }

            /// <summary>
            /// Gives the old font value.
            /// </summary>
            /// <value>The old font.</value>
            public System.Drawing.Font OldFont
            {
                get
                {
                    return m_oldFont;
                }
                set
                {
                    m_oldFont = value;
                }
            }

            /// <summary>
            /// Gives the new font value.
            /// </summary>
            /// <value>The new font.</value>
            public System.Drawing.Font NewFont
            {
                get
                {
                    return m_newFont;
                }
                set
                {
                    m_newFont = value;
                }
            }
        }

        /// <summary>
        /// This class is used as the event argument for an event triggered by changing
        /// a Node's image.
        /// </summary>
        public class NodeModelImageChangeArguments : EventArgs
        {
            private NodeModel m_nodeModel;
            private System.Drawing.Image m_oldImage;
            private System.Drawing.Image m_newImage;
            /// <summary>
            /// A const of a reference type can only be null; the parameterless constructor passes
            /// it for both images.
            /// </summary>
            public const System.Drawing.Image DefaultImage = null;

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelImageChangeArguments"/> class.  This is
            /// the default constructor and sets nothing and is the same as calling the value constructor with
            /// null datafields.
            /// </summary>
            public NodeModelImageChangeArguments() : this(null, DefaultImage, DefaultImage) { }

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelImageChangeArguments"/> class.  The
            /// value constructor sets all the datafields.
            /// </summary>
            /// <param name="nodeModel">The node model.</param>
            /// <param name="oldImage">The old image.</param>
            /// <param name="newImage">The new image.</param>
            public NodeModelImageChangeArguments(NodeModel nodeModel, System.Drawing.Image oldImage, System.Drawing.Image newImage)
            {
                m_nodeModel = nodeModel;
                m_oldImage = oldImage;
                m_newImage = newImage;
            }

            /// <summary>
            /// Gives the reference to the NodeModel that has the changed icon value.
            /// </summary>
            /// <value>The node model.</value>
            public NodeModel NodeModel
            {
                get
                {
                    return m_nodeModel;
                }
                set
                {
                    m_nodeModel = value;
                }
            }

            /// <summary>
            /// Gives the old icon value.
            /// </summary>
            /// <value>The old image.</value>
            public System.Drawing.Image OldImage
            {
                get
                {
                    return m_oldImage;
                }
                set
                {
                    m_oldImage = value;
                }
            }

            /// <summary>
            /// Gives the new icon value.
            /// </summary>
            /// <value>The new image.</value>
            public System.Drawing.Image NewImage
            {
                get
                {
                    return m_newImage;
                }
                set
                {
                    m_newImage = value;
                }
            }
        }

        /// <summary>  
        /// This class is used as the event argument for an event triggered by changing
        /// a Node's status value.
        /// </summary>
        public class NodeModelStatusChangeArguments : EventArgs
        {
            private NodeModel m_nodeModel;
            /// <summary>
            /// This is the only stored status. The parameterless constructor leaves it false, so
            /// OldStatus then reads true.
            /// </summary>
            private bool m_newStatus;

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelStatusChangeArguments"/> class.  This is
            /// the default constructor and sets nothing and is the same as calling value constructor with null
            /// or false values to the datafields.
            /// </summary>
            public NodeModelStatusChangeArguments() : this(null, false) { }

            /// <summary>
            /// Initializes a new instance of the <see cref="NodeModelStatusChangeArguments"/> class.  The
            /// value constructor sets all the datafields.
            /// </summary>
            /// <param name="nodeModel">The node model.</param>
            /// <param name="newStatus">if set to <c>true</c> [new status].</param>
            public NodeModelStatusChangeArguments(NodeModel nodeModel, bool newStatus)
            {
                m_nodeModel = nodeModel;
                m_newStatus = newStatus;
            }

            /// <summary>
            /// Gives the reference to the NodeModel that has the changed status value.
            /// </summary>
            /// <value>The node model.</value>
            public NodeModel NodeModel
            {
                get
                {
                    return m_nodeModel;
                }
                set
                {
                    m_nodeModel = value;
                }
            }

            /// <summary>
            /// Gives the new status value.
            /// </summary>
            /// <value><c>true</c> if [new status]; otherwise, <c>false</c>.</value>
            public bool NewStatus
            {
                get
                {
                    return m_newStatus;
                }
                set
                {
                    m_newStatus = value;
                }
            }

            /// <summary>
            /// Gives the old status value.
            /// </summary>
            /// <value><c>true</c> if [old status]; otherwise, <c>false</c>.</value>
            public bool OldStatus
            {
                get
                {
                    // OldStatus is not stored; it is always the inverse of NewStatus, so these
                    // arguments can only describe a flip. With NewStatus true, OldStatus reads
                    // false.
                    return !m_newStatus;
                }
                set
                {
                    // Setting OldStatus overwrites NewStatus, so assigning true here makes
                    // NewStatus false.
                    m_newStatus = !value;
                }
            }
        }
    }
}
