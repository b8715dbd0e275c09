/*
 * Keeps the display state of one navigation-panel entry and wraps a Node, whose Value, Userdata
 * and Text it reads and writes through. Every state setter follows the same order: compare with
 * the stored field, build one arguments object, raise the Changing event through a protected
 * virtual On method and a private Fire method, store the new value, then raise the Changed event
 * with that same arguments object. The constructor subscribes to the wrapped Node's four change
 * events, and the private handlers re-raise them through the same On and Fire chain, so
 * subscribers of this model see Node changes as if this model had raised them. Child and parent
 * links hold NodeView objects and can be changed without any event.
 */
using Sage.Zenvato.DataTypes.NavigationPanel;
using Sage.Zenvato.UI.Controls.NavigationPanel.Delegates;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Sage.Zenvato.UI.Controls.NavigationPanel
{
    /// <summary>
    /// Holds the Model for the Node Used in the NavigationPanel.
    /// The NodeModel holds all the information about how the node is displayed on the screen and holds other Nodes which are also rendered.
    /// </summary>   
    public class NodeModel
    {
        #region Private fields

        /// <summary>
        /// Never null after construction, because the constructor either keeps the supplied Node or
        /// creates a new one, and no member here reassigns it. The Value, NodeUserdata and Text
        /// properties therefore always have a Node to forward to.
        /// </summary>
        private Node m_node;  
        /// <summary>
        /// Status flags. Each one changes only through its property setter, which raises Changing
        /// and Changed events around the assignment. The constructor sets them directly, so
        /// construction raises no status events.
        /// </summary>
        private bool m_available;
        private bool m_enabled;
        private bool m_selected;
        private bool m_childrenExpanded;

        private int m_spaceAbove;   //the spacing of buffer area of this node above it (for easy spacing when rendering Nodes Vertically)
        private int m_indent;       //the indent of the content of the node within its available space (for easy indentation when rendering Nodes Vertically)

        /// <summary>
        /// Icons for each display state. All of them start null: the constructor clears the enabled
        /// and disabled ones, and the selected one is null by field default. Because a null current
        /// value always counts as a change, setting null over null still raises both events.
        /// </summary>
        private Image m_selectedIcon;
        private Image m_enabledIcon;
        private Image m_disabledIcon;

        /// <summary>
        /// Fonts for each display state. The constructor sets all three to null, and their setters
        /// use the same null-always-changes check as the icons.
        /// </summary>
        private Font m_selectedFont;
        private Font m_enabledFont;
        private Font m_disabledFont;

        /// <summary>
        /// Color is a struct and the constructor sets none of these fields, so each one holds
        /// default(Color), the empty color, until its setter changes it. The first change therefore
        /// reports that empty color as the old value.
        /// </summary>
        private Color m_selectedForeColor;
        private Color m_enabledForeColor;
        private Color m_disabledForeColor;
        private Color m_selectedBackColor;
        private Color m_BackColor;

        /// <summary>
        /// Holds NodeView objects, not NodeModel objects. It starts as an empty list created by the
        /// constructor, but the Children setter can replace it with any list, null included, and
        /// raises no event when it does.
        /// </summary>
        private LinkedList<NodeView> m_childrenModels;
        /// <summary>
        /// Null until a caller assigns it through Parent. Setting it adds nothing to the parent's
        /// Children list, so the two links are kept in step only by whoever assigns them.
        /// </summary>
        private NodeView m_parent;
        #endregion

        #region Public constants
        /// <summary>
        /// Defaults used by the parameterless constructor. A new model is enabled, not selected,
        /// has its children expanded and is not available.
        /// </summary>
        public const bool DefaultEnabledStatus = true;
        public const bool DefaultSelectedStatus = false;
        public const bool DefaultChildrenExpandedStatus = true;
        public const bool DefaultAvailableStatus = false;
        /// <summary>
        /// Starting value the constructor gives SpaceAbove and Indent. Neither setter checks a
        /// range, so any int is stored, negatives included.
        /// </summary>
        public const int DefaultSpaceAbove = 0;
        public const int MinimumVerticalSize = 16;
        public const int DefaultIndent = 0;
        #endregion

        #region Events
        /// <summary>
        /// This model raises the value and text events only when the wrapped Node raises its own
        /// events, which the private handlers at the end of the class pass on. The Value and Text
        /// setters here only write through to the Node.
        /// </summary>
        public event NodeValueChangeDelegate ValueChanging;
        public event NodeValueChangeDelegate ValueChanged;
        public event NodeTextChangeDelegate TextChanging;
        public event NodeTextChangeDelegate TextChanged;
        /// <summary>
        /// Status events receive NodeModelStatusChangeArguments built from this model and the new
        /// flag value only. A Changing handler can still read the old value from the property,
        /// because the field is assigned after that event.
        /// </summary>
        public event NodeModelStatusChangeDelegate EnabledStatusChanging;
        public event NodeModelStatusChangeDelegate EnabledStatusChanged;
        public event NodeModelStatusChangeDelegate SelectedStatusChanging;
        public event NodeModelStatusChangeDelegate SelectedStatusChanged;
        public event NodeModelStatusChangeDelegate ChildrenExpandedStatusChanging;
        public event NodeModelStatusChangeDelegate ChildrenExpandedStatusChanged;
        public event NodeModelStatusChangeDelegate AvailableStatusChanging;
        public event NodeModelStatusChangeDelegate AvailableStatusChanged;
        /// <summary>
        /// Buffer events carry both the old and the new int. For example, setting SpaceAbove from 0
        /// to 8 passes old 0 and new 8 to both the Changing and the Changed handlers.
        /// </summary>
        public event NodeModelBufferChangeDelegate SpaceAboveChanging;
        public event NodeModelBufferChangeDelegate SpaceAboveChanged;
        public event NodeModelBufferChangeDelegate IndentChanging;
        public event NodeModelBufferChangeDelegate IndentChanged;
        /// <summary>
        /// Image and font events carry a clone of the previous object, or null when none was set,
        /// together with the new object exactly as it was passed to the setter.
        /// </summary>
        public event NodeModelImageChangeDelegate SelectedIconChanging;
        public event NodeModelImageChangeDelegate SelectedIconChanged;
        public event NodeModelImageChangeDelegate EnabledIconChanging;
        public event NodeModelImageChangeDelegate EnabledIconChanged;
        public event NodeModelImageChangeDelegate DisabledIconChanging;
        public event NodeModelImageChangeDelegate DisabledIconChanged;
        public event NodeModelFontChangeDelegate SelectedFontChanging;
        public event NodeModelFontChangeDelegate SelectedFontChanged;
        public event NodeModelFontChangeDelegate EnabledFontChanging;
        public event NodeModelFontChangeDelegate EnabledFontChanged;
        public event NodeModelFontChangeDelegate DisabledFontChanging;
        public event NodeModelFontChangeDelegate DisabledFontChanged;
        public event NodeModelColorChangeDelegate SelectedForeColorChanging;
        public event NodeModelColorChangeDelegate SelectedForeColorChanged;
        public event NodeModelColorChangeDelegate EnabledForeColorChanging;
        public event NodeModelColorChangeDelegate EnabledForeColorChanged;
        /// <summary>
        /// These two events are raised by the DisabledForeColor setter. Their names lack the "Fore"
        /// part of the property name, so subscribers must attach to DisabledColorChanging and
        /// DisabledColorChanged to hear that property change.
        /// </summary>
        public event NodeModelColorChangeDelegate DisabledColorChanging;
        public event NodeModelColorChangeDelegate DisabledColorChanged;
        public event NodeModelColorChangeDelegate SelectedBackColorChanging;
        public event NodeModelColorChangeDelegate SelectedBackColorChanged;
        public event NodeModelColorChangeDelegate BackColorChanging;
        public event NodeModelColorChangeDelegate BackColorChanged;
        #endregion

        /// <summary>
        /// Default Constructor for a NodeModel object
        /// </summary>
        public NodeModel()
            : this(null, DefaultEnabledStatus, DefaultSelectedStatus, DefaultChildrenExpandedStatus, DefaultAvailableStatus)
        {
        }

        /// <summary>
        /// Constructor for a NodeModel object
        /// </summary>
        /// <param name="node">The Node to link to this Model; a new Node is created when null</param>
        /// <param name="enabled">Specifies the NodeModel displays as enabled</param>
        /// <param name="selected">Specifies the NodeModel is selected</param>
        /// <param name="childrenExpanded">Specifies the NodeModel has its children expanded</param>
        /// <param name="available">Specifies the NodeModel is available</param>
        public NodeModel(Node node, bool enabled, bool selected, bool childrenExpanded, bool available)
        {
            // A null node argument is replaced by a fresh Node, which is how the parameterless
            // constructor always ends up with a Node to forward Value, Userdata and Text to.
            if (node != null)
            {
                m_node = node;
            }
            else
            {
                m_node = new Node();
            }

            // These subscriptions route the Node's change notifications through the private
            // handlers into this model's own events. A Node passed to several models gets one
            // subscription per model, so each of those models re-raises its changes.
            m_node.TextChanged += new NodeTextChangeDelegate(TextChangedHanlder);
            m_node.ValueChanged += new NodeValueChangeDelegate(ValueChangedHandler);
            m_node.TextChanging += new NodeTextChangeDelegate(TextChangingHandler);
            m_node.ValueChanging += new NodeValueChangeDelegate(ValueChangingHandler);

            // The flags are written to the fields rather than through the properties, so no status
            // events fire during construction; no subscriber could be attached yet in any case.
            m_enabled = enabled;
            m_selected = selected;
            m_childrenExpanded = childrenExpanded;
            m_available = available;

            // Both spacing values start at their public defaults of 0. Callers change them later
            // through SpaceAbove and Indent, which is also when the spacing events fire.
            m_spaceAbove = DefaultSpaceAbove;
            m_indent = DefaultIndent; 

            m_enabledIcon = null;
            m_disabledIcon = null;

            m_selectedFont = null;
            m_enabledFont = null;
            m_disabledFont = null;

            // Each model gets its own new empty list, so models share a children collection only
            // if a caller assigns the same list through the Children setter.
            m_childrenModels = new LinkedList<NodeView>();
            m_parent = null;
        }

        /// <summary>
        /// Current Node linked to this NodeModel object
        /// </summary>
        public Node Node
        {
            // Read-only, because the wrapped Node is fixed at construction.
            get { return m_node; }
        }

        /// <summary>
        /// Value assigned to this Node Model object found on Node.Value
        /// </summary>
        public int Value
        {
            // Reads and writes go straight to the Node with no check or event here. Any
            // ValueChanging or ValueChanged notification comes from the Node and reaches this
            // model's subscribers through ValueChangingHandler and ValueChangedHandler.
            get { return m_node.Value; }
            set { m_node.Value = value; }
        }

        /// <summary>
        /// A NodeUserData to store data for a Node Object
        /// </summary>
        public Object NodeUserdata
        {
            // Stored on the Node rather than on the model, so every model wrapping the same Node
            // sees the same object. This model raises no event when it changes.
            get { return m_node.Userdata; }
            set { m_node.Userdata = value; }
        }

        /// <summary>
        /// The Text associated with this Node.
        /// </summary>
        public string Text
        {
            // Writes through to the Node. TextChanging and TextChanged fire on this model only
            // when the Node raises its own text events.
            get { return m_node.Text; }
            set { m_node.Text = value; }
        }

        /// <summary>
        /// The enabled status of the Node. Note: This is not the actual full visual enabled/disabled status of the node.
        /// It follows context rules as well decided by the NavigationPanel and the Node Model. This way it can display disabled
        /// if a parent node has disabled it's children but no affect disabled status of this individual node.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                // Setting the value already held raises no events. Otherwise the order is
                // Changing, assign, Changed, with one arguments object shared by both events. If a
                // Changing handler throws, the field keeps its old value and Changed is not
                // raised.
                if (m_enabled != value)
                {
                    NodeModelStatusChangeArguments modelArgs = new NodeModelStatusChangeArguments(this, value);
                    OnEnabledStatusChanging(modelArgs);
                    m_enabled = value;
                    OnEnabledStatusChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Selection is a flag on this model alone. Nothing here clears the Selected flag of any
        /// other model when this one becomes true.
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_selected;
            }

            set
            {
                // Uses the same guard and order as Enabled: SelectedStatusChanging handlers run
                // while Selected still returns the old value, and SelectedStatusChanged handlers
                // run after it returns the new one.
                if (m_selected != value)
                {
                    NodeModelStatusChangeArguments modelArgs = new NodeModelStatusChangeArguments(this, value);
                    OnSelectedStatusChanging(modelArgs);
                    m_selected = value;
                    OnSelectedStatusChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Starts true through DefaultChildrenExpandedStatus. The flag only records state; it never
        /// touches the Children list, which keeps its entries whether the model is expanded or
        /// collapsed.
        /// </summary>
        public bool ChildrenExpanded
        {
            get
            {
                return m_childrenExpanded;
            }
            set
            {
                if (m_childrenExpanded != value)
                {
                    NodeModelStatusChangeArguments modelArgs = new NodeModelStatusChangeArguments(this, value);
                    OnChildrenExpandedStatusChanging(modelArgs);
                    m_childrenExpanded = value;
                    OnChildrenExpandedStatusChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Starts false by default, unlike Enabled. Changes follow the same Changing, assign,
        /// Changed order as the other status flags.
        /// </summary>
        public bool Available
        {
            get
            {
                return m_available;
            }
            set
            {
                if (m_available != value)
                {
                    NodeModelStatusChangeArguments modelArgs = new NodeModelStatusChangeArguments(this, value);
                    OnAvailableStatusChanging(modelArgs);
                    m_available = value;
                    OnAvailableStatusChanged(modelArgs);
                }
            }
        }

        public int SpaceAbove
        {
            get
            {
                return m_spaceAbove;
            }
            set
            {
                if (m_spaceAbove != value)
                {
                    // Unlike the status flags, these arguments capture the old value before the
                    // assignment. Setting 4 while the field holds 10 builds arguments with old 10
                    // and new 4, and the Changed handlers receive that same pair.
                    NodeModelBufferChangeArguments modelArgs = new NodeModelBufferChangeArguments(this, m_spaceAbove, value);
                    OnSpaceAboveChanging(modelArgs);
                    m_spaceAbove = value;
                    OnSpaceAboveChanged(modelArgs);
                }
            }
        }

        public int Indent
        {
            get
            {
                return m_indent;
            }
            set
            {
                if (m_indent != value)
                {
                    // Same pattern as SpaceAbove. Setting Indent from 0 to 12 passes old 0 and new
                    // 12 to the handlers, and setting 12 again raises nothing.
                    NodeModelBufferChangeArguments modelArgs = new NodeModelBufferChangeArguments(this, m_indent, value);
                    OnIndentChanging(modelArgs);
                    m_indent = value;
                    OnIndentChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// The getter returns the stored Image itself, not a copy. Changes a caller makes to that
        /// object bypass the setter and raise no events.
        /// </summary>
        public Image SelectedIcon
        {
            get
            {
                return m_selectedIcon;
            }

            set
            {
                //possible that graphics handle is empty from the get. in this case just now show that the image has been updated
                if (m_selectedIcon == null || !m_selectedIcon.Equals(value))
                {
                    // Stays null when no icon was set before, so the first assignment reports a
                    // null old image to both events.
                    Image oldImageVal = null;

                    if (m_selectedIcon != null)
                    {
                        // Handlers get a clone of the previous image, a separate Image from the
                        // one still held in the field during the Changing event. Each change away
                        // from an existing icon therefore creates a new Image object.
                        oldImageVal = m_selectedIcon.Clone() as Image;
                    }

                    // The new value goes into the arguments as given. A null value with a non-null
                    // current icon fails the Equals check, so it counts as a change and clears the
                    // icon.
                    NodeModelImageChangeArguments modelArgs = new NodeModelImageChangeArguments(this, oldImageVal, value);
                    
                    // Changing handlers run while SelectedIcon still returns the previous image,
                    // and Changed handlers run after the field holds the new one.
                    OnSelectedIconChanging(modelArgs);
                    m_selectedIcon = value;
                    OnSelectedIconChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Uses the same Equals check, old-image clone and event order as SelectedIcon, applied to
        /// the enabled-state image and its events.
        /// </summary>
        public Image EnabledIcon
        {
            get
            {
                return m_enabledIcon;
            }

            set
            {
                //possible that graphics handle is empty from the get. in this case just now show that the image has been updated
                if (m_enabledIcon == null || !m_enabledIcon.Equals(value))
                {
                    Image oldImageVal = null;

                    if (m_enabledIcon != null)
                    {
                        oldImageVal = m_enabledIcon.Clone() as Image;
                    }

                    NodeModelImageChangeArguments modelArgs = new NodeModelImageChangeArguments(this, oldImageVal, value);

                    OnEnabledIconChanging(modelArgs);
                    m_enabledIcon = value;
                    OnEnabledIconChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Uses the same Equals check, old-image clone and event order as SelectedIcon, applied to
        /// the disabled-state image and its events.
        /// </summary>
        public Image DisabledIcon
        {
            get
            {
                return m_disabledIcon;
            }

            set
            {
                //possible that graphics handle is empty from the get. in this case just now show that the image has been updated
                if (m_disabledIcon == null || !m_disabledIcon.Equals(value))
                {
                    Image oldImageVal = null;

                    if (m_disabledIcon != null)
                    {
                        oldImageVal = m_disabledIcon.Clone() as Image;
                    }

                    NodeModelImageChangeArguments modelArgs = new NodeModelImageChangeArguments(this, oldImageVal, value);

                    OnDisabledIconChanging(modelArgs);
                    m_disabledIcon = value;
                    OnDisabledIconChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Font setters mirror the icon setters. Font.Equals compares font attributes such as
        /// family, size and style, so assigning a different Font object equal to the current one
        /// raises no events and keeps the existing object.
        /// </summary>
        public Font SelectedFont
        {
            get
            {
                return m_selectedFont;
            }

            set
            {
                //possible that graphics handle is empty from the get. in this case just now show that the image has been updated
                if (m_selectedFont == null || !m_selectedFont.Equals(value))
                {
                    Font oldFont = null;

                    if (m_selectedFont != null)
                    {
                        // The clone gives handlers an old Font separate from the stored instance.
                        // When no font was set before, the old value in the arguments stays null.
                        oldFont = m_selectedFont.Clone() as Font;
                    }

                    NodeModelFontChangeArguments modelArgs = new NodeModelFontChangeArguments(this, oldFont, value);

                    OnSelectedFontChanging(modelArgs);
                    m_selectedFont = value;
                    OnSelectedFontChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Uses the same Equals check, clone and event order as SelectedFont, applied to the
        /// enabled-state font.
        /// </summary>
        public Font EnabledFont
        {
            get
            {
                return m_enabledFont;
            }

            set
            {
                //possible that graphics handle is empty from the get. in this case just now show that the image has been updated
                if (m_enabledFont == null || !m_enabledFont.Equals(value))
                {
                    Font oldFont = null;

                    if (m_enabledFont != null)
                    {
                        oldFont = m_enabledFont.Clone() as Font;
                    }

                    NodeModelFontChangeArguments modelArgs = new NodeModelFontChangeArguments(this, oldFont, value);

                    OnEnabledFontChanging(modelArgs);
                    m_enabledFont = value;
                    OnEnabledFontChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Uses the same Equals check, clone and event order as SelectedFont, applied to the
        /// disabled-state font.
        /// </summary>
        public Font DisabledFont
        {
            get
            {
                return m_disabledFont;
            }

            set
            {
                //possible that graphics handle is empty from the get. in this case just now show that the image has been updated
                if (m_disabledFont == null || !m_disabledFont.Equals(value))
                {
                    Font oldFont = null;

                    if (m_disabledFont != null)
                    {
                        oldFont = m_disabledFont.Clone() as Font;
                    }

                    NodeModelFontChangeArguments modelArgs = new NodeModelFontChangeArguments(this, oldFont, value);

                    OnDisabledFontChanging(modelArgs);
                    m_disabledFont = value;
                    OnDisabledFontChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Compared with Color's != operator. Because Color is a struct, the old value goes into
        /// the arguments as a copy, and no clone is needed as it is for images and fonts.
        /// </summary>
        public Color SelectedForeColor
        {
            get
            {
                return m_selectedForeColor;
            }
            set
            {
                if (m_selectedForeColor != value)
                {
                    // The first assignment reports default(Color) as the old value, because the
                    // constructor leaves this field unset.
                    NodeModelColorChangeArguments modelArgs = new NodeModelColorChangeArguments(this, m_selectedForeColor, value);
                    OnSelectedForeColorChanging(modelArgs);
                    m_selectedForeColor = value;
                    OnSelectedForeColorChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Same comparison and event order as SelectedForeColor, raising the EnabledForeColor
        /// events.
        /// </summary>
        public Color EnabledForeColor
        {
            get
            {
                return m_enabledForeColor;
            }
            set
            {
                if (m_enabledForeColor != value)
                {
                    NodeModelColorChangeArguments modelArgs = new NodeModelColorChangeArguments(this, m_enabledForeColor, value);
                    OnEnabledForeColorChanging(modelArgs);
                    m_enabledForeColor = value;
                    OnEnabledForeColorChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Same comparison and order as the other colors. The events it raises are
        /// DisabledColorChanging and DisabledColorChanged.
        /// </summary>
        public Color DisabledForeColor
        {
            get
            {
                return m_disabledForeColor;
            }
            set
            {
                if (m_disabledForeColor != value)
                {
                    NodeModelColorChangeArguments modelArgs = new NodeModelColorChangeArguments(this, m_disabledForeColor, value);
                    OnDisabledForeColorChanging(modelArgs);
                    m_disabledForeColor = value;
                    OnDisabledForeColorChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Same comparison and event order as the other color properties, raising the
        /// SelectedBackColor events.
        /// </summary>
        public Color SelectedBackColor
        {
            get
            {
                return m_selectedBackColor;
            }
            set
            {
                if (m_selectedBackColor != value)
                {
                    NodeModelColorChangeArguments modelArgs = new NodeModelColorChangeArguments(this, m_selectedBackColor, value);
                    OnSelectedBackColorChanging(modelArgs);
                    m_selectedBackColor = value;
                    OnSelectedBackColorChanged(modelArgs);
                }
            }
        }

        /// <summary>
        /// Background color backed by m_BackColor, which only this setter writes; it raises
        /// BackColorChanging and BackColorChanged.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                if (m_BackColor != value)
                {
                    NodeModelColorChangeArguments modelArgs = new NodeModelColorChangeArguments(this, m_BackColor, value);
                    OnBackColorChanging(modelArgs);
                    m_BackColor = value;
                    OnBackColorChanged(modelArgs);
                }
            }
        }



        /// <summary>
        /// Children associated with this NodeModel
        /// </summary>
        public LinkedList<NodeView> Children
        {
            // Returns the live list. Callers that add or remove entries change this model's
            // children directly, and no event is raised.
            get { return m_childrenModels; }
            // Replaces the whole collection without events or checks. A null value is stored as
            // given, after which Children returns null.
            set { m_childrenModels = value; }
        }


        /// <summary>
        /// Parent associated with this NodeModel object
        /// </summary>
        public NodeView Parent
        {
            // Plain get and set with no event. Parent is not updated from Children or the reverse,
            // so callers keep both links consistent themselves.
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// Virtual OnevtData block for the ValueChanging Event.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnValueChanging(NodeValueChangeArguments args)
        {
            // Protected virtual hook between the Node handler and the private Fire method. An
            // override that skips the base call stops ValueChanging from reaching this model's
            // subscribers.
            FireNodeValueChanging(args);
        }

        /// <summary>
        /// Virtual OnevtData block for the ValueChanged Event.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnValueChanged(NodeValueChangeArguments args)
        {
            // Reached from ValueChangedHandler once the Node reports a finished value change.
            // Overrides can react before this model's subscribers do by running their code ahead
            // of the base call.
            FireValueChanged(args);
        }

        /// <summary>
        /// Virtual OnevtData block for the TextChanging Event.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnTextChanging(NodeTextChangeArguments args)
        {
            // Reached from TextChangingHandler with the Node's own arguments, before the Node's
            // text has changed.
            FireTextChanging(args);
        }

        /// <summary>
        /// Virtual OnevtData block for the TextChanged Event.
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnTextChanged(NodeTextChangeArguments args)
        {
            // Reached from TextChangedHanlder after the Node reports its text change, and passes
            // those arguments unchanged to FireTextChanged.
            FireTextChanged(args);
        }

        /// <summary>
        /// Called by the Enabled setter before the field changes. An override runs first, but it
        /// can stop the change only by throwing, which also skips the assignment and the Changed
        /// event.
        /// </summary>
        protected virtual void OnEnabledStatusChanging(NodeModelStatusChangeArguments args)
        {
            FireEnabledStatusChanging(args);
        }

        /// <summary>
        /// Called after m_enabled already holds the new value, with the same arguments object that
        /// went to the Changing hook.
        /// </summary>
        protected virtual void OnEnabledStatusChanged(NodeModelStatusChangeArguments args)
        {
            FireEnabledStatusChanged(args);
        }

        /// <summary>
        /// Called by the Selected setter before m_selected changes, so Selected still returns the
        /// old value inside it.
        /// </summary>
        protected virtual void OnSelectedStatusChanging(NodeModelStatusChangeArguments args)
        {
            FireSelectedStatusChanging(args);
        }

        protected virtual void OnSelectedStatusChanged(NodeModelStatusChangeArguments args)
        {
            FireSelectedStatusChanged(args);
        }

        /// <summary>
        /// Called by the ChildrenExpanded setter before the flag flips; the Children list is
        /// untouched either way.
        /// </summary>
        protected virtual void OnChildrenExpandedStatusChanging(NodeModelStatusChangeArguments args)
        {
            FireChildrenExpandedStatusChanging(args);
        }

        protected virtual void OnChildrenExpandedStatusChanged(NodeModelStatusChangeArguments args)
        {
            FireChildrenExpandedStatusChanged(args);
        }

        /// <summary>
        /// Called by the Available setter before m_available changes; the matching Changed hook
        /// follows after the assignment.
        /// </summary>
        protected virtual void OnAvailableStatusChanging(NodeModelStatusChangeArguments args)
        {
            FireAvailableStatusChanging(args);
        }

        protected virtual void OnAvailableStatusChanged(NodeModelStatusChangeArguments args)
        {
            FireAvailableStatusChanged(args);
        }

        /// <summary>
        /// Called by the SpaceAbove setter while the old spacing is still stored; the arguments
        /// already carry both values.
        /// </summary>
        protected virtual void OnSpaceAboveChanging(NodeModelBufferChangeArguments args)
        {
            FireSpaceAboveChanging(args);
        }

        protected virtual void OnSpaceAboveChanged(NodeModelBufferChangeArguments args)
        {
            FireSpaceAboveChanged(args);
        }

        /// <summary>
        /// Called by the Indent setter while the old indent is still stored; the arguments already
        /// carry both values.
        /// </summary>
        protected virtual void OnIndentChanging(NodeModelBufferChangeArguments args)
        {
            FireIndentChanging(args);
        }

        protected virtual void OnIndentChanged(NodeModelBufferChangeArguments args)
        {
            FireIndentChanged(args);
        }

        /// <summary>
        /// Called while SelectedIcon still returns the previous image. The arguments hold a clone
        /// of that image, not the stored object.
        /// </summary>
        protected virtual void OnSelectedIconChanging(NodeModelImageChangeArguments args)
        {
            FireSelectedIconChanging(args);
        }

        protected virtual void OnSelectedIconChanged(NodeModelImageChangeArguments args)
        {
            FireSelectedIconChanged(args);
        }

        protected virtual void OnEnabledIconChanging(NodeModelImageChangeArguments args)
        {
            FireEnabledIconChanging(args);
        }

        protected virtual void OnEnabledIconChanged(NodeModelImageChangeArguments args)
        {
            FireEnabledIconChanged(args);
        }

        protected virtual void OnDisabledIconChanging(NodeModelImageChangeArguments args)
        {
            FireDisabledIconChanging(args);
        }

        protected virtual void OnDisabledIconChanged(NodeModelImageChangeArguments args)
        {
            FireDisabledIconChanged(args);
        }

        /// <summary>
        /// Called while SelectedFont still returns the previous font. The arguments hold a clone of
        /// it, or null when none was set.
        /// </summary>
        protected virtual void OnSelectedFontChanging(NodeModelFontChangeArguments args)
        {
            FireSelectedFontChanging(args);
        }

        protected virtual void OnSelectedFontChanged(NodeModelFontChangeArguments args)
        {
            FireSelectedFontChanged(args);
        }

        protected virtual void OnEnabledFontChanging(NodeModelFontChangeArguments args)
        {
            FireEnabledFontChanging(args);
        }

        protected virtual void OnEnabledFontChanged(NodeModelFontChangeArguments args)
        {
            FireEnabledFontChanged(args);
        }

        protected virtual void OnDisabledFontChanging(NodeModelFontChangeArguments args)
        {
            FireDisabledFontChanging(args);
        }

        protected virtual void OnDisabledFontChanged(NodeModelFontChangeArguments args)
        {
            FireDisabledFontChanged(args);
        }

        /// <summary>
        /// Called while SelectedForeColor still returns the previous color, which is also the old
        /// value in the arguments.
        /// </summary>
        protected virtual void OnSelectedForeColorChanging(NodeModelColorChangeArguments args)
        {
            FireSelectedForeColorChanging(args);
        }

        protected virtual void OnSelectedForeColorChanged(NodeModelColorChangeArguments args)
        {
            FireSelectedForeColorChanged(args);
        }

        protected virtual void OnEnabledForeColorChanging(NodeModelColorChangeArguments args)
        {
            FireEnabledForeColorChanging(args);
        }

        protected virtual void OnEnabledForeColorChanged(NodeModelColorChangeArguments args)
        {
            FireEnabledForeColorChanged(args);
        }

        /// <summary>
        /// Routes to FireDisabledForeColorChanging, which raises the DisabledColorChanging event.
        /// </summary>
        protected virtual void OnDisabledForeColorChanging(NodeModelColorChangeArguments args)
        {
            FireDisabledForeColorChanging(args);
        }

        /// <summary>
        /// Routes to FireDisabledForeColorChanged, which raises the DisabledColorChanged event
        /// after the field is updated.
        /// </summary>
        protected virtual void OnDisabledForeColorChanged(NodeModelColorChangeArguments args)
        {
            FireDisabledForeColorChanged(args);
        }

        protected virtual void OnSelectedBackColorChanging(NodeModelColorChangeArguments args)
        {
            FireSelectedBackColorChanging(args);
        }

        protected virtual void OnSelectedBackColorChanged(NodeModelColorChangeArguments args)
        {
            FireSelectedBackColorChanged(args);
        }

        protected virtual void OnBackColorChanging(NodeModelColorChangeArguments args)
        {
            FireBackColorChanging(args);
        }

        protected virtual void OnBackColorChanged(NodeModelColorChangeArguments args)
        {
            FireBackColorChanged(args);
        }



        #region Node/command firing methods

        /// <summary>
        /// The null check skips the call when nothing is subscribed. With several handlers
        /// attached, they run in subscription order, and one that throws stops the remaining
        /// handlers and propagates to the caller.
        /// </summary>
        private void FireNodeValueChanging(NodeValueChangeArguments args)
        {
            if (ValueChanging != null)
            {
                ValueChanging(args);
            }
        }

        private void FireValueChanged(NodeValueChangeArguments args)
        {
            if (ValueChanged != null)
            {
                ValueChanged(args);
            }
        }

        private void FireTextChanging(NodeTextChangeArguments args)
        {
            if (TextChanging != null)
            {
                TextChanging(args);
            }
        }

        private void FireTextChanged(NodeTextChangeArguments args)
        {
            if (TextChanged != null)
            {
                TextChanged(args);
            }
        }

        /// <summary>
        /// Raising EnabledStatusChanging happens before the Enabled setter assigns its field, so an
        /// exception here leaves m_enabled unchanged.
        /// </summary>
        private void FireEnabledStatusChanging(NodeModelStatusChangeArguments args)
        {
            if (EnabledStatusChanging != null)
            {
                EnabledStatusChanging(args);
            }
        }

        private void FireEnabledStatusChanged(NodeModelStatusChangeArguments args)
        {
            if (EnabledStatusChanged != null)
            {
                EnabledStatusChanged(args);
            }
        }

        private void FireSelectedStatusChanging(NodeModelStatusChangeArguments args)
        {
            if (SelectedStatusChanging != null)
            {
                SelectedStatusChanging(args);
            }
        }

        private void FireSelectedStatusChanged(NodeModelStatusChangeArguments args)
        {
            if (SelectedStatusChanged != null)
            {
                SelectedStatusChanged(args);
            }
        }

        private void FireChildrenExpandedStatusChanging(NodeModelStatusChangeArguments args)
        {
            if (ChildrenExpandedStatusChanging != null)
            {
                ChildrenExpandedStatusChanging(args);
            }
        }

        private void FireChildrenExpandedStatusChanged(NodeModelStatusChangeArguments args)
        {
            if (ChildrenExpandedStatusChanged != null)
            {
                ChildrenExpandedStatusChanged(args);
            }
        }

        private void FireAvailableStatusChanging(NodeModelStatusChangeArguments args)
        {
            if (AvailableStatusChanging != null)
            {
                AvailableStatusChanging(args);
            }
        }

        private void FireAvailableStatusChanged(NodeModelStatusChangeArguments args)
        {
            if (AvailableStatusChanged != null)
            {
                AvailableStatusChanged(args);
            }
        }

        /// <summary>
        /// Raising SpaceAboveChanging happens before the SpaceAbove setter assigns its field, so an
        /// exception here leaves the old spacing in place.
        /// </summary>
        private void FireSpaceAboveChanging(NodeModelBufferChangeArguments args)
        {
            if (SpaceAboveChanging != null)
            {
                SpaceAboveChanging(args);
            }
        }

        private void FireSpaceAboveChanged(NodeModelBufferChangeArguments args)
        {
            if (SpaceAboveChanged != null)
            {
                SpaceAboveChanged(args);
            }
        }

        private void FireIndentChanging(NodeModelBufferChangeArguments args)
        {
            if (IndentChanging != null)
            {
                IndentChanging(args);
            }
        }

        private void FireIndentChanged(NodeModelBufferChangeArguments args)
        {
            if (IndentChanged != null)
            {
                IndentChanged(args);
            }
        }

        /// <summary>
        /// Raising SelectedIconChanging happens before the image is replaced, so a throwing handler
        /// leaves the previous icon stored.
        /// </summary>
        private void FireSelectedIconChanging(NodeModelImageChangeArguments args)
        {
            if (SelectedIconChanging != null)
            {
                SelectedIconChanging(args);
            }
        }

        private void FireSelectedIconChanged(NodeModelImageChangeArguments args)
        {
            if (SelectedIconChanged != null)
            {
                SelectedIconChanged(args);
            }
        }

        private void FireEnabledIconChanging(NodeModelImageChangeArguments args)
        {
            if (EnabledIconChanging != null)
            {
                EnabledIconChanging(args);
            }
        }

        private void FireEnabledIconChanged(NodeModelImageChangeArguments args)
        {
            if (EnabledIconChanged != null)
            {
                EnabledIconChanged(args);
            }
        }

        private void FireDisabledIconChanging(NodeModelImageChangeArguments args)
        {
            if (DisabledIconChanging != null)
            {
                DisabledIconChanging(args);
            }
        }

        private void FireDisabledIconChanged(NodeModelImageChangeArguments args)
        {
            if (DisabledIconChanged != null)
            {
                DisabledIconChanged(args);
            }
        }

        /// <summary>
        /// Raising SelectedFontChanging happens before the font is replaced, so a throwing handler
        /// leaves the previous font stored.
        /// </summary>
        private void FireSelectedFontChanging(NodeModelFontChangeArguments args)
        {
            if (SelectedFontChanging != null)
            {
                SelectedFontChanging(args);
            }
        }

        private void FireSelectedFontChanged(NodeModelFontChangeArguments args)
        {
            if (SelectedFontChanged != null)
            {
                SelectedFontChanged(args);
            }
        }

        private void FireEnabledFontChanging(NodeModelFontChangeArguments args)
        {
            if (EnabledFontChanging != null)
            {
                EnabledFontChanging(args);
            }
        }

        private void FireEnabledFontChanged(NodeModelFontChangeArguments args)
        {
            if (EnabledFontChanged != null)
            {
                EnabledFontChanged(args);
            }
        }

        private void FireDisabledFontChanging(NodeModelFontChangeArguments args)
        {
            if (DisabledFontChanging != null)
            {
                DisabledFontChanging(args);
            }
        }

        private void FireDisabledFontChanged(NodeModelFontChangeArguments args)
        {
            if (DisabledFontChanged != null)
            {
                DisabledFontChanged(args);
            }
        }

        /// <summary>
        /// Raising SelectedForeColorChanging happens before the color field changes, so a throwing
        /// handler leaves the previous color stored.
        /// </summary>
        private void FireSelectedForeColorChanging(NodeModelColorChangeArguments args)
        {
            if (SelectedForeColorChanging != null)
            {
                SelectedForeColorChanging(args);
            }
        }

        private void FireSelectedForeColorChanged(NodeModelColorChangeArguments args)
        {
            if (SelectedForeColorChanged != null)
            {
                SelectedForeColorChanged(args);
            }
        }

        private void FireEnabledForeColorChanging(NodeModelColorChangeArguments args)
        {
            if (EnabledForeColorChanging != null)
            {
                EnabledForeColorChanging(args);
            }
        }

        private void FireEnabledForeColorChanged(NodeModelColorChangeArguments args)
        {
            if (EnabledForeColorChanged != null)
            {
                EnabledForeColorChanged(args);
            }
        }

        /// <summary>
        /// Checks and raises DisabledColorChanging, the event name used for the DisabledForeColor
        /// property.
        /// </summary>
        private void FireDisabledForeColorChanging(NodeModelColorChangeArguments args)
        {
            if (DisabledColorChanging != null)
            {
                DisabledColorChanging(args);
            }
        }

        private void FireDisabledForeColorChanged(NodeModelColorChangeArguments args)
        {
            if (DisabledColorChanged != null)
            {
                DisabledColorChanged(args);
            }
        }

        private void FireSelectedBackColorChanging(NodeModelColorChangeArguments args)
        {
            if (SelectedBackColorChanging != null)
            {
                SelectedBackColorChanging(args);
            }
        }

        private void FireSelectedBackColorChanged(NodeModelColorChangeArguments args)
        {
            if (SelectedBackColorChanged != null)
            {
                SelectedBackColorChanged(args);
            }
        }

        private void FireBackColorChanging(NodeModelColorChangeArguments args)
        {
            if (BackColorChanging != null)
            {
                BackColorChanging(args);
            }
        }

        private void FireBackColorChanged(NodeModelColorChangeArguments args)
        {
            if (BackColorChanged != null)
            {
                BackColorChanged(args);
            }
        }
            
        #endregion

        #region interceptor methods for Node events

        /// <summary>
        /// Subscribed to the Node's ValueChanging in the constructor. It passes the Node's
        /// arguments object on unchanged, so this model's subscribers get arguments created by the
        /// Node rather than by this model.
        /// </summary>
        private void ValueChangingHandler(NodeValueChangeArguments args)
        {
            OnValueChanging(args);
        }

        /// <summary>
        /// Subscribed to the Node's TextChanging in the constructor. It forwards into
        /// OnTextChanging so overrides of that hook also see Node text changes.
        /// </summary>
        private void TextChangingHandler(NodeTextChangeArguments args)
        {
            OnTextChanging(args);
        }

        /// <summary>
        /// Subscribed to the Node's ValueChanged in the constructor, and forwards the Node's
        /// arguments into OnValueChanged.
        /// </summary>
        private void ValueChangedHandler(NodeValueChangeArguments args)
        {
            OnValueChanged(args);
        }

        /// <summary>
        /// Subscribed to the Node's TextChanged in the constructor under this spelling, so renaming
        /// it requires changing that subscription as well.
        /// </summary>
        private void TextChangedHanlder(NodeTextChangeArguments args)
        {
            OnTextChanged(args);
        }

        #endregion        
    }
}
