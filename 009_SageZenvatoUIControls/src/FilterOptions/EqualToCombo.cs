/*
 * Filter panel offering only an "equal to" operation, with the value picked from a list box filled
 * from SelectionList. The operator is fixed to EqualTo, so FromText and FromIndex map to the list
 * box, while the To members return empty or -1. Selection changes and leaving the list box go
 * through ValueChanged, which stores the picked index via SetFieldIndex and fires
 * FilterValueChanged. Loading the list resizes the list box to its widest item, within fixed
 * bounds, adding room for a vertical scroll bar when the items overflow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Zenvato.Common;
using System.Drawing;
using System.Runtime.InteropServices;
using Sage.Zenvato.DataTypes.FilterOptions;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
	[System.ComponentModel.DesignTimeVisible(true)]
  public class EqualToCombo : ComboBasedFilterPanel
  {
    /// <summary>
    /// Sole field identifier passed to ValueChanged; SetFieldIndex ignores it because this panel
    /// has a single value.
    /// </summary>
    protected enum FieldValueChanged
    {
      EqualTo
    };

    /// <summary>
    /// Index last reported through ValueChanged; EqualToIndex returns this rather than the list
    /// box's live selection, and -1 means none.
    /// </summary>
    private int m_equalToValue = -1;
    private List<string> m_selectionList;

    /// <summary>
    /// Index passed to GetSystemMetrics in the static constructor; the result is cached in
    /// VSCROLL_BAR_WIDTH for SizeListboxToText.
    /// </summary>
    protected const int SM_CXVSCROLL = 20;
    /// <summary>
    /// Lower and upper bounds, in pixels, on the width computed by SizeListboxToText.
    /// </summary>
    private const int MIN_LISTBOX_WIDTH = 125;
    private const int MAX_LISTBOX_WIDTH = 400;
    private static int VSCROLL_BAR_WIDTH;

    [DllImport("user32.dll")]
    static extern int GetSystemMetrics(int nIndex);

    static EqualToCombo()
    {
      VSCROLL_BAR_WIDTH = GetSystemMetrics(SM_CXVSCROLL);
    }

    /// <summary>
    /// The SelectedOperation setter stores EqualTo whatever it is given, and the list box starts
    /// with no selection.
    /// </summary>
    public EqualToCombo()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
      
			m_panelType = FilterPanelTypes.EqualToCombo;

			this.SelectedOperation = eFilterOperator.EqualTo;

      m_listbox_EqualTo.SelectedIndex = NoneSelectedIndex;
		}

		#region Property Methods
		/// <summary>
		/// Fixed to EqualTo: the getter ignores m_selectedOperation and the setter stores EqualTo
		/// regardless of the value passed.
		/// </summary>
		[
			Category("Filter Settings"),
			Description("Which operation is selected by default for this panel."),
			DefaultValue(eFilterOperator.EqualTo)
		]
		public override eFilterOperator SelectedOperation
		{
			get
			{
				return eFilterOperator.EqualTo;
			}
			set
			{
				m_selectedOperation = eFilterOperator.EqualTo;
			}
		}
		/// <summary>
		/// Because SelectedOperation is always EqualTo, this always reads or writes the list box
		/// text.
		/// </summary>
		public override string FromText
		{
			get
			{
				string retVal = string.Empty;
				if (this.SelectedOperation == eFilterOperator.EqualTo)
				{
					retVal = m_listbox_EqualTo.Text;
				}
				return retVal;
			}
			set
			{
				if (this.SelectedOperation == eFilterOperator.EqualTo)
				{
					m_listbox_EqualTo.Text = value;
				}
			}
		}
		/// <summary>
		/// There is no range operation here, so the empty switches leave the getter at string.Empty
		/// and the setter without effect.
		/// </summary>
		public override string ToText
		{
			get
			{
				string retVal = string.Empty;
				switch (this.SelectedOperation)
				{
				}
				return retVal;
			}
			set
			{
				switch (this.SelectedOperation)
				{
				}
			}
		}
		/// <summary>
		/// The getter returns the stored index, while the setter goes through EqualToIndex and
		/// changes the list box selection.
		/// </summary>
		public override int FromIndex
		{
			get
			{
				return EqualToIndex;
			}
			set
			{
				EqualToIndex = value;
			}
		}
		/// <summary>
		/// The empty switches make the getter return -1 and the setter do nothing.
		/// </summary>
		public override int ToIndex
		{
			get
			{
				int retVal = NoneSelectedIndex;
				switch (this.SelectedOperation)
				{
				}
				return retVal;
			}
			set
			{
				switch (this.SelectedOperation)
				{
				}
			}
		}
		[
			Category("Filter Settings"),
			Description("Default value set for the 'Equal-To' value on this panel."),
			DefaultValue(NoneSelectedIndex)
		]
		public int EqualToIndex
		{
			get
			{
				return m_equalToValue;
			}
			set
			{
				// Values outside 0 to Count-1 clear the selection: with 4 items, 3 selects the
				// last one and 4 or -1 give -1. The new selection reaches m_equalToValue through
				// SelectedIndexChanged and ValueChanged.
				int setIndex = NoneSelectedIndex;

				if (value < m_listbox_EqualTo.Items.Count && value > NoneSelectedIndex)
				{
					setIndex = value;
				}
				m_listbox_EqualTo.SelectedIndex = setIndex;
			}
		}
		[
			Category("Filter Settings"),
			Description("List of items to select from the combo box."),
			Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public List<string> SelectionList
		{
			// Created on first read; items added to the returned list reach the list box only when
			// LoadSelectionList runs, for example during panel initialization.
			get
			{
				if (m_selectionList == null)
				{
					m_selectionList = new List<string>();
				}

				return m_selectionList;
			}
			set
			{
				// An assignment only takes effect while no list exists yet; once the getter has
				// created one, later assignments are ignored.
				if (m_selectionList == null)
				{
					m_selectionList = value;
					LoadSelectionList();
				}
			}
		}
		#endregion Property Methods

    #region Protected Methods
    /// <summary>
    /// Rebuilds the list box items from m_selectionList, then resizes it; nothing happens when no
    /// list was ever created or assigned.
    /// </summary>
    protected override void LoadSelectionList()
    {
      if(m_selectionList == null)
      {
        return;
      }

      m_listbox_EqualTo.Items.Clear();
      
      foreach(string itemText in m_selectionList)
      {
         m_listbox_EqualTo.Items.Add(itemText);
      }

      SizeListboxToText();
    }
    /// <summary>
    /// The width is the widest measured item, at least 125 pixels, plus the scroll bar width when
    /// more items exist than fit in the visible height, capped at 400. For example, with a 95-pixel
    /// list and ItemHeight 13, 95/13 gives 7 rows, so 10 items no wider than 150 give 150 plus the
    /// scroll bar width.
    /// </summary>
    protected void SizeListboxToText()
    {
      int maxWidth = MIN_LISTBOX_WIDTH;
      int width = 0;

      using (Graphics g = m_listbox_EqualTo.CreateGraphics())
      {
        foreach (string itemText in m_listbox_EqualTo.Items)
        {
          width = (int)g.MeasureString(itemText, m_listbox_EqualTo.Font).Width;
          if (width > maxWidth)
          {
            maxWidth = width;
          }
        }
      }
      int numItems = (this.m_listbox_EqualTo.Height / this.m_listbox_EqualTo.ItemHeight);

      if (m_listbox_EqualTo.Items.Count > numItems)
      {
        maxWidth += VSCROLL_BAR_WIDTH;
      }

      m_listbox_EqualTo.Width = maxWidth <= MAX_LISTBOX_WIDTH ? maxWidth : MAX_LISTBOX_WIDTH;
    }
    #endregion Protected Methods

    #region Methods to be Overridden
    protected override void UpdateControlState()
    {

    }
    /// <summary>
    /// Fills the requested set only when its operation is EqualTo, using the list box text and
    /// stored index for From and empty text and -1 for To.
    /// </summary>
    protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
    {
      if (args.GetOperationFromArgSet(argSet) == eFilterOperator.EqualTo)
      {
        args.SetValuesToArgs(argSet, m_listbox_EqualTo.Text, string.Empty, this.EqualToIndex, NoneSelectedIndex);
      }
    }
    protected override void InitializeStringResources()
    {

    }
    /// <summary>
    /// The field argument is ignored because the panel has a single value.
    /// </summary>
    protected override void SetFieldIndex(int field, int value)
    {
      m_equalToValue = value;
    }
    #endregion Methods to be overridden

    #region Component Designer generated code
    /// <summary>
    /// Entering the list box reasserts the EqualTo operation without firing FilterOperationChanged.
    /// </summary>
    private void m_combo_EqualTo_Enter(object sender, EventArgs e)
    {
      SelectedOperation = eFilterOperator.EqualTo;
    }
    /// <summary>
    /// Leaving the list box and every selection change both report the current index, so a single
    /// pick can raise FilterValueChanged more than once.
    /// </summary>
    private void m_combo_EqualTo_Leave(object sender, EventArgs e)
    {
      ValueChanged((int)FieldValueChanged.EqualTo, m_listbox_EqualTo.SelectedIndex);
    }
    private void m_combo_EqualTo_SelectionCommited(object sender, EventArgs e)
    {
      ValueChanged((int)FieldValueChanged.EqualTo, m_listbox_EqualTo.SelectedIndex);
    }

		#region Methods
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
    }

    #region Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_listbox_EqualTo = new System.Windows.Forms.ListBox();
			this.m_tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tableLayoutPanel
			// 
			this.m_tableLayoutPanel.ColumnCount = 2;
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_tableLayoutPanel.Controls.Add(this.m_listbox_EqualTo, 0, 0);
			this.m_tableLayoutPanel.Dock = DockStyle.Fill;
			this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			this.m_tableLayoutPanel.RowCount = 1;
			this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.m_tableLayoutPanel.Size = new System.Drawing.Size(490, 95);
			this.m_tableLayoutPanel.TabIndex = 0;
			// 
			// m_listbox_EqualTo
			// 
			this.m_listbox_EqualTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_listbox_EqualTo.Location = new System.Drawing.Point(0, 0);
			this.m_listbox_EqualTo.Margin = new System.Windows.Forms.Padding(0);
			this.m_listbox_EqualTo.Name = "m_listbox_EqualTo";
			this.m_listbox_EqualTo.Size = new System.Drawing.Size(180, 95);
			this.m_listbox_EqualTo.TabIndex = 0;
			this.m_listbox_EqualTo.Leave += new System.EventHandler(this.m_combo_EqualTo_Leave);
			this.m_listbox_EqualTo.Enter += new System.EventHandler(this.m_combo_EqualTo_Enter);
			this.m_listbox_EqualTo.SelectedIndexChanged += new System.EventHandler(this.m_combo_EqualTo_SelectionCommited);
			// 
			// EqualToCombo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(265, 95);
			this.Name = "EqualToCombo";
			this.Size = new System.Drawing.Size(490, 95);
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
    private System.Windows.Forms.ListBox m_listbox_EqualTo;
		#endregion Methods
		#endregion Component Designer generated code
  }
}
