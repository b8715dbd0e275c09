/*
 * Defines an owner-drawn combo box whose drop-down rows are split into weighted columns, each
 * showing one property of the item, together with the column definition type it reads. OnDrawItem
 * draws the closed edit area from Text, or from the italic Prompt when Text is empty. It draws
 * each list row by giving every column its FillWeight share of the width, and formats each cell
 * through FormatValue and GetFormatFlags. In DropDownList style, Text keeps an assigned string
 * that matches no item in m_Value while the selection is cleared. The control also implements
 * IDataGridViewEditingControl, so a DataGridView can host it as a cell editor: the grid stores
 * itself and the row index on it, and a text change marks the current cell dirty once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Holds how one drop-down column is laid out and formatted; OnDrawItem reads DisplayMember,
    /// FillWeight, Alignment, FormatString and FormatProvider for every row it draws.
    /// </summary>
    public class SageComboBoxColumnDef
    {
        private uint m_FillWeight;
        private string m_DisplayMember;
        private HorizontalAlignment m_Alignment;
        /// <summary>
        /// Stays null unless it is set; while it is null, FormatValue ignores FormatString and uses
        /// plain ToString.
        /// </summary>
        private IFormatProvider m_FormatProvider;
        private string m_FormatString;

        /// <summary>
        /// Defaults to an empty property name, a weight of 100 and left alignment.
        /// </summary>
        public SageComboBoxColumnDef()
            : this(string.Empty, 100, HorizontalAlignment.Left)
        {

        }

        public SageComboBoxColumnDef(string DisplayMember, uint FillWeight)
            : this(DisplayMember, FillWeight, HorizontalAlignment.Left)
        { }

        /// <summary>
        /// FormatString is not assigned here, so it stays null until it is set.
        /// </summary>
        public SageComboBoxColumnDef(string DisplayMember, uint FillWeight, HorizontalAlignment alignment)
        {
            m_FillWeight = FillWeight;
            m_DisplayMember = DisplayMember;
            m_Alignment = alignment;
            m_FormatProvider = null;
        }

        [Description("get/set the fill weight of this column.")]
        [Category("Appearance")]
        public uint FillWeight
        {
            get { return m_FillWeight; }
            set { m_FillWeight = value; }
        }

        [Description("get/set the property name to use to get the displayed value for this column.")]
        [Category("Appearance")]
        public string DisplayMember
        {
            get { return m_DisplayMember; }
            set { m_DisplayMember = value; }
        }

        [Description("get/set the Column data Alignment.")]
        [Category("Appearance")]
        public HorizontalAlignment Alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }

        [Description("get/set the Format provider to use with this column.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFormatProvider FormatProvider
        {
            get { return m_FormatProvider; }
            set { m_FormatProvider = value; }
        }

        [Description("get/set the Format string to use with this column's Format Provider.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string FormatString
        {
            get { return m_FormatString; }
            set { m_FormatString = value; }
        }
    }

    [DesignTimeVisible(true)]
    public class SageMultiColumnComboBox : ComboBox, IDataGridViewEditingControl
    {
        private HorizontalAlignment m_Alignment;
        /// <summary>
        /// Column list drawn for each drop-down row; assigning Columns replaces the whole list.
        /// </summary>
        private List<SageComboBoxColumnDef> m_columns = new List<SageComboBoxColumnDef>();
        /// <summary>
        /// Prompt text, drawn in italics in the edit area while Text is empty.
        /// </summary>
        private string m_defaultText;
        private bool m_disabledBackground;
        /// <summary>
        /// In DropDownList style, this is the last string assigned to Text; the getter returns it
        /// when nothing is selected.
        /// </summary>
        private string m_Value = string.Empty;
        /// <summary>
        /// While true, Text assignments in DropDownList style are ignored; it is set only around
        /// the selection reset in the Text setter.
        /// </summary>
        private bool m_blockTextReset;

        private DataGridView m_editingControlDataGridView;
        /// <summary>
        /// Stays -1 until the grid assigns a row through EditingControlRowIndex.
        /// </summary>
        private int m_editingControlRowIndex = -1;
        /// <summary>
        /// Set on the first text change after the flag was cleared; OnTextChanged notifies the grid
        /// only while it is false.
        /// </summary>
        private bool m_Modified;

        #region Designer Def Section

        public SageMultiColumnComboBox()
            : base()
        {
            this.InitializeComponent();
            // Owner-draw fixed mode makes the control call OnDrawItem for the edit area and for
            // each list row; the DrawMode property below has no setter, so the mode stays fixed.
            base.DrawMode = DrawMode.OwnerDrawFixed;
            this.SelectedIndex = -1;
        }

        [Category("Appearance")]
        [Description("Get/set the column Definitions for the Drop List.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<SageComboBoxColumnDef> Columns
        {
            get { return this.m_columns; }
            set { this.m_columns = value; }
        }

        [Description("The font used for the prompt text when there is no selection.")]
        [Category("Appearance")]
        [ReadOnly(true)]
        public new DrawMode DrawMode
        {
            get { return base.DrawMode; }
        }

        [Description("The text drawn when there is no selection.")]
        [Category("Appearance")]
        [DefaultValue(typeof(String), "")]
        public string Prompt
        {
            get { return this.m_defaultText; }
            set { this.m_defaultText = value; }
        }

        [Description("Enable the disabled background color when the control is disabled.")]
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "false")]
        public bool DisabledBackground
        {
            get { return this.m_disabledBackground; }
            set { this.m_disabledBackground = value; }
        }

        [Description("Get/Set the Text alignment of the Edit Control.")]
        [Category("Appearance")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlignment
        {
            get { return this.m_Alignment; }
            set { this.m_Alignment = value; }
        }

        public override string Text
        {
            get
            {
                // Only DropDownList style computes Text here; other styles return the base edit
                // text.
                if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    if (this.SelectedItem != null)
                    {
                        // Looks up the property named by DisplayMember on the selected item. If it
                        // exists, its value is formatted with the control's FormatString and
                        // FormatInfo; otherwise the item's own ToString is used.
                        System.ComponentModel.PropertyDescriptor pd =
                                            TypeDescriptor.GetProperties(this.SelectedItem)[this.DisplayMember];
                        if (pd != null)
                            return FormatValue(FormatString, pd.GetValue(SelectedItem), FormatInfo);
                        else
                            return this.SelectedItem.ToString();
                    }
                    else
                        return this.m_Value;
                }
                else
                    return base.Text;
            }
            set
            {
                if (this.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // Skipped while the selection is being cleared below, so any Text assignment
                    // made during that reset cannot overwrite m_Value.
                    if (!this.m_blockTextReset)
                    {
                        // Assigning the string already held does nothing, even if the selection
                        // has changed since it was stored.
                        if (this.m_Value != value)
                        {
                            this.m_Value = value;
                            // When an item's text matches exactly, setting base.Text selects that
                            // item. Otherwise the selection is cleared but m_Value keeps the
                            // unmatched string, which the getter then returns. Example: assigning
                            // "Other" with no such item leaves SelectedIndex at -1, and Text reads
                            // "Other".
                            if (this.FindStringExact(value) > -1)
                            {
                                base.Text = value;
                                return;
                            }
                            else
                            {
                                this.m_blockTextReset = true;
                                this.SelectedIndex = -1;
                                this.m_blockTextReset = false;
                            }
                        }
                    }
                }
                else
                    base.Text = value;
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // Selected rows use the highlight text color, so the text stays readable on the
            // highlight background.
            Color TextColor = (DrawItemState.Selected == (e.State & DrawItemState.Selected)) ?
                                SystemColors.HighlightText : this.ForeColor;

            // When the control is disabled and DisabledBackground is true, the background is not
            // painted.
            if (this.Enabled || !this.DisabledBackground)
                e.DrawBackground();
            // The ComboBoxEdit state marks the closed edit area, which shows a single value
            // instead of columns.
            if (DrawItemState.ComboBoxEdit == (e.State & DrawItemState.ComboBoxEdit))
            {
                if (string.IsNullOrEmpty(this.Text))
                {
                    // Builds a temporary italic copy of the control font for the prompt; the using
                    // block disposes it.
                    using (Font PromptFont = new Font(this.Font.Name, this.Font.Size, this.Font.Style | FontStyle.Italic, this.Font.Unit))
                    {
                        TextRenderer.DrawText(e.Graphics, m_defaultText, PromptFont, e.Bounds, TextColor, GetFormatFlags(TextAlignment));
                        PromptFont.Dispose();
                    }
                }
                else
                    TextRenderer.DrawText(e.Graphics, Text, this.Font, e.Bounds, TextColor, GetFormatFlags(TextAlignment));
            }
            else
            {
                // An index of -1 means there is no item, so nothing is drawn.
                if (e.Index > -1)
                {
                    // Each column gets its FillWeight share of the row width. Example: weights 30
                    // and 70 on a 200-pixel row give a total of 100, so the first cell is 60
                    // pixels wide, and the second starts 61 pixels in and is 140 wide.
                    uint FullFillWeight = this.CalcFullColumnWeight();
                    Rectangle bounds = e.Bounds;
                    foreach (SageComboBoxColumnDef col in this.m_columns)
                    {
                        decimal Weight = (decimal)col.FillWeight / (decimal)FullFillWeight;
                        bounds.Width = (int)((decimal)e.Bounds.Width * Weight);
                        // When the item has no property named by DisplayMember, the cell shows the
                        // item's ToString instead.
                        System.ComponentModel.PropertyDescriptor pd = TypeDescriptor.GetProperties(this.Items[e.Index])[col.DisplayMember];
                        if (pd != null)
                            TextRenderer.DrawText(e.Graphics, FormatValue(col.FormatString, pd.GetValue(this.Items[e.Index]), col.FormatProvider),
                                                    this.Font, bounds, TextColor, GetFormatFlags(col.Alignment));
                        else
                            TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), this.Font, bounds, TextColor, GetFormatFlags(col.Alignment));
                        // Moves the next cell past this one plus a one-pixel gap.
                        bounds.Offset((bounds.Width + 1), 0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string for null. The format string is applied only when a provider is
        /// given, the value is IFormattable and FormattingEnabled is on; otherwise plain ToString
        /// is used. Example: 3.5 with format "N2" and a provider is formatted through IFormattable,
        /// but with a null provider it just goes through ToString.
        /// </summary>
        protected string FormatValue(string FormatString, object value, IFormatProvider FormatProvider)
        {
            if (value == null) return string.Empty;
            if (FormatProvider != null && value is IFormattable && this.FormattingEnabled)
                return ((IFormattable)value).ToString(FormatString, FormatProvider);
            else
                return value.ToString();
        }

        /// <summary>
        /// Maps Right and Center to the matching TextRenderer flags; Left, or any other value,
        /// yields Default, which draws left-aligned.
        /// </summary>
        protected TextFormatFlags GetFormatFlags(HorizontalAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.Default;
            switch (align)
            {
                case HorizontalAlignment.Right:
                {
                    flags |= TextFormatFlags.Right;
                    break;
                }
                case HorizontalAlignment.Center:
                {
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                }
            }
            return flags;
        }

        /// <summary>
        /// Sums the column weights that OnDrawItem divides by. A weight of 0 counts as 100, and an
        /// empty column list returns 100. Example: weights 0 and 50 give 150.
        /// </summary>
        protected uint CalcFullColumnWeight()
        {
            uint result = 0;
            if (this.m_columns.Count == 0)
                result = 100;
            else
            {
                foreach (SageComboBoxColumnDef col in this.m_columns)
                {
                    result += (col.FillWeight == 0) ? 100u : col.FillWeight;
                }
            }
            return result;
        }

        private void InitializeComponent()
        {

        }

        #endregion Designer

        #region IDataGridViewEditingControl Members
        /// <summary>
        /// Copies the font and colors from the grid cell style, then maps its left, right and
        /// center alignments onto TextAlignment. NotSet leaves TextAlignment unchanged, and a null
        /// style changes nothing.
        /// </summary>
        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            if (dataGridViewCellStyle != null)
            {
                this.Font = dataGridViewCellStyle.Font;
                this.BackColor = dataGridViewCellStyle.BackColor;
                this.ForeColor = dataGridViewCellStyle.ForeColor;
                if (
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomLeft) ||
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopLeft) ||
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
                    )
                {
                    TextAlignment = HorizontalAlignment.Left;
                }
                else if (
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomRight) ||
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopRight) ||
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                    )
                {
                    TextAlignment = HorizontalAlignment.Right;
                }
                else if (
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.BottomCenter) ||
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.TopCenter) ||
                    (dataGridViewCellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter)
                    )
                {
                    TextAlignment = HorizontalAlignment.Center;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DataGridView EditingControlDataGridView
        {
            get
            {
                return m_editingControlDataGridView;
            }
            set
            {
                m_editingControlDataGridView = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object EditingControlFormattedValue
        {
            get
            {
                return Text;
            }
            set
            {
                // Null is ignored, and Text is assigned only when the string differs from the
                // current Text.
                if (value != null && Text != value.ToString())
                    Text = value.ToString();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int EditingControlRowIndex
        {
            get
            {
                return m_editingControlRowIndex;
            }
            set
            {
                m_editingControlRowIndex = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool EditingControlValueChanged
        {
            get
            {
                return m_Modified;
            }
            set
            {
                m_Modified = value;
            }
        }

        /// <summary>
        /// Base handlers run first. Then, while a grid hosts the control, the first change since
        /// the flag was cleared marks the current cell dirty, and later changes do not notify
        /// again.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (m_editingControlDataGridView != null && !m_Modified)
            {
                m_Modified = true;
                m_editingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }
        /// <summary>
        /// Arrow, Home and End keys are always kept by the control so it can navigate in place; any
        /// other key is kept only when the grid does not want it. Example: Tab, when the grid wants
        /// it, returns false, so the grid handles it.
        /// </summary>
        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            Keys pressedKey = keyData & Keys.KeyCode;

            // We need to handle this when user tries to get out of the edit mode
            bool bHandled = !dataGridViewWantsInputKey;

            switch (pressedKey)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    {
                        bHandled = true;
                        break;
                    }
                default:
                    break;
            }

            return bHandled;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Cursor EditingPanelCursor
        {
            get
            {
                return DefaultCursor;
            }
        }

        /// <summary>
        /// Ignores the context and returns the same Text as EditingControlFormattedValue.
        /// </summary>
        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        /// <summary>
        /// Either selects all the text, or puts the caret after the last character with nothing
        /// selected.
        /// </summary>
        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
            else
            {
                // Do not select all the text, but
                // position the caret at the end of the text
                SelectionStart = Text.Length;
                SelectionLength = 0;
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool RepositionEditingControlOnValueChange
        {
            // Returning false means the grid does not move the control when the value changes.
            get
            {
                return false;
            }
        }

        #endregion
    }
}
