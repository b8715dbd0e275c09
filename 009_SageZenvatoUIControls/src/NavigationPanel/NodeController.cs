/*
 * Connects a NodeModel, which holds a navigation-panel node's state, to the NodeView that draws
 * it. The public properties pass reads and writes straight through to the model. The constructor
 * subscribes private handlers to the model's change events, and each handler forwards to a
 * protected virtual On method that calls one matching View.Update method. A change therefore flows
 * from property setter to model, then from the model's event through the handler and On method to
 * the view. The Current properties choose, from the model's Enabled and Selected flags, which
 * font, color or icon variant the view should show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes.NavigationPanel;

namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    /// <summary>
    /// Derived classes can override the protected On methods to react to model changes, and can
    /// read Model and View directly; calling the base On method keeps the default view refresh.
    /// </summary>
    public class NodeController
    {
        /// <summary>
        /// Passes a null view and a null node. m_view has no setter, so this controller keeps a
        /// null View, and any model event that reaches an UpdateView method would throw
        /// NullReferenceException there.
        /// </summary>
        public NodeController()
            : this(null, null)
        {
        }

        /// <summary>
        /// Uses these defaults: enabled true, selected false, children expanded true, available
        /// false.
        /// </summary>
        public NodeController(
            NodeView view,
            Node node)
            : this(view, node, true, false, true, false)
        {
        }

        /// <summary>
        /// Builds the model first and attaches handlers afterwards, so the controller cannot see
        /// any event the NodeModel constructor itself raises; it only sees changes made after
        /// construction.
        /// </summary>
        public NodeController(
            NodeView view,
            Node node,
            bool enabled,
            bool selected,
            bool childrenExpanded,
            bool available)
        {
            m_view = view;
            m_model = new NodeModel(
                node,
                enabled,
                selected,
                childrenExpanded,
                available
                );
            // Each subscription ties one model event to a private handler. The color, font and
            // icon handlers also tag the change with a NodeStatus before calling a shared On
            // method.
            m_model.TextChanged += new NodeTextChangeDelegate(TextChangedHandler);
            m_model.SelectedFontChanged += new Delegates.NodeModelFontChangeDelegate(SelectedFontChangedHandler);
            m_model.EnabledFontChanged += new Delegates.NodeModelFontChangeDelegate(EnabledFontChangedHandler);
            m_model.DisabledFontChanged += new Delegates.NodeModelFontChangeDelegate(DisabledFontChangedHandler);
            m_model.SelectedForeColorChanged += new Delegates.NodeModelColorChangeDelegate(SelectedForeColorChangedHandler);
            m_model.SelectedBackColorChanged += new Delegates.NodeModelColorChangeDelegate(SelectedBackColorChangedHandler);
            m_model.BackColorChanged += new Delegates.NodeModelColorChangeDelegate(BackColorChangedHandler);
            m_model.EnabledForeColorChanged += new Delegates.NodeModelColorChangeDelegate(EnabledForeColorChangedHandler);
            // The model's DisabledColorChanged event is bound to DisabledForeColorChangedHandler,
            // so it refreshes the foreground color.
            m_model.DisabledColorChanged += new Delegates.NodeModelColorChangeDelegate(DisabledForeColorChangedHandler);
            m_model.SelectedIconChanged += new Delegates.NodeModelImageChangeDelegate(SelectedIconChangedHandler);
            m_model.DisabledIconChanged += new Delegates.NodeModelImageChangeDelegate(DisabledIconChangedHandler);
            m_model.EnabledIconChanged += new Delegates.NodeModelImageChangeDelegate(EnabledIconChangedHandler);
            m_model.IndentChanged += new Delegates.NodeModelBufferChangeDelegate(IndentChangedHandler);
            m_model.SpaceAboveChanged += new Delegates.NodeModelBufferChangeDelegate(SpaceAboveChangedHandler);
            m_model.EnabledStatusChanged += new Delegates.NodeModelStatusChangeDelegate(EnabledStatusChangedHandler);
            m_model.SelectedStatusChanged += new Delegates.NodeModelStatusChangeDelegate(SelectedStatusChangedHandler);
            m_model.ChildrenExpandedStatusChanged += new Delegates.NodeModelStatusChangeDelegate(ChildrenExpandedStatusChangedHandler);
            m_model.AvailableStatusChanged += new Delegates.NodeModelStatusChangeDelegate(AvailableStatusChangedHandler);
        }

        /// <summary>
        /// Created once in the constructor and never replaced, so derived classes can rely on it
        /// being non-null.
        /// </summary>
        protected NodeModel Model
        {
            get
            {
                return (m_model);
            }
        }

        protected NodeView View
        {
            get
            {
                return (m_view);
            }
        }

        /// <summary>
        /// Setters here only write to the model; the view is refreshed only if the model raises the
        /// matching change event, which then reaches UpdateViewAvailableStatus.
        /// </summary>
        public bool Available
        {
            get
            {
                return (Model.Available);
            }
            set
            {
                Model.Available = value;
            }
        }

        /// <summary>
        /// No Children or Parent change event is subscribed, so replacing the list or the parent
        /// here does not make this controller refresh the view.
        /// </summary>
        public LinkedList<NodeView> Children
        {
            get
            {
                return (Model.Children);
            }
            set
            {
                Model.Children = value;
            }
        }

        public bool ChildrenExpanded
        {
            get
            {
                return (Model.ChildrenExpanded);
            }
            set
            {
                Model.ChildrenExpanded = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return (Model.Enabled);
            }
            set
            {
                Model.Enabled = value;
            }
        }

        public int Indent
        {
            get
            {
                return (Model.Indent);
            }
            set
            {
                Model.Indent = value;
            }
        }

        /// <summary>
        /// Read-only here; the node is fixed by the constructor argument for the controller's
        /// lifetime.
        /// </summary>
        public Node Node
        {
            get
            {
                return (Model.Node);
            }
        }

        public NodeView Parent
        {
            get
            {
                return (Model.Parent);
            }
            set
            {
                Model.Parent = value;
            }
        }

        public bool Selected
        {
            get
            {
                return (Model.Selected);
            }
            set
            {
                Model.Selected = value;
            }
        }

        public int SpaceAbove
        {
            get
            {
                return (Model.SpaceAbove);
            }
            set
            {
                Model.SpaceAbove = value;
            }
        }

        public String Text
        {
            get
            {
                return (Model.Text);
            }
            set
            {
                Model.Text = value;
            }
        }

        /// <summary>
        /// Neither NodeUserdata nor Value has a subscribed change event, so setting them never
        /// triggers a view update through this controller.
        /// </summary>
        public object NodeUserdata
        {
            get
            {
                return (Model.NodeUserdata);
            }
            set
            {
                Model.NodeUserdata = value;
            }
        }

        public int Value
        {
            get
            {
                return (Model.Value);
            }
            set
            {
                Model.Value = value;
            }
        }

        public Image DisabledIcon
        {
            get
            {
                return (Model.DisabledIcon);
            }
            set
            {
                Model.DisabledIcon = value;
            }
        }

        public Image EnabledIcon
        {
            get
            {
                return (Model.EnabledIcon);
            }
            set
            {
                Model.EnabledIcon = value;
            }
        }

        public Image SelectedIcon
        {
            get
            {
                return (Model.SelectedIcon);
            }
            set
            {
                Model.SelectedIcon = value;
            }
        }

        public Font DisabledFont
        {
            get
            {
                return (Model.DisabledFont);
            }
            set
            {
                Model.DisabledFont = value;
            }
        }

        public Font EnabledFont
        {
            get
            {
                return (Model.EnabledFont);
            }
            set
            {
                Model.EnabledFont = value;
            }
        }

        public Font SelectedFont
        {
            get
            {
                return (Model.SelectedFont);
            }
            set
            {
                Model.SelectedFont = value;
            }
        }

        public Color DisabledForeColor
        {
            get
            {
                return (Model.DisabledForeColor);
            }
            set
            {
                Model.DisabledForeColor = value;
            }
        }

        public Color EnabledForeColor
        {
            get
            {
                return (Model.EnabledForeColor);
            }
            set
            {
                Model.EnabledForeColor = value;
            }
        }

        public Color SelectedForeColor
        {
            get
            {
                return (Model.SelectedForeColor);
            }
            set
            {
                Model.SelectedForeColor = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return (Model.BackColor);
            }
            set
            {
                Model.BackColor = value;
            }
        }

        public Color SelectedBackColor
        {
            get
            {
                return (Model.SelectedBackColor);
            }
            set
            {
                Model.SelectedBackColor = value;
            }
        }

        /// <summary>
        /// Depends only on Selected and ignores Enabled. For example, Enabled false and Selected
        /// true still yields SelectedBackColor, unlike the font, fore color and icon below.
        /// </summary>
        public Color CurrentBackColor
        {
            get
            {
                Color
                    currentColor;

                if (Model.Selected == true)
                {
                    currentColor = Model.SelectedBackColor;
                }
                else
                {
                    currentColor = Model.BackColor;
                }

                return (currentColor);
            }
        }

        /// <summary>
        /// Enabled takes precedence over Selected. Enabled true with Selected true gives
        /// SelectedFont, Enabled true with Selected false gives EnabledFont, and Enabled false
        /// gives DisabledFont whatever Selected is.
        /// </summary>
        public Font CurrentFont
        {
            get
            {
                Font
                    currentFont;

                // Every branch below overwrites this initial value, so it never reaches the return
                // unchanged by a branch.
                currentFont = Model.EnabledFont;

                if (Model.Enabled == true)
                {
                    if (Model.Selected == true)
                    {
                        currentFont = Model.SelectedFont;
                    }
                    else
                    {
                        currentFont = Model.EnabledFont;
                    }
                }
                else
                {
                    currentFont = Model.DisabledFont;
                }

                return (currentFont);
            }
        }

        /// <summary>
        /// Follows the same precedence as CurrentFont. For example, Enabled false with Selected
        /// true gives DisabledForeColor, not SelectedForeColor.
        /// </summary>
        public Color CurrentForeColor
        {
            get
            {
                Color
                    currentColor;

                currentColor = Model.EnabledForeColor;

                if (Model.Enabled == true)
                {
                    if (Model.Selected == true)
                    {
                        currentColor = Model.SelectedForeColor;
                    }
                    else
                    {
                        currentColor = Model.EnabledForeColor;
                    }
                }
                else
                {
                    currentColor = Model.DisabledForeColor;
                }

                return (currentColor);
            }
        }

        /// <summary>
        /// Follows the same precedence as CurrentFont. For example, Enabled true with Selected
        /// false gives EnabledIcon, and a disabled node always gets DisabledIcon.
        /// </summary>
        public Image CurrentIcon
        {
            get
            {
                Image
                    currentIcon;

                currentIcon = Model.EnabledIcon;

                if (Model.Enabled == true)
                {
                    if (Model.Selected == true)
                    {
                        currentIcon = Model.SelectedIcon;
                    }
                    else
                    {
                        currentIcon = Model.EnabledIcon;
                    }
                }
                else
                {
                    currentIcon = Model.DisabledIcon;
                }

                return (currentIcon);
            }
        }

        /// <summary>
        /// These wrappers each trigger one view refresh. The view calls take no arguments, so the
        /// view must read the new value itself, for example through the Current properties or the
        /// passthrough properties.
        /// </summary>
        protected void UpdateViewAvailableStatus()
        {
            View.UpdateAvailableStatus();
        }

        protected void UpdateViewBackColor()
        {
            View.UpdateBackColor();
        }

        protected void UpdateViewChildrenExpandedStatus()
        {
            View.UpdateChildrenExpandedStatus();
        }

        protected void UpdateViewEnabledStatus()
        {
            View.UpdateEnabledStatus();
        }

        protected void UpdateViewFont()
        {
            View.UpdateFont();
        }

        protected void UpdateViewForeColor()
        {
            View.UpdateForeColor();
        }

        protected void UpdateViewIcon()
        {
            View.UpdateIcon();
        }

        protected void UpdateViewIndent()
        {
            View.UpdateIndent();
        }

        protected void UpdateViewSelectedStatus()
        {
            View.UpdateSelectedStatus();
        }

        protected void UpdateViewSpaceAbove()
        {
            View.UpdateSpaceAbove();
        }

        protected void UpdateViewText()
        {
            View.UpdateText();
        }

        /// <summary>
        /// The event arguments are not used by this base implementation; overrides receive them for
        /// their own use.
        /// </summary>
        protected virtual void OnAvailableStatusChanged(Delegates.NodeModelStatusChangeArguments args)
        {
            UpdateViewAvailableStatus();
        }

        /// <summary>
        /// Receives StatusEnabled for a plain back color change and StatusSelected for a selected
        /// back color change. The base ignores the tag and refreshes the back color as a whole,
        /// since CurrentBackColor already picks the variant.
        /// </summary>
        protected virtual void OnBackColorChanged(NodeStatus type, Delegates.NodeModelColorChangeArguments args)
        {
            UpdateViewBackColor();
        }

        protected virtual void OnChildrenExpandedStatusChanged(Delegates.NodeModelStatusChangeArguments args)
        {
            UpdateViewChildrenExpandedStatus();
        }

        protected virtual void OnEnabledStatusChanged(Delegates.NodeModelStatusChangeArguments args)
        {
            UpdateViewEnabledStatus();
        }

        /// <summary>
        /// All three font variants (disabled, enabled, selected) funnel here, and the base
        /// refreshes the font without checking which variant changed. A change to a variant that is
        /// not currently shown still causes a refresh.
        /// </summary>
        protected virtual void OnFontChanged(NodeStatus type, Delegates.NodeModelFontChangeArguments args)
        {
            UpdateViewFont();
        }

        /// <summary>
        /// Reached by the disabled, enabled and selected fore color handlers; type tells an
        /// override which one changed.
        /// </summary>
        protected virtual void OnForeColorChanged(NodeStatus type, Delegates.NodeModelColorChangeArguments args)
        {
            UpdateViewForeColor();
        }

        /// <summary>
        /// Reached by all three icon handlers; the base ignores type and lets the view pick the
        /// current icon.
        /// </summary>
        protected virtual void OnIconChanged(NodeStatus type, Delegates.NodeModelImageChangeArguments args)
        {
            UpdateViewIcon();
        }

        /// <summary>
        /// Called for the model's IndentChanged event by IndentChangedHandler.
        /// </summary>
        protected virtual void OnIndentionChanged(Delegates.NodeModelBufferChangeArguments args)
        {
            UpdateViewIndent();
        }

        /// <summary>
        /// Only the view's selected status is refreshed here. Any font, fore color, back color or
        /// icon change that selection implies is left to the view's own update.
        /// </summary>
        protected virtual void OnSelectedStatusChanged(Delegates.NodeModelStatusChangeArguments args)
        {
            UpdateViewSelectedStatus();
        }

        protected virtual void OnSpaceAboveChanged(Delegates.NodeModelBufferChangeArguments args)
        {
            UpdateViewSpaceAbove();
        }

        protected virtual void OnTextChanged(NodeTextChangeArguments args)
        {
            UpdateViewText();
        }

        /// <summary>
        /// The private handlers match the model's delegate signatures and forward to the virtual On
        /// methods. Derived classes customize through the On methods rather than by resubscribing
        /// to model events.
        /// </summary>
        private void AvailableStatusChangedHandler(Delegates.NodeModelStatusChangeArguments args)
        {
            OnAvailableStatusChanged(args);
        }

        private void ChildrenExpandedStatusChangedHandler(Delegates.NodeModelStatusChangeArguments args)
        {
            OnChildrenExpandedStatusChanged(args);
        }

        private void EnabledStatusChangedHandler(Delegates.NodeModelStatusChangeArguments args)
        {
            OnEnabledStatusChanged(args);
        }

        private void IndentChangedHandler(Delegates.NodeModelBufferChangeArguments args)
        {
            OnIndentionChanged(args);
        }

        private void SelectedStatusChangedHandler(Delegates.NodeModelStatusChangeArguments args)
        {
            OnSelectedStatusChanged(args);
        }

        private void SpaceAboveChangedHandler(Delegates.NodeModelBufferChangeArguments args)
        {
            OnSpaceAboveChanged(args);
        }

        private void TextChangedHandler(NodeTextChangeArguments args)
        {
            OnTextChanged(args);
        }

        /// <summary>
        /// The unselected back color is tagged StatusEnabled even though disabled nodes use it too,
        /// because CurrentBackColor ignores Enabled.
        /// </summary>
        private void BackColorChangedHandler(Delegates.NodeModelColorChangeArguments args)
        {
            OnBackColorChanged(NodeStatus.StatusEnabled, args);
        }

        /// <summary>
        /// Tagged StatusSelected so an override of OnBackColorChanged can tell the selected back
        /// color apart from the plain one.
        /// </summary>
        private void SelectedBackColorChangedHandler(Delegates.NodeModelColorChangeArguments args)
        {
            OnBackColorChanged(NodeStatus.StatusSelected, args);
        }

        /// <summary>
        /// Bound to the model's DisabledColorChanged event in the constructor.
        /// </summary>
        private void DisabledForeColorChangedHandler(Delegates.NodeModelColorChangeArguments args)
        {
            OnForeColorChanged(NodeStatus.StatusDisabled, args);
        }

        private void EnabledForeColorChangedHandler(Delegates.NodeModelColorChangeArguments args)
        {
            OnForeColorChanged(NodeStatus.StatusEnabled, args);
        }

        private void SelectedForeColorChangedHandler(Delegates.NodeModelColorChangeArguments args)
        {
            OnForeColorChanged(NodeStatus.StatusSelected, args);
        }

        /// <summary>
        /// The three font handlers differ only in the NodeStatus tag passed on.
        /// </summary>
        private void DisabledFontChangedHandler(Delegates.NodeModelFontChangeArguments args)
        {
            OnFontChanged(NodeStatus.StatusDisabled, args);
        }

        private void EnabledFontChangedHandler(Delegates.NodeModelFontChangeArguments args)
        {
            OnFontChanged(NodeStatus.StatusEnabled, args);
        }

        private void SelectedFontChangedHandler(Delegates.NodeModelFontChangeArguments args)
        {
            OnFontChanged(NodeStatus.StatusSelected, args);
        }

        /// <summary>
        /// The three icon handlers differ only in the NodeStatus tag passed on.
        /// </summary>
        private void DisabledIconChangedHandler(Delegates.NodeModelImageChangeArguments args)
        {
            OnIconChanged(NodeStatus.StatusDisabled, args);
        }

        private void EnabledIconChangedHandler(Delegates.NodeModelImageChangeArguments args)
        {
            OnIconChanged(NodeStatus.StatusEnabled, args);
        }

        private void SelectedIconChangedHandler(Delegates.NodeModelImageChangeArguments args)
        {
            OnIconChanged(NodeStatus.StatusSelected, args);
        }

        /// <summary>
        /// Created and wired in the constructor; the controller is the only subscriber this code
        /// attaches to its events.
        /// </summary>
        private NodeModel m_model;
        /// <summary>
        /// Assigned only in the constructor and exposed through the protected View property without
        /// a setter. A controller built with a null view keeps it null.
        /// </summary>
        private NodeView m_view;
    }
}
