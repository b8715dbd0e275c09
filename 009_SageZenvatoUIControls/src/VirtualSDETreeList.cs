/*
 * A drop-down tree picker: a SageTreeControl fills the area above a bottom toolstrip of OK,
 * Cancel, Find, Next, New, Sort and Help buttons, all inside a SageDropControlHost. Button clicks
 * go through protected virtual On...Pressed methods, which act on the tree or its data source and
 * then raise the matching event from a SafeDelegate field. OK stores the current node's full value
 * in SelectedItem and hides the host as Accepted, while Cancel hides it as Canceled. Setting
 * SearchString runs a Next search, and changing SortColumn re-sorts the data source. Both go
 * through DataSource, so it must be set before they are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

namespace Sage.Zenvato.UI.Controls
{
	[System.ComponentModel.DesignTimeVisible(true)]
	public class VirtualSDETreeList : SageDropControlHost
	{
		/// <summary>
		/// Filled once by the static constructor and keyed by button name; each instance copies
		/// these images onto its toolstrip items.
		/// </summary>
		private static Hashtable s_DefaultButtonImages = new Hashtable();
		/// <summary>
		/// Each name must equal the Name of a toolstrip item set in InitializeComponent, because
		/// the constructor looks items up by these strings and sets Image on the result.
		/// </summary>
		public static string[] s_DefaultButtonNames = new string[] {
			"SDEOK",
			"SDECancel",
			"SDEFind",
			"SDENext",
			"SDENew",
			"SDESort1",
			"SDESort2",
			"SDEHelp"
		};
		/// <summary>
		/// Index into the data source's sortable columns; starting at 0 means assigning 0 before
		/// any change raises nothing.
		/// </summary>
		private int m_SortColumnIndex = 0;

		/// <summary>
		/// Position in this list equals the sort column index it stands for, so
		/// UpdateSortButtonVisibility shows just the button whose position matches SortColumn.
		/// </summary>
		List<ToolStripButton> m_SortButtons = new List<ToolStripButton>();

		/// <summary>
		/// Handler lists behind the custom events below; each stays null until a handler is added,
		/// and the On... methods check for null before invoking.
		/// </summary>
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_NewButtonPressed;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_OkButtonPressed;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_CancelButtonPressed;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_FindButtonPressed;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_HelpButtonPressed;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_CurrentRowChanged;
		/// <summary>
		/// Text last accepted from the find dialog; it is prefilled into the next dialog and is
		/// null before the first find.
		/// </summary>
		private string m_SearchString;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_SortColumnChanged;
		private Sage.DALRONO.RALNONO.Framework.Common.SafeDelegate m_searchStringChanged;

		private System.ComponentModel.IContainer components = null;
		private BaseZenvatoToolstrip toolStrip1;
		private System.Windows.Forms.ToolStripButton SDEOK;
		private System.Windows.Forms.ToolStripButton SDECancel;
		private System.Windows.Forms.ToolStripButton SDENew;
		private System.Windows.Forms.ToolStripButton SDEHelp;
		private System.Windows.Forms.Control m_divider;
		private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTreeControl m_TreeControl;
		private System.Windows.Forms.ToolStripButton SDEFind;
		private System.Windows.Forms.ToolStripButton SDENext;
		private System.Windows.Forms.ToolStripButton SDESort1;
		private System.Windows.Forms.ToolStripButton SDESort2;

       /// <summary>
       /// Loads every default button image from ResourceManager once, shared by all instances.
       /// </summary>
       static VirtualSDETreeList()
		{
            foreach (string buttonName in s_DefaultButtonNames)
            {
                s_DefaultButtonImages.Add(buttonName, ResourceManager.Instance.GetImage(buttonName, false));
            }
       } 
 
		/// <summary>
		/// Raising the event is followed by a Next search, so every assignment to SearchString can
		/// move the current node.
		/// </summary>
		protected virtual void OnSearchStringChanged(EventArgs e)
		{
			if (m_searchStringChanged != null)
			{
				m_searchStringChanged.Invoke(new object[] { this, e });
			}
			OnNextButtonPressed(e);
		}

		public event EventHandler OkButtonPressed
		{
			add
			{
				m_OkButtonPressed = SafeDelegate.CombineUnique(m_OkButtonPressed, value);
			}
			remove
			{
				m_OkButtonPressed = SafeDelegate.Remove(m_OkButtonPressed, value);
			}
		}

		public event EventHandler CancelButtonPressed
		{
			add
			{
				m_CancelButtonPressed = SafeDelegate.CombineUnique(m_CancelButtonPressed, value);
			}
			remove
			{
				m_CancelButtonPressed = SafeDelegate.Remove(m_CancelButtonPressed, value);
			}
		}

		public event EventHandler HelpButtonPressed
		{
			add
			{
				m_HelpButtonPressed = SafeDelegate.CombineUnique(m_HelpButtonPressed, value);
			}
			remove
			{
				m_HelpButtonPressed = SafeDelegate.Remove(m_HelpButtonPressed, value);
			}
		}

		public event EventHandler NewButtonPressed
		{
			add
			{
				m_NewButtonPressed = SafeDelegate.CombineUnique(m_NewButtonPressed, value);
			}
			remove
			{
				m_NewButtonPressed = SafeDelegate.Remove(m_NewButtonPressed, value);
			}
		}

		public event EventHandler FindButtonPressed
		{
			add
			{
				m_FindButtonPressed = SafeDelegate.CombineUnique(m_FindButtonPressed, value);
			}
			remove
			{
				m_FindButtonPressed = SafeDelegate.Remove(m_FindButtonPressed, value);
			}
		}

		public event EventHandler SortColumnChanged
		{
			add
			{
				m_SortColumnChanged = SafeDelegate.CombineUnique(m_SortColumnChanged, value);
			}
			remove
			{
				m_SortColumnChanged = SafeDelegate.Remove(m_SortColumnChanged, value);
			}
		}

		public event EventHandler SearchStringChanged
		{
			add
			{
				m_searchStringChanged = SafeDelegate.CombineUnique(m_searchStringChanged, value);
			}
			remove
			{
				m_searchStringChanged = SafeDelegate.Remove(m_searchStringChanged, value);
			}
		}

		public event NodeChangedEventHander CurrentRowChanged
		{
			add
			{
				m_CurrentRowChanged = SafeDelegate.CombineUnique(m_CurrentRowChanged, value);
			}
			remove
			{
				m_CurrentRowChanged = SafeDelegate.Remove(m_CurrentRowChanged, value);
			}
		}

		protected virtual void OnCurrentRowChanged(EventArgs e)
		{
			if (m_CurrentRowChanged != null)
			{
				m_CurrentRowChanged.Invoke(new object[] { this, e });
			}
		}


		/// <summary>
		/// While the find dialog is open, m_findOpen forces true through, so a hide request made
		/// during the modal dialog leaves the drop-down visible.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(m_findOpen | value);
		}

		/// <summary>
		/// Mouse wheel messages arriving at the host are passed on to the tree so it scrolls; the
		/// tree's result is kept in m.Result, and base processing still runs. WParam is narrowed
		/// unchecked so a 64-bit value cannot throw when cast to int.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == Win32.WM_MOUSEWHEEL)
			{
               m.Result = (IntPtr)Win32.SendMessage(m_TreeControl.Handle, m.Msg, unchecked((int)m.WParam.ToInt64()), (int)m.LParam);
			}
			base.WndProc(ref m);
		}

		public VirtualSDETreeList()
		{
			InitializeComponent();

			// InitializeComponent sets AllowActivation to true, so this override must come after
			// that call.
			toolStrip1.AllowActivation = false;
			foreach (string buttonName in s_DefaultButtonNames)
			{
				toolStrip1.Items[buttonName].Image = s_DefaultButtonImages[buttonName] as Image;
			}

			// SDESort1 must be added first so it sits at index 0, matching sort column 0.
			m_SortButtons.Add(SDESort1);
			m_SortButtons.Add(SDESort2);


			// Dispose detaches a new delegate with the same target and method, which delegate
			// equality treats as this one.
			m_TreeControl.SelectionChanged += new Sage.DALRONO.RALNONO.Framework.UI.Controls.NodeChangedEventHander(m_TreeControl_SelectionChanged);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_TreeControl.SelectionChanged -= new Sage.DALRONO.RALNONO.Framework.UI.Controls.NodeChangedEventHander(m_TreeControl_SelectionChanged);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Selection changes are reported only while the drop-down is visible. Navigating back onto
		/// a node with no children accepts it as if OK had been pressed.
		/// </summary>
		void m_TreeControl_SelectionChanged(object sender, NodeChangedEventArgs e)
		{
			if (this.Visible)
			{
				this.OnCurrentRowChanged(e);

                if (e.ChangeSource == NodeChangedEventArgs.ChangeSourceType.NavigationBack &&
                    e.NewNode != null &&
                    e.NewNode.childCount == 0)
                    OnOKButtonPressed(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Hides the base DataSource and passes through to the tree, so search and sort work on the
		/// same source the tree displays.
		/// </summary>
		public new ISageTreeDataSource DataSource
		{
			get
			{
				return m_TreeControl.DataSource;
			}
			set
			{
				m_TreeControl.DataSource = value;
			}
		}


		/// <summary>
		/// The setter ties visibility and enabled state together, while the getter reads only
		/// Enabled; a missing New item reads as false.
		/// </summary>
		public bool EditEnabled
		{
			get
			{
				ToolStripItem item = toolStrip1.Items[SDENew.Name];
				return (item != null && item.Enabled);
			}
			set
			{
				ToolStripItem item = toolStrip1.Items[SDENew.Name];
				if (item != null)
				{
					item.Visible = value;
					item.Enabled = value;
				}
			}
		}

		/// <summary>
		/// Returns the live item collection; the constructor and EditEnabled find items by name, so
		/// renaming or removing items here affects them.
		/// </summary>
		public ToolStripItemCollection Buttons
		{
			get
			{
				return toolStrip1.Items;
			}
		}

		public bool ToolStripVisible
		{
			get
			{
				return toolStrip1.Visible;
			}
			set
			{
				toolStrip1.Visible = value;
			}
		}

		/// <summary>
		/// Empty string when no node is current, otherwise the tree's full value for that node.
		/// </summary>
		public string CurrentRowValue
		{
			get
			{
                string result = string.Empty;
                if (m_TreeControl.CurrentNode != null)
                {
                    result = m_TreeControl.GetFullNodeValue(m_TreeControl.CurrentNode);
                }

                return result;
			}
		}

		/// <summary>
		/// Clicking away from the find dialog closes it and cancels the whole drop-down.
		/// </summary>
		private void FindDialog_Deactivate(object sender, EventArgs e)
		{
			Form form = sender as Form;
			if (form != null)
			{
				form.Close();
				OnCancelButtonPressed(e);
			}
		}

		/// <summary>
		/// True from just before the find dialog opens until it closes; read by SetVisibleCore.
		/// </summary>
		private bool m_findOpen;

		/// <summary>
		/// Re-enables the control disabled by OnFindButtonPressed and unhooks Deactivate, so its
		/// cancel path does not run once closing has begun.
		/// </summary>
		private void FindDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_findOpen = false;
			Enabled = true;

			Form form = sender as Form;
			if (form != null)
			{
				form.Deactivate -= new EventHandler(FindDialog_Deactivate);
			}
		}

		/// <summary>
		/// Deactivate is hooked only after the dialog is shown, so it covers just the time the
		/// dialog is open.
		/// </summary>
		private void FindDialog_Shown(object sender, EventArgs e)
		{
			Form form = sender as Form;
			if (form != null)
			{
				form.Deactivate += new EventHandler(FindDialog_Deactivate);
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			OnOKButtonPressed(e);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			OnCancelButtonPressed(e);
		}

		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			OnNewButtonPressed(e);
		}

		private void buttonFind_Click(object sender, System.EventArgs e)
		{
			OnFindButtonPressed(e);
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			OnNextButtonPressed(e);
		}

		private void buttonSort_Click(object sender, System.EventArgs e)
		{
			OnSortButtonPressed(e);
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			OnHelpButtonPressed(e);
		}

		/// <summary>
		/// The host is hidden before handlers run, so they see it already closed.
		/// </summary>
		protected virtual void OnCancelButtonPressed(EventArgs e)
		{
			this.Hide(SageDropControlHostClosedReason.Canceled);

			if (m_CancelButtonPressed != null)
			{
				m_CancelButtonPressed.Invoke(new object[] { this, e });
			}
		}

		/// <summary>
		/// A null or empty full value is stored as a null SelectedItem. The host is hidden as
		/// Accepted before OkButtonPressed handlers run.
		/// </summary>
		protected virtual void OnOKButtonPressed(EventArgs e)
		{
            if (string.IsNullOrEmpty(m_TreeControl.GetFullNodeValue(m_TreeControl.CurrentNode)))
            {
                this.SelectedItem = null;
            }
            else
            {                
                this.SelectedItem = m_TreeControl.GetFullNodeValue(m_TreeControl.CurrentNode);
            }
            this.Hide(SageDropControlHostClosedReason.Accepted);

			if (m_OkButtonPressed != null)
			{
				m_OkButtonPressed.Invoke(new object[] { this, e });
			}
		}

		protected virtual void OnNewButtonPressed(EventArgs e)
		{
			if (m_NewButtonPressed != null)
			{
				m_NewButtonPressed.Invoke(new object[] { this, e });
			}
		}

		/// <summary>
		/// The event is raised first, then the modal find dialog opens with this control disabled.
		/// Only an OK result assigns SearchString, which starts the search through
		/// OnSearchStringChanged; Cancel leaves the current node alone.
		/// </summary>
		protected virtual void OnFindButtonPressed(EventArgs e)
		{
			if (m_FindButtonPressed != null)
			{
				m_FindButtonPressed.Invoke(new object[] { this, e });
			}

			SDEFindDlg dlg = new SDEFindDlg();
			dlg.SearchString = this.m_SearchString;
			dlg.Shown += new EventHandler(FindDialog_Shown);
			dlg.FormClosing +=new FormClosingEventHandler(FindDialog_FormClosing);


			m_findOpen = true;
			this.Enabled = false;

			this.SDEFind.CheckState = CheckState.Unchecked;

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				SearchString = dlg.SearchString;
			}
			m_findOpen = false;
			Parent.Focus();
			
			dlg.Shown -= new EventHandler(FindDialog_Shown);
			dlg.FormClosing -= new FormClosingEventHandler(FindDialog_FormClosing);
			this.SDEFind.Invalidate();
		}

		/// <summary>
		/// Searches from the current node; when that returns null, it searches again from null so
		/// the search wraps. For example, if the current node holds the last match, the first call
		/// finds nothing and the second returns the first match. Next stays enabled only while
		/// there is text and a match.
		/// </summary>
		protected virtual void OnNextButtonPressed(EventArgs e)
		{
			using (new AutoRevertCursor(Cursors.WaitCursor))
			{
				bool fForward = false;

				SageTreeNodeInfo currentNode = m_TreeControl.CurrentNode;

				SageTreeNodeInfo node = DataSource.FindNextNodeWithText(currentNode, SearchString, fForward);
				if (node == null)
				{
					node = DataSource.FindNextNodeWithText(null, SearchString, fForward);
				}
				if (node != null)
				{
					m_TreeControl.CurrentNode = node;
				}

				SDENext.Enabled = (!string.IsNullOrEmpty(SearchString) && (node != null));
			}
		}

		/// <summary>
		/// The current node's full value is saved before re-sorting, then found again by exact
		/// match so the same item stays current. The index wraps: with 2 sortable columns and
		/// SortColumn 1, 1 + 1 = 2 becomes 0. With one sortable column the result equals the
		/// current index, so the setter does nothing.
		/// </summary>
		protected virtual void OnSortButtonPressed(EventArgs e)
		{
			using (new AutoRevertCursor(Cursors.WaitCursor))
			{
				SageTreeNodeInfo currentNode = m_TreeControl.CurrentNode;
				string currentValue = currentNode != null ? DataSource.GetFullValue(currentNode) : null;

				int newColumnIndex = SortColumn + 1;
				if (newColumnIndex >= DataSource.SortableColumnCount)
				{
					newColumnIndex = 0;
				}
				SortColumn = newColumnIndex;

				m_TreeControl.CurrentNode = currentValue != null ? m_TreeControl.FindNode(currentValue, false, false) : null;
			}
		}

		/// <summary>
		/// Order matters: buttons update, the data sorts ascending, handlers run, then TopNode is
		/// cleared and the tree repaints from the top in the new order.
		/// </summary>
		protected virtual void OnSortColumnChanged(EventArgs e)
		{
			if (SortColumn >= 0)
			{
				UpdateSortButtonVisibility();

				DataSource.Sort(SortColumn, PropertySortDirection.Ascending);

				if (m_SortColumnChanged != null)
				{
					m_SortColumnChanged.Invoke(new object[] { this, e });
				}

				// force tree refresh
				m_TreeControl.TopNode = null;
				this.m_TreeControl.Invalidate();
			}
		}


		protected virtual void OnHelpButtonPressed(EventArgs e)
		{
			if (m_HelpButtonPressed != null)
			{
				m_HelpButtonPressed.Invoke(new object[] { this, e });
			}
		}

		/// <summary>
		/// The setter raises the change even when the value is the same, so entering the same text
		/// again searches again from the current node.
		/// </summary>
		protected string SearchString
		{
			get
			{
				return m_SearchString;
			}
			set
			{
				m_SearchString = value;
				this.OnSearchStringChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Values out of range or equal to the current one are ignored; with 2 sortable columns, 5
		/// or -1 changes nothing. The range check reads DataSource, so it must be set first.
		/// </summary>
		public int SortColumn
		{
			get
			{
				return m_SortColumnIndex;
			}
			set
			{
				if ((value < DataSource.SortableColumnCount) && (value >= 0) &&
					(m_SortColumnIndex != value))
				{
					m_SortColumnIndex = value;
					OnSortColumnChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Negative values are clamped to 0 so a sort button index is always non-negative.
		/// </summary>
		protected int currentSortButtonIndex
		{
			get
			{
				int sortColumnIndex = SortColumn;
				if (sortColumnIndex < 0)
				{
					sortColumnIndex = 0;
				}

				return sortColumnIndex;
			}
		}

		/// <summary>
		/// Makes only the button at the current sort column visible and enabled; with SortColumn 1,
		/// SDESort1 is hidden and SDESort2 shown.
		/// </summary>
		protected void UpdateSortButtonVisibility()
		{
			int columnIndex = -1;

			columnIndex = currentSortButtonIndex;

			for (int i=0; i < m_SortButtons.Count; i++)
			{
				m_SortButtons[i].Visible = (columnIndex == i);
				m_SortButtons[i].Enabled = (columnIndex == i);
			}
		}

		/// <summary>
		/// The tree is collapsed after the base reset, so the list reopens fully collapsed.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			m_TreeControl.CollapseAll();
		}

		/// <summary>
		/// The tree is collapsed and the selection cleared before any lookup. Non-empty text is
		/// looked up exactly or by prefix, as allowPartialMatch says, and the match becomes current
		/// only while visible. The result is the node's full value, or null when nothing is found.
		/// </summary>
		public object Search(string partialValue, bool allowPartialMatch)
		{
			m_TreeControl.CollapseAll();
			ClearSelection();
			SageTreeNodeInfo treeNode = null;
			if (!string.IsNullOrEmpty(partialValue))
			{
				treeNode = m_TreeControl.FindNode(partialValue, allowPartialMatch, false);
				if (Visible)
				{
					m_TreeControl.CurrentNode = treeNode;
				}
			}
			else
			{
				treeNode = m_TreeControl.CurrentNode;
			}

			if (treeNode == null)
			{
				return null;
			}

            return m_TreeControl.GetFullNodeValue(treeNode);
		}

		/// <summary>
		/// Clearing TopNode scrolls the tree back to the start, and clearing CurrentNode removes
		/// the selection.
		/// </summary>
		public void ClearSelection()
		{
			m_TreeControl.TopNode = null;
			m_TreeControl.CurrentNode = null;
		}

		/// <summary>
		/// Designer layout: the tree fills the area above a 1-pixel black divider and the toolstrip
		/// docked at the bottom. SDENext starts disabled until a search finds a match, and SDESort2
		/// starts hidden until sort column 1 is chosen.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStrip1 = new BaseZenvatoToolstrip();
			this.SDEOK = new System.Windows.Forms.ToolStripButton();
			this.SDECancel = new System.Windows.Forms.ToolStripButton();
			this.SDEFind = new System.Windows.Forms.ToolStripButton();
			this.SDENext = new System.Windows.Forms.ToolStripButton();
			this.SDENew = new System.Windows.Forms.ToolStripButton();
			this.SDESort1 = new System.Windows.Forms.ToolStripButton();
			this.SDESort2 = new System.Windows.Forms.ToolStripButton();
			this.SDEHelp = new System.Windows.Forms.ToolStripButton();
			this.m_divider = new System.Windows.Forms.Control();
			this.m_TreeControl = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageTreeControl();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.AllowActivation = true;
			this.toolStrip1.CanOverflow = false;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.SDEOK,
				this.SDECancel,
				this.SDEFind,
				this.SDENext,
				this.SDENew,
				this.SDESort1,
				this.SDESort2,
				this.SDEHelp});
			this.toolStrip1.Location = new System.Drawing.Point(0, 203);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.ShowItemToolTips = false;
			this.toolStrip1.Size = new System.Drawing.Size(392, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// SDEOK
			// 
			this.SDEOK.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDEOK.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDEOK.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDEOK.Name = "SDEOK";
			this.SDEOK.Size = new System.Drawing.Size(23, 22);
			this.SDEOK.Text = "OK";
			this.SDEOK.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// SDECancel
			// 
			this.SDECancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDECancel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDECancel.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDECancel.Name = "SDECancel";
			this.SDECancel.Size = new System.Drawing.Size(23, 22);
			this.SDECancel.Text = "Cancel";
			this.SDECancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// SDEFind
			// 
			this.SDEFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDEFind.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDEFind.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDEFind.Name = "SDEFind";
			this.SDEFind.Size = new System.Drawing.Size(23, 22);
			this.SDEFind.Text = "Find";
			this.SDEFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// SDENext
			// 
			this.SDENext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDENext.Enabled = false;
			this.SDENext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDENext.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDENext.Name = "SDENext";
			this.SDENext.Size = new System.Drawing.Size(23, 22);
			this.SDENext.Text = "Next";
			this.SDENext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// SDENew
			// 
			this.SDENew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDENew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDENew.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDENew.Name = "SDENew";
			this.SDENew.Size = new System.Drawing.Size(23, 22);
			this.SDENew.Text = "New";
			this.SDENew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// SDESort1
			// 
			this.SDESort1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDESort1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDESort1.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDESort1.Name = "SDESort1";
			this.SDESort1.Size = new System.Drawing.Size(23, 22);
			this.SDESort1.Text = "Sort";
			this.SDESort1.Click += new System.EventHandler(this.buttonSort_Click);
			// 
			// SDESort2
			// 
			this.SDESort2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDESort2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDESort2.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDESort2.Name = "SDESort2";
			this.SDESort2.Size = new System.Drawing.Size(23, 22);
			this.SDESort2.Text = "toolStripButton1";
			this.SDESort2.Visible = false;
			this.SDESort2.Click += new System.EventHandler(this.buttonSort_Click);
			// 
			// SDEHelp
			// 
			this.SDEHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SDEHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.SDEHelp.ImageTransparentColor = System.Drawing.Color.Silver;
			this.SDEHelp.Name = "SDEHelp";
			this.SDEHelp.Size = new System.Drawing.Size(23, 22);
			this.SDEHelp.Text = "Help";
			this.SDEHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// m_divider
			// 
			this.m_divider.BackColor = System.Drawing.Color.Black;
			this.m_divider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_divider.Location = new System.Drawing.Point(0, 204);
			this.m_divider.Name = "m_divider";
			this.m_divider.Size = new System.Drawing.Size(394, 1);
			this.m_divider.TabIndex = 2;
			this.m_divider.TabStop = false;
			// 
			// m_TreeControl
			// 
			this.m_TreeControl.BackColor = System.Drawing.SystemColors.Window;
			this.m_TreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_TreeControl.Location = new System.Drawing.Point(0, 0);
			this.m_TreeControl.Name = "m_TreeControl";
			this.m_TreeControl.Size = new System.Drawing.Size(392, 202);
			this.m_TreeControl.TopNode = null;
			// 
			// VirtualSDETreeList
			// 
			this.Controls.Add(this.m_TreeControl);
			this.Controls.Add(this.m_divider);
			this.Controls.Add(this.toolStrip1);
			this.Size = new System.Drawing.Size(394, 230);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
