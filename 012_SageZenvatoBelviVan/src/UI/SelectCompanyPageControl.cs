/*
 * Lets the user pick one company from a list that the wizard controller has downloaded. During
 * binding the page takes the controller's company list and fills the drop-down with the company
 * names in the same order. Because the order matches, an index in the combo box is also an index
 * into that list. Both the selection handler and the load step write CompSelection, which other
 * wizard code reads back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI;
using Sage.Zenvato.Domain;
using Sage.Zenvato.BusinessLogic;
using System.Linq;
using Sage.Zenvato.BelviVan.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.BelviVan.UI
{
   public class SelectCompanyPageControl : SetupBelviVanWizardBasePageControl
   {
      #region private members

      /// <summary>
      /// Backing list for CompanyList, shared by the combo box and the selection handler; position
      /// N here is the company whose name sits at position N in the drop-down.
      /// </summary>
      List<BelviVanCompany> m_companyList;
      BelviVanCompany m_compSelection;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Label m_lblInstructions;
      private Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox m_comboCompanyList;

      #endregion private members

      #region constructors

      /// <summary>
      /// SelectCompanyPageControl Constructor
      /// </summary>
      public SelectCompanyPageControl()
      {
         InitializeComponent();
         m_lblInstructions.Text = ResourceManager.Instance.GetString("BelviVan.SetupWizard.SelectCompany.Instructions");

         //hide the required fields control for this page
         this.RequiredFields.Visible = false;

         // Maps the combo's index back to a company instead of looking it up by name, so two
         // companies with the same name still resolve correctly. The bounds check skips -1, which
         // the combo reports when nothing is selected, and then the previous selection is kept.
         m_comboCompanyList.SelectedIndexChanged += (sender, args) =>
         {
            int index = m_comboCompanyList.SelectedIndex;
            if(index >= 0 && index < CompanyList.Count)
            {
               this.CompSelection = CompanyList[index];
            }
         };
      }

      #endregion constructors

      #region overrides

      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         // FirstOrDefault() returns null when CompanyList is empty. That happens when
         // no companies were downloaded or when binding has not set the list before load.
         this.CompSelection = CompanyList.FirstOrDefault();
      }

      #endregion overrides
      
      #region internal members

      #region protected members
      /// <summary>
      /// Gets/Sets the list of companies
      /// </summary>
      public List<BelviVanCompany> CompanyList
      {
         get
         {
            // A null list, including one assigned through the setter, is replaced by a fresh empty
            // list on the next read, so the Count call in the selection handler never hits null.
            if(m_companyList == null)
            {
               m_companyList = new List<BelviVanCompany>();
            }
            return m_companyList;
         }
         set
         {
            m_companyList = value;
         }
      }

      /// <summary>
      /// Gets/Sets the current selected Company
      /// </summary>
      public BelviVanCompany CompSelection
      {
         get
         {
            // An empty BelviVanCompany is returned when nothing has been selected yet, so callers
            // never get null.
            if(m_compSelection == null)
            {
               m_compSelection = new BelviVanCompany();
            }
            return m_compSelection;
         }
         // Protected so only this page and its subclasses change the selection; outside code can
         // only read it.
         protected set
         {
            m_compSelection = value;
         }
      }
      #endregion protected members

      #region protected methods

      protected override void BindControlsInternal(IWizardController controller)
      {
         base.BindControlsInternal(controller);

         // Takes the controller's list reference, not a copy, so the page and the controller share
         // one list instance.
         this.CompanyList = base.Controller.Companies;

         // The names are projected in list order, so combo index 2 still points at CompanyList[2],
         // which the SelectedIndexChanged handler relies on.
         m_comboCompanyList.DataSource = m_companyList.Select(comp => comp.Name).ToList();
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // Releases designer components only on an explicit Dispose and not from a finalizer, then
         // lets the base class release the rest.
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #endregion protected methods
      #region Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            EmbeddedHelpTextProvider resources = new EmbeddedHelpTextProvider();
            this.m_lblInstructions = new System.Windows.Forms.Label();
            this.m_comboCompanyList = new Sage.DALRONO.RALNONO.Framework.UI.Controls.SageComboBox();
            this.SuspendLayout();
            // 
            // m_toolTipCtrlrEmbeddedHelp
            // 
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = resources;
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            // 
            // m_lblInstructions
            // 
            this.m_lblInstructions.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_lblInstructions.AutoSize = true;
            this.m_lblInstructions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblInstructions.Location = new System.Drawing.Point(14, 14);
            this.m_lblInstructions.Name = "m_lblInstructions";
            this.m_lblInstructions.Size = new System.Drawing.Size(293, 16);
            this.m_lblInstructions.TabIndex = 25;
            this.m_lblInstructions.Text = "Select the Sage Business Cloud Accounting company and click Next";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_lblInstructions, null);
            // 
            // m_comboCompanyList
            // 
            this.m_comboCompanyList.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_comboCompanyList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboCompanyList.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_comboCompanyList.Location = new System.Drawing.Point(26, 65);
            this.m_comboCompanyList.Name = "m_comboCompanyList";
            this.m_comboCompanyList.Prompt = null;
            this.m_comboCompanyList.Size = new System.Drawing.Size(271, 24);
            this.m_comboCompanyList.TabIndex = 26;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboCompanyList, null);
            // 
            // SelectCompanyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_comboCompanyList);
            this.Controls.Add(this.m_lblInstructions);
            this.Name = "SelectCompanyPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.m_lblInstructions, 0);
            this.Controls.SetChildIndex(this.m_comboCompanyList, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

      }
      #endregion

      #endregion internal members
   }
}
