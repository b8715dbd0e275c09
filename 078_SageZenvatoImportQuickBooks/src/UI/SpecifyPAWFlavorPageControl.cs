using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    /// <summary>
    /// Page control for allowing PAW user to select flavor to which he wants to convert.
    /// </summary>
    [DesignTimeVisible(false)]
    public class SpecifyPAWFlavorPageControl : BasePageControl
    {
        #region Fields
        // Holds flavor names.
        List<PAWFlavor> m_flavorList = new List<PAWFlavor>();
        // Currently checked list item index.
        int m_defaultSelectedIndex = 0;

        private const int MAXPRODUCTNAME = 256; // to handle up to 128 unicode chars (WCHAR is 2 bytes)

        // Flavor combo datasource DisplayMember field name
        private static readonly string FLAVOR_COMBO_DATASOURCE_DISPLAYMEMBER = "FlavorDescription";
        #endregion

        #region Constructor
        /// <summary>
        /// Public constructor of page control.
        /// </summary>
        public SpecifyPAWFlavorPageControl()
        {
            InitializeComponent();
            // The list must be filled before it is bound. A plain List does not report later
            // additions, so anything added after binding would not appear in the combo box.
            FillFlavorList();
            SetDataBindingForFlavorComboBox();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns flavor combo box.
        /// </summary>
        public ZenvatoComboBoxEx PAWFlavorComboBox
        {
            get
            {
                return m_comboPAWFlavor;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets databinding for flavor combo box.
        /// </summary>
        private void SetDataBindingForFlavorComboBox()
        {
            this.m_comboPAWFlavor.DataSource = m_flavorList;
            this.m_comboPAWFlavor.DisplayMember = FLAVOR_COMBO_DATASOURCE_DISPLAYMEMBER;
            // This assumes at least one flavor was added. With an empty list, index 0 is out of
            // range and the setter throws.
            this.m_comboPAWFlavor.SelectedIndex = m_defaultSelectedIndex;
        }

        /// <summary>
        /// Fills flavor list.
        /// </summary>
        private void FillFlavorList()
        {
            // Ordinals 0 through 13 are tried. Only flavors that the multi-flavor build supports
            // and that have the conversion feature licensed end up in the list.
            int iFlavorName = 14; //the expected number of flavors

            // The flavor selected by default
            FlavorManager.WelvivioProductTypeCode ProductCodeToSkip = FlavorManager.WelvivioProductTypeCode.WELVIVIO_ATTACHE_TIME_AND_QUOTE;

            // If this is the Attache host, then select Attache by default instead
            if (FlavorManager.GetProductType() == FlavorManager.WelvivioProductTypeCode.WELVIVIO_ATTACHE_OFFICE)
                ProductCodeToSkip = FlavorManager.WelvivioProductTypeCode.WELVIVIO_ATTACHE_ONLY;

            for (int i = 0; i < iFlavorName; i++)
            {
                // Buffer that the interop call fills with the flavor's display name.
                StringBuilder szFlavor = new StringBuilder(MAXPRODUCTNAME);

                // Convert from an ordinal to a flavor type
                FlavorManager.WelvivioProductTypeCode productTypeCode =
                    FlavorManager.OrdinalToProductTypeInterop(i, szFlavor);
                // Unsupported ordinals are skipped without switching, so they never reach the
                // list.
                if (FlavorManager.MultiFlavorSupportsFlavorInterop(productTypeCode))
                {
                    // Switching makes the FeatureEnabled check below answer for this flavor rather
                    // than the current one. The switch is undone after the loop.
                    FlavorManager.SwitchFlavorInterop(productTypeCode);
                    // Only show it if it is in the licensed flavors                      
                    if (FlavorManager.FeatureEnabled("QuickBooks Conversion"))
                    {
                        // Determine the default item to select
                        if (productTypeCode == ProductCodeToSkip)
                        {
                            // Count is read before the Add, so it equals the new item's index.
                            // With two flavors already listed, the default becomes index 2.
                            m_defaultSelectedIndex = m_flavorList.Count;
                        }

                        m_flavorList.Add(new PAWFlavor(szFlavor.ToString(), productTypeCode));
                    }
                }
            }

            // Without this reset, the last flavor switched to in the loop would remain the current
            // flavor.
            FlavorManager.SwitchFlavorInterop(); //reset the flavor following the search through all the other flavors
        }
        #endregion

        #region resource generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblContent1;
        private System.Windows.Forms.Label lblContent2;
        private System.Windows.Forms.Label lblContent3;
        private ZenvatoComboBoxEx m_comboPAWFlavor;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_toolTipCtrlrEmbeddedHelp.ContentProvider = new EmbeddedHelpTextProvider();
            this.m_toolTipCtrlrEmbeddedHelp.Parent = this;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyPAWFlavorPageControl));
            this.lblContent1 = new System.Windows.Forms.Label();
            this.lblContent2 = new System.Windows.Forms.Label();
            this.lblContent3 = new System.Windows.Forms.Label();
            this.m_comboPAWFlavor = new ZenvatoComboBoxEx();
            this.SuspendLayout();
            // 
            // lblContent1
            // 
            this.lblContent1.AutoSize = true;
            this.lblContent1.Location = new System.Drawing.Point(7, 15);
            this.lblContent1.Name = "lblContent1";
            this.lblContent1.Size = new System.Drawing.Size(595, 52);
            this.lblContent1.TabIndex = 24;
            this.lblContent1.AutoSize = false;
            this.lblContent1.Text = resources.GetString("lblContent1.Text");
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent1, null);
            // 
            // lblContent2
            // 
            this.lblContent2.AutoSize = true;
            this.lblContent2.Location = new System.Drawing.Point(7, 64);
            this.lblContent2.Name = "lblContent2";
            this.lblContent2.Size = new System.Drawing.Size(571, 26);
            this.lblContent2.TabIndex = 25;
            this.lblContent2.Text = "If you are converting a company for a client, you should select the Ledgerworks Accounting product that they use.";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent2, null);
            // 
            // lblContent3
            // 
            this.lblContent3.AutoSize = true;
            this.lblContent3.Location = new System.Drawing.Point(90, 122);
            this.lblContent3.Name = "lblContent3";
            this.lblContent3.Size = new System.Drawing.Size(160, 13);
            this.lblContent3.TabIndex = 26;
            this.lblContent3.Text = "Select a product to convert to:";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.lblContent3, null);
            // 
            // m_comboPAWFlavor
            // 
            this.m_comboPAWFlavor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboPAWFlavor.Location = new System.Drawing.Point(250, 122);
            this.m_comboPAWFlavor.Name = "m_comboPAWFlavor";
            this.m_comboPAWFlavor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_comboPAWFlavor.Size = new System.Drawing.Size(300, 21);
            this.m_comboPAWFlavor.TabIndex = 27;
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this.m_comboPAWFlavor, null);
            // 
            // SpecifyPAWFlavorPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.m_comboPAWFlavor);
            this.Controls.Add(this.lblContent3);
            this.Controls.Add(this.lblContent2);
            this.Controls.Add(this.lblContent1);
            this.Name = "SpecifyPAWFlavorPageControl";
            this.m_toolTipCtrlrEmbeddedHelp.SetToolTipKey(this, null);
            this.Controls.SetChildIndex(this.lblContent1, 0);
            this.Controls.SetChildIndex(this.lblContent2, 0);
            this.Controls.SetChildIndex(this.lblContent3, 0);
            this.Controls.SetChildIndex(this.m_comboPAWFlavor, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }

    /// <summary>
    /// Encapsulates flavor.
    /// </summary>
    public class PAWFlavor
    {
        #region Fields
        // Flavor description.
        private string m_flavorDesc = null;
        // Flavor code.
        private FlavorManager.WelvivioProductTypeCode m_flavorID;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs PAW flavor with given description and ID.
        /// </summary>
        public PAWFlavor(string flavorDescription, FlavorManager.WelvivioProductTypeCode flavorID)
        {
            m_flavorDesc = flavorDescription;
            m_flavorID = flavorID;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/sets flavor description.
        /// </summary>
        public string FlavorDescription
        {
            get
            {
                return m_flavorDesc;
            }
            set
            {
                m_flavorDesc = value;
            }
        }

        /// <summary>
        /// Gets/sets flavor ID.
        /// </summary>
        public FlavorManager.WelvivioProductTypeCode FlavorID
        {
            get
            {
                return m_flavorID;
            }
            set
            {
                m_flavorID = value;
            }
        }
        #endregion
    }
}
