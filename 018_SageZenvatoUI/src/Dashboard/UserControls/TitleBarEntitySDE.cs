/*
 * Provides a title-bar strip made of a label, an entity pick list and a "show all" button, built
 * only when SDEControlType is set to ItemSDE; any other value adds no child controls. Text edits,
 * committed selections and the button each clear or set the "all" flag and raise their own events.
 * Committed selections and the button also push a filter to FilterChanged subscribers. That filter
 * carries the record number worked out by EntitySDEPrimaryKey: 0 for "all", -1 for empty or
 * unknown text, and otherwise the inventory item's record number. The pass-through properties
 * dereference the child controls, so SDEControlType has to be set to ItemSDE before they are used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Dashboard.Common;
using System.Data;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.UI.ListView.FilterControl;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{   public enum SDEControlType
    {
        /// <summary>
        /// Only ItemSDE builds controls; None and the other two values leave the control without
        /// children.
        /// </summary>
        None,
        ItemSDE,
        UserID_SDE,
        TabID_SDE
    }

    /// <summary>
    /// Starts empty and auto-sizing, and its children appear when SDEControlType is assigned.
    /// </summary>
    public class TitleBarEntitySDE : System.Windows.Forms.UserControl
    {
        #region declarations 

        /// <summary>
        /// Prompt shown in the empty pick list while "all" is active. It is read from resources
        /// once, when the type is first used.
        /// </summary>
        private static readonly string allText = Sage.Zenvato.Common.ResourceManager.Instance.GetString("TitleBarEntitySDE.AllTextSDE", true);
        protected SDEControlType m_sdeControlType = SDEControlType.None;
        protected Sage.Zenvato.UI.Controls.EntitySDE m_entitySDEControl;
        protected Label m_labelEntitySDE;
        protected Sage.Zenvato.UI.Controls.MetroButton m_allEntityButton;

        /// <summary>
        /// Backs AllEntityClicked. True means the user chose "all" rather than a specific entity.
        /// </summary>
        protected bool m_isEntityClicked = false;

        public event System.EventHandler EntityID_TextChanged;
        public event System.EventHandler AllEntity_Clicked;
        public event System.EventHandler Entity_SelectionChangeCommitted;
        public event System.EventHandler Entity_NewEntry_SelectionChangeCommitted;
        #endregion

        /// <summary>
        /// Subscribers are kept through SafeDelegate's CombineUnique and Remove rather than a plain
        /// delegate field. FireFilterChanged invokes them with an object array.
        /// </summary>
        private SafeDelegate m_FilterChangedHandler = null;
        public event FilterChangedHandler FilterChanged
        {
            add
            {
                m_FilterChangedHandler = SafeDelegate.CombineUnique(m_FilterChangedHandler, value);
            }
            remove
            {
                m_FilterChangedHandler = SafeDelegate.Remove(m_FilterChangedHandler, value);
            }
        }

        /// <summary>
        /// One instance is reused for every notification. FireFilterChanged overwrites its record
        /// number and passes that same object, so all subscribers share it.
        /// </summary>
        private ListViewFilterCriteria m_Filter = new ListViewFilterCriteria();

        #region public properties


        public TitleBarEntitySDE()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Each assignment runs the initialization again for the new type, creating new controls
        /// and adding them to Controls.
        /// </summary>
        public SDEControlType SDEControlType
        {
            get
            {
                return m_sdeControlType;
            }
            set
            {
                m_sdeControlType = value;
                InitializeLabelSDEButton();
            }
        }

        public string EntitySDESelectedText
        {
            get
            {
                return this.m_entitySDEControl.Text;
            }

            set
            {
                this.m_entitySDEControl.Text = value;

            }
        }

        /// <summary>
        /// Returns 0 while "all" is active, even if text is present, and -1 for empty text. It also
        /// returns -1 when the type is not ItemSDE or when no inventory item matches the text.
        /// Otherwise it returns the matching item's record number. For example, text "WIDGET" that
        /// exists loads that item and returns its RecordNumber, while text with no match falls
        /// through to -1.
        /// </summary>
        public int EntitySDEPrimaryKey
        {
            get
            {
                if (this.AllEntityClicked)
                    return 0;
                if (String.IsNullOrEmpty(this.m_entitySDEControl.Text))
                    return -1;
                switch (m_sdeControlType)
                {
                    case SDEControlType.ItemSDE:
                        if (MiniInventoryItem.DoesMiniInventoryItemExist(this.m_entitySDEControl.Text))
                        {
                            MiniInventoryItem inv = new MiniInventoryItem();
                            inv.Load(this.m_entitySDEControl.Text);
                            if (inv != null)
                                return inv.RecordNumber;
                        }
                        break;
                }

                return -1;

            }

        }

        public int EntitySDESelectedIndex
        {
            get
            {
                return this.m_entitySDEControl.SelectedIndex;
            }
        }

        public bool EntitySDEEditEnabled
        {
            get
            {
                return this.m_entitySDEControl.EditEnabled;
            }

            set
            {
                this.m_entitySDEControl.EditEnabled = value;
            }
        }

        public bool EntitySDESortEnabled
        {
            get
            {
                return this.m_entitySDEControl.SortEnabled;
            }

            set
            {
                this.m_entitySDEControl.SortEnabled = value;
            }
        }

        /// <summary>
        /// Reads true only when both the list and its label are visible, and the setter moves both
        /// together.
        /// </summary>
        public bool EntitySDEVisible
        {
            get
            {
                return m_entitySDEControl.Visible && m_labelEntitySDE.Visible;
            }

            set
            {
                m_entitySDEControl.Visible = value;
                m_labelEntitySDE.Visible = value;
            }
        }

        /// <summary>
        /// Setting true shows the "all" resource text as the list's prompt, and false clears the
        /// prompt. Nothing else changes here; the button handler is what clears the text.
        /// </summary>
        public bool AllEntityClicked
        {
            get
            {
                return m_isEntityClicked;
            }

            set
            {
                m_isEntityClicked = value;
                if (m_isEntityClicked)
                {
                    this.m_entitySDEControl.PromptText = allText;
                }
                else
                {
                    this.m_entitySDEControl.PromptText = String.Empty;
                }
            }
        }

        public Point EntitySDELocation
        {
            get
            {
                return m_entitySDEControl.Location;
            }

            set
            {
                m_entitySDEControl.Location = value;
            }
        }

        public Point LabelEntitySDELocation
        {
            get
            {
                return m_labelEntitySDE.Location;
            }

            set
            {
                m_labelEntitySDE.Location = value;
            }
        }

        public Point AllEntityButtonLocation
        {
            get
            {
                return m_allEntityButton.Location;
            }

            set
            {
                m_allEntityButton.Location = value;

            }
        }

        public Size EntitySDESize
        {
            get
            {
                return m_entitySDEControl.Size;
            }

            set
            {
                m_entitySDEControl.Size = value;
            }
        }

        public Size LabelEntitySDESize
        {
            get
            {
                return m_labelEntitySDE.Size;
            }

            set
            {
                m_labelEntitySDE.Size = value;
            }
        }

        public Size AllEntityButtonSize
        {
            get
            {
                return m_allEntityButton.Size;
            }

            set
            {
                this.m_allEntityButton.Size = value;
            }
        }

        public ListViewFilterCriteria Filter
        {
            get
            {
                if (m_Filter == null)
                {
                    m_Filter = new ListViewFilterCriteria();
                }
                return m_Filter;
            }

            set
            {
                ListViewFilterCriteria newVal = value;
                if (newVal == null)
                {
                    newVal = new ListViewFilterCriteria();
                }
                m_Filter = newVal;
            }

        }

        #endregion

        #region private functions

        /// <summary>
        /// Runs label, list, then button. Each step does nothing unless the type is ItemSDE.
        /// </summary>
        private void InitializeLabelSDEButton()
        {
            InitializeLabel();
            InitializeSDE();
            InitializeButton();
        }

        private void InitializeLabel()
        {                
            switch (m_sdeControlType)
            {   
                case SDEControlType.ItemSDE:
                    m_labelEntitySDE = new Label();
                    m_labelEntitySDE.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("TitleBarEntitySDE.LabelItem", true);
                    m_labelEntitySDE.Dock = System.Windows.Forms.DockStyle.None;
                    // The layout is fixed and side by side, all at y 10: label at x -2, list at x
                    // 76 with width 146, and button at x 232 with width 70. Tab order runs label
                    // 0, list 1, button 2.
                    m_labelEntitySDE.Location = new Point(-2, 10);
                    m_labelEntitySDE.Size = new Size(50, 30);
                    m_labelEntitySDE.AutoSize = true; ;
                    m_labelEntitySDE.BackColor = Color.Transparent;
                    m_labelEntitySDE.Name = "m_labelEntitySDE";
                    m_labelEntitySDE.TabIndex = 0;
                    m_labelEntitySDE.TextAlign = System.Drawing.ContentAlignment.BottomRight;
                    this.Controls.Add(m_labelEntitySDE);
                    break;
                case SDEControlType.None:                    
                default:
                    break;
            }
        }

        private void InitializeButton()
        {
            
            switch (m_sdeControlType)
            {
                case SDEControlType.ItemSDE:
                    this.m_allEntityButton = new MetroButton();                    
                    break;
                default :
                    return;
            }

            this.m_allEntityButton.Text = Sage.Zenvato.Common.ResourceManager.Instance.GetString("TitleBarEntitySDE.ShowAllButton", true);
            this.m_allEntityButton.Name = "m_allEntityButton";
            this.m_allEntityButton.TabIndex = 2;
            this.m_allEntityButton.Location = new Point(232, 10);
            this.m_allEntityButton.Size = new Size(70, 22);
            this.m_allEntityButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_allEntityButton.Click += new EventHandler(AllEntity_Clicked_EventHandler);
            this.Controls.Add(this.m_allEntityButton);
        }

        private void InitializeSDE()
        {
            switch (m_sdeControlType)
            {
                case SDEControlType.ItemSDE:
                    this.m_entitySDEControl = new InventoryItemSDEControl();
                    break;
                case SDEControlType.None:
                    return;
                default :
                    return;
            }
            this.m_entitySDEControl.EditEnabled = false;
            // Allow the SDE control text to stay as is even if it is not in the list
            this.m_entitySDEControl.ListSelectionRequired = false;
            this.m_entitySDEControl.MaxLength = 20;
            this.m_entitySDEControl.Name = "m_entitySDEControl";
            this.m_entitySDEControl.TabIndex = 1;
            this.m_entitySDEControl.ValidateOnKeyPress = true;
            // These three handlers drive every event and filter notification this control raises.
            this.m_entitySDEControl.TextChanged += this.m_EntitySDEControl_TextChanged;
            this.m_entitySDEControl.SelectionChangeCommitted += this.m_EntitySDEControl_SelectionChangeCommitted;
            this.m_entitySDEControl.NewEntryCommitted += this.m_EntitySDEControl_NewEntry_SelectionChangeCommitted;
            this.m_entitySDEControl.Location = new Point(76, 10);
            this.m_entitySDEControl.Size = new Size(146, 30);
            this.m_entitySDEControl.EditEnabled = true;
            this.m_entitySDEControl.PromptColor = Color.FromArgb(124, 124, 124);
            
            this.Controls.Add(this.m_entitySDEControl);
        }

        /// <summary>
        /// Clears the text first, which can raise TextChanged, whose handler turns "all" off.
        /// AllEntityClicked is therefore set true only afterwards; swapping these steps would leave
        /// "all" off. It then notifies AllEntity_Clicked subscribers and pushes a filter with
        /// record number 0. The finally block restores the previous cursor even if a subscriber
        /// throws.
        /// </summary>
        private void AllEntity_Clicked_EventHandler(object sender, EventArgs e)
        {
            Cursor save = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.m_entitySDEControl.Text = string.Empty;
                AllEntityClicked = true;
                if (AllEntity_Clicked != null)
                {
                    AllEntity_Clicked(sender, e);
                }
                FireFilterChanged();
            }
            finally
            {
                this.Cursor = save;
            }
             
        }

        /// <summary>
        /// Any edit cancels "all" and is relayed to subscribers. No filter is pushed here; that
        /// happens only on a commit or a button click.
        /// </summary>
        private void m_EntitySDEControl_TextChanged(object sender, EventArgs e)
        {
            AllEntityClicked = false;
            if (this.EntityID_TextChanged != null)
            {
                this.EntityID_TextChanged(sender, e);
            }
        }

        /// <summary>
        /// Reports whether the pick list has focus, rather than this container.
        /// </summary>
        public override bool Focused
        {
            get
            {
                return m_entitySDEControl.Focused;
            }
        }

        /// <summary>
        /// Clears the text only. Through TextChanged this can also turn "all" off, but no filter is
        /// sent.
        /// </summary>
        public void ResetValues()
        {
            m_entitySDEControl.Text = string.Empty;
        }

        /// <summary>
        /// Handles a committed list choice. It clears "all", notifies subscribers with this control
        /// as sender, and pushes the filter. It clears Modified only after the subscribers have
        /// run.
        /// </summary>
        private void m_EntitySDEControl_SelectionChangeCommitted(object sender, EventArgs e)
        {
            AllEntityClicked = false;
            if (this.Entity_SelectionChangeCommitted != null)
            {
                this.Entity_SelectionChangeCommitted(this, e);
            }
            FireFilterChanged();
            this.m_entitySDEControl.Modified = false;
        }

        /// <summary>
        /// Runs the same sequence as a list commit, for the list's NewEntryCommitted event.
        /// </summary>
        private void m_EntitySDEControl_NewEntry_SelectionChangeCommitted(object sender, EventArgs e)
        {
            AllEntityClicked = false;
            if (this.Entity_NewEntry_SelectionChangeCommitted != null)
            {
                this.Entity_NewEntry_SelectionChangeCommitted(this, e);
            }
            FireFilterChanged();
            this.m_entitySDEControl.Modified = false;
        }

        /// <summary>
        /// Does nothing when there are no subscribers. In that case the filter's record number, and
        /// the item lookup behind EntitySDEPrimaryKey, are not updated. The handler is copied to a
        /// local first, so a remove between the null check and the invoke cannot leave it null.
        /// </summary>
        private void FireFilterChanged()
        {
            SafeDelegate sd = m_FilterChangedHandler;
            object[] args = null;
            if (sd != null)
            {
                ListViewFilterChangedArgs fargs = new ListViewFilterChangedArgs();
                // Uses the field directly. It is initialized non-null, and the Filter setter
                // replaces null with a new instance.
                m_Filter.ItemRecordNumber = EntitySDEPrimaryKey;
                fargs.Filter = m_Filter;
                args = new object[] { this, fargs };
                sd.Invoke(args);
            }
        }
       #endregion
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls added to Controls are disposed by the base UserControl. Only the
            // components container is handled here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // 
            // TitleBarEntitySDE
            //

            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Name = "TitleBarEntitySDE";
            this.Size = new System.Drawing.Size(53, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion Component Designer generated code
    }
}
