/*
 * Shows tooltips for hot spots: a ToolTip subclass subscribes to a parent control tree and keeps
 * following controls as they are added or removed. Any control in that tree implementing
 * ISageHotSpotControl gets its hot-spot enter and leave events wired. On enter, the help id is
 * looked up through a content provider and the result becomes that control's tooltip; on leave,
 * the tooltip is cleared. Two serialization binders and a converter round-trip objects through
 * BinaryFormatter so three named types come back as chosen Type objects. A UI Automation provider
 * reports an id and a name, and a DataGridView column and cell share a combo-box style that a cell
 * clones on its first own change and copies into the editing combo box.
 */
namespace Sage.DALRONO.RALNONO.Framework.UI.Controls {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    #region SageToolTipController
    /// <summary>
    /// Makes ToolTipKey an extender property on each Control in the designer, backed by the
    /// GetToolTipKey and SetToolTipKey pair below.
    /// </summary>
    [ProvideProperty("ToolTipKey", typeof(Control))]
    [DesignTimeVisible(true)]
    public class SageToolTipController : ToolTip {
        #region Fields

        /// <summary>
        /// Root of the subscribed control tree; change it only through Parent so the old tree is
        /// unsubscribed before the new one is wired.
        /// </summary>
        private Control                          m_parent                 = null;
        private ISageToolTipContentProvider      m_contentProvider        = null;
        /// <summary>
        /// Holds one key per control, with null allowed as a key value; created on first use by
        /// ToolTipKeyMap.
        /// </summary>
        private Dictionary<Control, string>      m_toolTipKeyMap          = null;
        /// <summary>
        /// Added and removed handler delegates are built once and reused for both subscribing and
        /// unsubscribing.
        /// </summary>
        private ControlEventHandler              m_controlAddedHandler    = null;
        private ControlEventHandler              m_controlRemovedHandler  = null;
        private HotSpotEventHandler              m_hotSpotMouseEnterHandler = null;
        #endregion
        #region Construction/Initialization
        public SageToolTipController() {
        }
        /// <summary>
        /// Assigning Parent here wires the whole existing tree as soon as the controller is built.
        /// </summary>
        public SageToolTipController(Control parent) : this() {
            Parent               = parent;
        }
        #endregion
        #region Properties
        public Control Parent {
            get {
                return m_parent;
            }
            set {
                // Assigning the current value does nothing, so a tree is not subscribed twice;
                // assigning null only unsubscribes, because traversal returns at once for null.
                if (m_parent != value) { 
                    TraverseControlsForEvents(m_parent, false);
                    TraverseControlsForEvents(value, true);

                    m_parent = value; 
                }
            }
        }
        public ISageToolTipContentProvider ContentProvider {
            get {
                return m_contentProvider;
            }
            set {
                m_contentProvider = value;
            }
        }
        #endregion
        #region ConditionalFocusInterface

        [Browsable(true)]
        public string GetToolTipKey(Control control) {
            // Returns null both for a null control and for a control that has no entry.
            string key = null;
            if ((control != null) && (ToolTipKeyMap.ContainsKey(control))) {
                key = ToolTipKeyMap[control];
            }
            return key;
        }
        [Browsable(true)]
        public void SetToolTipKey(Control control, string key) {
            // A null control is ignored; a second call for the same control overwrites its key.
            if (control != null) {
                ToolTipKeyMap[control] = key;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string GetToolTip(Control control) {
            // Passes straight to the base ToolTip; the attributes only hide it from the property
            // grid and IntelliSense.
            return base.GetToolTip(control);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetToolTip(Control control, string toolTip) {
            base.SetToolTip(control,toolTip);
        }
        #endregion
        #region Control Traversal/Event Handling

        protected ControlEventHandler ControlAddedHandler {
            get {
                if (m_controlAddedHandler == null) {
                    m_controlAddedHandler  = new ControlEventHandler(control_ControlAdded);
                }
                return m_controlAddedHandler;
            }
        }
        protected ControlEventHandler ControlRemovedHandler {
            get {
                if (m_controlRemovedHandler == null) {
                    m_controlRemovedHandler = new ControlEventHandler(control_ControlRemoved);
                }
                return m_controlRemovedHandler;
            }
        }
        /// <summary>
        /// The hot-spot enter event is routed to toolTipControl_ToolTipChanged, which fetches the
        /// text from ContentProvider.
        /// </summary>
        protected HotSpotEventHandler HotSpotMouseEnterHandler {
            get {
                if (m_hotSpotMouseEnterHandler == null) {
                    m_hotSpotMouseEnterHandler = new HotSpotEventHandler(toolTipControl_ToolTipChanged);
                }
                return m_hotSpotMouseEnterHandler;
            }
        }
        protected Dictionary<Control, string> ToolTipKeyMap {
            get {
                if (m_toolTipKeyMap == null) {
                    m_toolTipKeyMap = new Dictionary<Control, string>();
                }
                return m_toolTipKeyMap;
            }
        }
        /// <summary>
        /// Recurses depth-first, handling children before the control itself: for a form holding a
        /// panel that holds a button, the order is button, panel, form. Each control in the tree
        /// gets ControlAdded and ControlRemoved handlers, so controls added later at any depth are
        /// wired too. Removal runs the same walk with isAdding false.
        /// </summary>
        protected virtual void TraverseControlsForEvents(Control control, bool isAdding) {
            if (control == null) {
                return;
            }
            foreach (Control childControl in control.Controls) {
                TraverseControlsForEvents(childControl, isAdding);
            }
            if (isAdding) {
                control.ControlAdded   += ControlAddedHandler;
                control.ControlRemoved += ControlRemovedHandler;
            }else{
                control.ControlAdded   -= ControlAddedHandler;
                control.ControlRemoved -= ControlRemovedHandler;
            }

            // Only controls that implement ISageHotSpotControl get hot-spot handlers; the rest are
            // wired only for add and remove tracking.
            ISageHotSpotControl toolTipControl = control as ISageHotSpotControl;
            if (toolTipControl != null) {
                if (isAdding) {
                    toolTipControl.HotSpotMouseEnter += HotSpotMouseEnterHandler;
                    // A new delegate is built here; removing one built the same way works because
                    // delegates with the same target and method compare equal.
                    toolTipControl.HotSpotMouseLeave += new HotSpotEventHandler(toolTipControl_HotSpotMouseLeave);
                } else {
                    toolTipControl.HotSpotMouseEnter -= HotSpotMouseEnterHandler;
                    toolTipControl.HotSpotMouseLeave -= new HotSpotEventHandler(toolTipControl_HotSpotMouseLeave);
                }
            }
        }

        private void control_ControlAdded(object sender, ControlEventArgs e) {
            // The added control's whole subtree is wired, not only the control itself.
            TraverseControlsForEvents(e.Control, true);
        }

        private void control_ControlRemoved(object sender, ControlEventArgs e) {
            // Unwires the removed control and all its descendants so the controller stops reacting
            // to them.
            TraverseControlsForEvents(e.Control, false);
        }

        public void toolTipControl_ToolTipChanged(object sender, HotSpotMouseEventArgs e) {
            // Stays null when the event has no help id or no provider is set, which leaves the
            // control with no tooltip text.
            string newToolTip = null;
            if ((e.HelpId != null) && (ContentProvider != null)) {
                newToolTip   = ContentProvider.GetToolTip(e.HelpId);
            }
            // Requires the sender to be a Control; any other sender makes the cast throw
            // InvalidCastException.
            base.SetToolTip((Control) sender, newToolTip);
        }
        public virtual void ToolTipChanged(Control control, string newTip) {
        }

        private void toolTipControl_HotSpotMouseLeave(object sender, HotSpotMouseEventArgs e) {
            LeftHotspot(sender);
        }
        /// <summary>
        /// Virtual so subclasses can change what leaving a hot spot does; this version clears the
        /// sender's tooltip and needs a Control sender.
        /// </summary>
        public virtual void LeftHotspot(object sender) {
            base.SetToolTip((Control)sender, null);
        }
        #endregion


        /// <summary>
        /// Calls are dropped from builds without the DEBUG symbol, so there the caller's toolTip
        /// keeps its value. Needs Parent and its TopLevelControl to be set, or the dereferences
        /// throw.
        /// </summary>
        [Conditional("DEBUG")]
        protected void GetDebugToolTip(HotSpotMouseEventArgs e, ref string toolTip) {
            // Overwrites any incoming text with the hot spot id, help id, form name and form
            // title, one per line.
            toolTip       = "ToolTip has not been set for HotSpot: " + e.HotSpotId + " with ToolTipKey: " + e.HelpId;
            toolTip      += "\nForm:  "       + this.Parent.TopLevelControl.Name;
            toolTip      += "\nForm Title:  " + this.Parent.TopLevelControl.Text;
        }
    }
    #endregion
    #region Serialization Binders
    /// <summary>
    /// Maps any type name containing one of three markers to the matching compiled type and ignores
    /// the assembly name. The tests run in order and the first match wins. A name with none of the
    /// markers throws ArgumentException.
    /// </summary>
    internal class ConcurrentTypesBinder : SerializationBinder {
        #region Singleton
        protected static ConcurrentTypesBinder ms_instance = null;
        public static ConcurrentTypesBinder Instance {
            get {
                if (ms_instance == null) {
                    ms_instance = new ConcurrentTypesBinder();
                }
                return ms_instance;
            }
        }
        #endregion
        /// <summary>
        /// Called by BinaryFormatter for each type it meets while deserializing, so every type in
        /// the stream has to match one of the markers.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = null;
            if (typeName.Contains("CT_SageLabelMarkup")) {
                type = typeof(CT_SageLabelMarkup);
            } else if (typeName.Contains("CT_HotSpot")) {
                type = typeof(CT_HotSpot);
            } else if (typeName.Contains("Enum_HotSpotType")) {
                type = typeof(Enum_HotSpotType);
            } else {
                throw new ArgumentException();
            }
            return type;
        }
    }
    /// <summary>
    /// Works like ConcurrentTypesBinder, but each marker is looked up in an AppDomain data slot of
    /// the same name instead of a compiled type.
    /// </summary>
    internal class StoredTypesBinder : SerializationBinder {
        #region Singleton
        protected static StoredTypesBinder ms_instance = null;
        public static StoredTypesBinder Instance {
            get {
                if (ms_instance == null) {
                    ms_instance = new StoredTypesBinder();
                }
                return ms_instance;
            }
        }
        #endregion
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = null;
            // The slots must be filled with AppDomain.SetData before deserializing; an empty slot,
            // or one holding something other than a Type, gives null through the as cast.
            AppDomain domain = AppDomain.CurrentDomain;
            if (typeName.Contains("CT_SageLabelMarkup")) {
                type = domain.GetData("CT_SageLabelMarkup") as Type;
            } else if (typeName.Contains("CT_HotSpot")) {
                type = domain.GetData("CT_HotSpot") as Type;
            } else if (typeName.Contains("Enum_HotSpotType")) {
                type = domain.GetData("Enum_HotSpotType") as Type;
            } else {
                // An unknown type name shows a message box with the assembly and type name, then
                // throws ArgumentException.
                MessageBox.Show("oophs...."  +  assemblyName + "\n" + typeName);
                throw new ArgumentException();
            }
            return type;
        }
    }
    #endregion
    #region SerializeTypeConverter
    /// <summary>
    /// Converts an object by serializing it and deserializing the bytes with a caller-chosen
    /// binder. The result has the same data but uses the types the binder picks, for example
    /// ConcurrentTypesBinder's compiled types or StoredTypesBinder's slot types.
    /// </summary>
    internal class SerializeTypeConverter {
        /// <summary>
        /// One formatter is shared by all calls; the Binder and AssemblyFormat set in ConvertToType
        /// stay on it after the call returns.
        /// </summary>
        protected static BinaryFormatter ms_formatter = null;
        protected static BinaryFormatter Formatter {
            get {
                if (ms_formatter == null) {
                    ms_formatter      = new BinaryFormatter();
                }
                return ms_formatter;
            }
        }
        public static object ConvertToType(SerializationBinder typesBinder, object conversionObject) {
            BinaryFormatter formatter           = Formatter;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {

                // Serializes first so the bytes record the object's own types; the binder only
                // takes part when reading them back.
                formatter.Serialize(ms, conversionObject);
                // Simple assembly style matches assemblies by simple name during deserialization
                // rather than by full identity.
                formatter.AssemblyFormat        = FormatterAssemblyStyle.Simple;
                // Rewinds to the start; without this, Deserialize would begin reading at the end
                // of the stream.
                ms.Position                     = 0;

                formatter.Binder                = typesBinder;
                // Returns a new object graph; the object passed in is left as it was.
                conversionObject                = formatter.Deserialize(ms);
            }
            return conversionObject;
        }
    }
    #endregion
}

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.Support {
    using System;
    using System.Collections.Generic;
    using System.Windows.Automation;
    using System.Windows.Automation.Provider;

    #region AutomationElementProvider
    /// <summary>
    /// Provides the base elements for a Winforms Automation Provider for Testing.
    /// Since second or third tier objects in a Winforms application
    /// do not provide a member as a provider, they must be added explicitly
    /// when navigating for Winforms Automation.
    /// </summary>
    public class AutomationElementProvider : IRawElementProviderSimple {
        // Properties
        public string AutomationID { get; set; }
        /// <summary>
        /// Returned for the UI Automation Name property.
        /// </summary>
        public string Name { get; set; }
        public IRawElementProviderSimple HostRawElementProvider {
            // Null means this provider has no host element of its own.
            get { return null; }
        }
        public ProviderOptions ProviderOptions {
            // OverrideProvider marks this as an override provider, so UI Automation combines its
            // values with other providers for the same element.
            get { return ProviderOptions.OverrideProvider; }
        }
        // Methods
        object IRawElementProviderSimple.GetPropertyValue(int propId) {
            // Only AutomationId and Name are answered; null for any other property id means the
            // provider does not supply it.
            if (propId == AutomationElementIdentifiers.AutomationIdProperty.Id)
                return AutomationID;
            if (propId == AutomationElementIdentifiers.NameProperty.Id)
                return Name;

            return null;
        }
        public object GetPatternProvider(int patternId) {
            // No control patterns are supported, so any pattern request gets null.
            return null;
        }
    }
    #endregion
}

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.GridColumns {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    /// <summary>
    /// Represents a column of SageMultiColumnComboBoxGridCell
    /// </summary>
    public class SageMultiColumnComboBoxGridColumn : DataGridViewTextBoxColumn {
        /// <summary>
        /// Makes SageMultiColumnComboBoxGridCell the cell template, so the grid builds new cells in
        /// this column from it.
        /// </summary>
        public SageMultiColumnComboBoxGridColumn() : this(
            new Sage.DALRONO.RALNONO.Framework.UI.Controls.GridCells.SageMultiColumnComboBoxGridCell()) {
        }
        /// <summary>
        /// A cell without its own style reads this object through InternalStyle, so setting a
        /// column property changes every such cell.
        /// </summary>
        private SageMultiColumnComboBoxStyle m_sageStyle = new SageMultiColumnComboBoxStyle();
        /// <summary>
        /// Lets subclasses supply a different cell template.
        /// </summary>
        protected SageMultiColumnComboBoxGridColumn(DataGridViewCell newCellTemplate) { this.CellTemplate = newCellTemplate; }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        #region SageComboBoxStyle Specific Styles

        #region Columns
        [Category("Appearance")]
        [Description("Get/set the column Definitions for the Drop List.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SageComboBoxColumnDef> Columns {
            get { return m_sageStyle.Columns; }
            set { m_sageStyle.Columns = value; }
        }        
        #endregion

        #region Horizontal Alignment
        /// <summary>
        /// The default value only tells the designer what to omit; the real value comes from the
        /// shared style.
        /// </summary>
        [DefaultValue(HorizontalAlignment.Left)]
        [Description("Get/Set the Text alignment of the Edit Control.")]
        [Category("Appearance")]
        public HorizontalAlignment TextAlignment {
            get { return m_sageStyle.TextAlignment; }
            set { m_sageStyle.TextAlignment = value; }
        }
        #endregion

        #region DropHeight and DropWidth
        /// <summary>
        /// The min recommended height is 75 which usually gives you two full
        /// items in a drop down, the default is 106 which will normally give
        /// you room to drop three full items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(106)]
        public int DropDownHeight {
            get { return m_sageStyle.DropDownHeight; }
            set { m_sageStyle.DropDownHeight = value; }
        }
        #endregion

        #region DropDownStyle
        [RefreshProperties(RefreshProperties.Repaint)]
        public ComboBoxStyle DropDownStyle {
            get { return m_sageStyle.DropDownStyle; }
            set { m_sageStyle.DropDownStyle = value; }
        }
        /// <summary>
        /// A value of zero or less is not copied to the editing control by the cell.
        /// </summary>
        public int DropDownWidth {
            get { return m_sageStyle.DropDownWidth; }
            set { m_sageStyle.DropDownWidth = value; }
        }

        #endregion
        #region DataSource
        [DefaultValue("")]
        [AttributeProvider(typeof(IListSource))]
        [RefreshProperties(RefreshProperties.Repaint)]
        public object DataSource {
            get { return m_sageStyle.DataSource; }
            set { m_sageStyle.DataSource = value; }
        }
        [DefaultValue("")]
        public string ValueMember {
            get { return m_sageStyle.ValueMember; }
            set { m_sageStyle.ValueMember = value; }
        }
        [DefaultValue("")]
        public string DisplayMember {
            get { return m_sageStyle.DisplayMember; }
            set { m_sageStyle.DisplayMember = value; }
        }
        #endregion
        #region Extended style property
        /// <summary>
        /// Hidden from the designer; the public properties above read and write the same object
        /// through m_sageStyle.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal SageMultiColumnComboBoxStyle InternalStyle {
            get {
                // If the style was set to null, the next read builds a fresh one through
                // CreateExtendedStyle.
                if (m_sageStyle == null) {
                    m_sageStyle = CreateExtendedStyle();
                }
                return m_sageStyle;
            }
            set {
                m_sageStyle = value;
            }
        }
        /// <summary>
        /// Virtual so a derived column can supply a derived style type.
        /// </summary>
        protected virtual SageMultiColumnComboBoxStyle CreateExtendedStyle() {
            return new SageMultiColumnComboBoxStyle();
        }
        #endregion
        #endregion

        /// <summary>
        /// The Clone method overrides and replicates the inherited Clone behavior
        /// </summary>
        public override object Clone() {
            SageMultiColumnComboBoxGridColumn target =
                base.Clone() as Sage.DALRONO.RALNONO.Framework.UI.Controls.GridColumns.SageMultiColumnComboBoxGridColumn;
            // The copy gets its own clone of the style, so editing one column's style leaves the
            // other's alone.
            if (InternalStyle != null) {
                target.InternalStyle = InternalStyle.Clone() as SageMultiColumnComboBoxStyle;
            } else {
                target.InternalStyle = null;
            }
            return target;
        }
    }
}

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.GridCells {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    /// <summary>
    /// Until one of its setters runs, a cell reads the owning column's style; the first setter
    /// gives the cell its own copy, and InitializeEditingControl pushes the result into the editing
    /// combo box.
    /// </summary>
    public class SageMultiColumnComboBoxGridCell : DataGridViewTextBoxCell {
        /// <summary>
        /// Null means the cell uses the owning column's style.
        /// </summary>
        private SageMultiColumnComboBoxStyle m_sageStyle;
        public SageMultiColumnComboBoxGridCell() {
        }

        #region View Management

        /// <summary>
        /// Returns the combo box unless EditOnly is set; then EditOnlyType, or the base text box
        /// editor when that is null. Reading EditOnly needs a custom style or an owning
        /// SageMultiColumnComboBoxGridColumn, since otherwise InternalStyle is null.
        /// </summary>
        public override Type EditType {
            get {
                if (!EditOnly) {
                    return typeof(Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMultiColumnComboBox);
                }else{
                    if (EditOnlyType != null) {
                        return EditOnlyType;
                    } else {
                        return base.EditType;
                    }
                }
            }
        }
        public override object Clone() {
            SageMultiColumnComboBoxGridCell target = base.Clone() as Sage.DALRONO.RALNONO.Framework.UI.Controls.GridCells.SageMultiColumnComboBoxGridCell;
            // A cell still sharing the column style yields a copy that shares it too; only a
            // custom style is cloned.
            if (m_sageStyle == null) {
                target.InternalStyle = null;
            }else {
                target.InternalStyle = InternalStyle.Clone() as SageMultiColumnComboBoxStyle;
            }
            return target;
        }

        /// <summary>
        /// The InitializeEditingControl method is overridden to accomplish two things: (A) Make sure that the
        /// specific editing control is the kind of editing control that will be hosted for editing the column's
        /// large text, (B) pass specific implementation info and the string for editing.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex,
                                object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
            // The base call runs first, then the grid's editing control is configured only when it
            // really is a SageMultiColumnComboBox.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMultiColumnComboBox ctl = 
                                                    this.DataGridView.EditingControl as Sage.DALRONO.RALNONO.Framework.UI.Controls.SageMultiColumnComboBox;
            if (ctl != null) {
                // Specific properties
                ctl.DropDownStyle   = ExtendedStyle.DropDownStyle;
                ctl.Columns         = ExtendedStyle.Columns;
                ctl.DataSource      = ExtendedStyle.DataSource;
                ctl.DisplayMember   = ExtendedStyle.DisplayMember;
                ctl.DropDownHeight  = ExtendedStyle.DropDownHeight;
                // A width of zero or less leaves the control's own drop-down width unchanged.
                if (ExtendedStyle.DropDownWidth > 0) {
                    ctl.DropDownWidth = ExtendedStyle.DropDownWidth;
                }
                ctl.TextAlignment   = ExtendedStyle.TextAlignment;
                ctl.ValueMember     = ExtendedStyle.ValueMember;
                // Formatting
                ctl.FormatInfo      = InheritedStyle.FormatProvider;
                ctl.FormatString    = InheritedStyle.Format;
                ctl.FormattingEnabled = InheritedStyle.FormatProvider != null;
                // A null initial value shows as empty text instead of throwing on ToString.
                if (initialFormattedValue == null) {
                    ctl.Text = string.Empty;
                }else{
                    ctl.Text = initialFormattedValue.ToString();
                }
            }
        }
        #endregion

        #region Specific Styles

        #region SageMultiColumnComboBox Specific Styles
        #region Columns
        /// <summary>
        /// Setters call VerifyCustomStyle first so the change lands in a cell-owned copy. For
        /// example, setting DropDownHeight to 200 on a cell whose column has 106 clones the column
        /// style, sets 200 on the clone, and leaves the column and other cells at 106.
        /// </summary>
        public List<SageComboBoxColumnDef> Columns {
            get { return InternalStyle.Columns; }
            set { VerifyCustomStyle(); InternalStyle.Columns = value; }
        }
        #endregion
        #region Horizontal Alignment
        public HorizontalAlignment TextAlignment {
            get { return InternalStyle.TextAlignment; }
            set { VerifyCustomStyle(); InternalStyle.TextAlignment = value; }
        }
        #endregion
        #region DropHeight and DropWidth
        /// <summary>
        /// The min recommended height is 75 which usually gives you two full
        /// items in a drop down, the default is 106 which will normally give
        /// you room to drop three full items.
        /// </summary>
        public int DropDownHeight {
            get { return InternalStyle.DropDownHeight; }
            set { VerifyCustomStyle(); InternalStyle.DropDownHeight = value; }
        }
        public ComboBoxStyle DropDownStyle {
            get { return InternalStyle.DropDownStyle; }
            set { VerifyCustomStyle(); InternalStyle.DropDownStyle = value; }
        }
        public int DropDownWidth {
            get { return InternalStyle.DropDownWidth; }
            set { VerifyCustomStyle(); InternalStyle.DropDownWidth = value; }
        }
        #endregion
        #region DataSource
        public object DataSource {
            get { return InternalStyle.DataSource; }
            set { VerifyCustomStyle(); InternalStyle.DataSource = value; }
        }
        public string ValueMember {
            get { return InternalStyle.ValueMember; }
            set { VerifyCustomStyle(); InternalStyle.ValueMember = value; }
        }
        public string DisplayMember {
            get { return InternalStyle.DisplayMember; }
            set { VerifyCustomStyle(); InternalStyle.DisplayMember = value; }
        }
        #endregion

        #region EditOnly
        /// <summary>
        /// Switches EditType from the combo box to EditOnlyType or the base editor.
        /// </summary>
        public bool EditOnly {
            get { return InternalStyle.EditOnly; }
            set { VerifyCustomStyle(); InternalStyle.EditOnly = value; }
        }
        public Type EditOnlyType {
            get { return InternalStyle.EditType; }
            set { VerifyCustomStyle(); InternalStyle.EditType = value; }
        }
        #endregion
        protected virtual void VerifyCustomStyle() {
            // Clones only once; later setters keep using the same copy. If there is no custom
            // style and no matching owner column, the style stays null and the setter that called
            // this throws.
            if (!HasCustomStyle) {
                // clone the generic defined style from the Column.
                Sage.DALRONO.RALNONO.Framework.UI.Controls.GridColumns.SageMultiColumnComboBoxGridColumn owner =
                    this.OwningColumn as Sage.DALRONO.RALNONO.Framework.UI.Controls.GridColumns.SageMultiColumnComboBoxGridColumn;
                if (owner != null) {
                    InternalStyle = owner.InternalStyle.Clone() as SageMultiColumnComboBoxStyle;
                }
            }
        }
        #region ExtendedStyle
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCustomStyle {
            // True once a setter, VerifyCustomStyle or an InternalStyle or ExtendedStyle
            // assignment has given the cell its own style.
            get { return m_sageStyle != null; }
        }
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SageMultiColumnComboBoxStyle ExtendedStyle {
            get {
                // The getter hands out a clone, so a caller editing it does not change the cell.
                // The setter stores the object itself, which makes the style custom and shared
                // with that caller.
                SageMultiColumnComboBoxStyle style = InternalStyle;
                if (style != null) {
                    style = style.Clone() as SageMultiColumnComboBoxStyle;
                }
                return style;
            }
            set { InternalStyle = value; }
        }
        /// <summary>
        /// Access the internal style object to access/set aspects of the style
        /// </summary>
        internal SageMultiColumnComboBoxStyle InternalStyle {
            get {
                // Falls back to the owning column's live style; the result is null when the cell
                // has no style of its own and no SageMultiColumnComboBoxGridColumn owner.
                SageMultiColumnComboBoxStyle style = m_sageStyle;
                if (style == null) {
                    Sage.DALRONO.RALNONO.Framework.UI.Controls.GridColumns.SageMultiColumnComboBoxGridColumn owner =
                        this.OwningColumn as Sage.DALRONO.RALNONO.Framework.UI.Controls.GridColumns.SageMultiColumnComboBoxGridColumn;
                    if (owner != null) {
                        style = owner.InternalStyle;
                    }
                }
                return style;
            }
            // Assigning null returns the cell to the column's shared style.
            set { m_sageStyle = value; }
        }
        /// <summary>
        /// Lets subclasses reach the effective style, which is either the cell's own or the
        /// column's.
        /// </summary>
        protected SageMultiColumnComboBoxStyle GetInternalStyle() { return InternalStyle; }
        #endregion
        #endregion
        #endregion
    }
}
