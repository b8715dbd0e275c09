/*
 * Displays a postal address and a sales tax code as labels in a four-column TableLayoutPanel built
 * by InitializeComponent. Each text property stores its value in a backing field and pushes it to
 * its label, with City, State and Zip merged into one label by CreateCityStateZipString. Width
 * properties write straight into the panel's column styles and then call AdjustControlWidth, so
 * the control's width follows the sum of its columns. SalesTaxCodeColumnsVisible collapses the two
 * tax columns to zero width, and the widths kept in the backing fields let them be restored later.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System.Windows.Forms;

    [System.ComponentModel.DesignTimeVisible(true)]
    public class ZenvatoAddressDisplayControl : UserControl
    {
        private string m_address1;
        private string m_address2;
        private string m_city;
        private string m_state;
        private string m_zip;
        private string m_country;
        private string m_salesTaxCode;
        /// <summary>
        /// Indices into m_tableLayoutPanel.ColumnStyles. They must match the order in which
        /// InitializeComponent adds the four column styles: caption, address lines, tax caption,
        /// tax code.
        /// </summary>
        private const int addressDescriptionColumn = 0;
        private const int addressColumn = 1;
        private const int salesTaxCodeDescriptionColumn = 2;
        private const int salesTaxCodeColumn = 3;
        /// <summary>
        /// Requested widths for the two tax columns, kept so they survive while
        /// SalesTaxCodeColumnsVisible is false and the real column widths are zero.
        /// </summary>
        private float m_salesTaxCodeDescriptionColumnWidth;
        private float m_salesTaxCodeColumnWidth;
        private bool m_salesTaxCodeColumnsVisible;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel m_tableLayoutPanel;
        private Label m_lblAddressDescription;
        private Label m_lblAddress1;
        private Label m_lblAddress2;
        private Label m_lblCityStateZip;
        private Label m_lblCountry;
        private Label m_lblSalesTaxCodeDescription;
        private Label m_lblSalesTaxCode;

        #region Constructors
        public ZenvatoAddressDisplayControl()
        {
            // Must come first, because the following lines read the labels it creates.
            this.InitializeComponent();
            // These fields start out equal to the designer label text, so their getters agree with
            // what is shown.
            this.m_address1 = this.m_lblAddress1.Text;
            this.m_address2 = this.m_lblAddress2.Text;
            // City, State and Zip are literals, and the combined label is not rebuilt here, so it
            // keeps its designer text until one of the three properties is assigned.
            this.m_city = "Sampletown";
            this.m_state = "ST";
            this.m_zip = "99999";
            this.m_country = this.m_lblCountry.Text;
            this.m_salesTaxCode = this.m_lblSalesTaxCode.Text;
            // Mirrors the 100-pixel absolute widths the designer gives columns 2 and 3, so hiding
            // and then showing the tax columns restores the starting layout.
            this.m_salesTaxCodeDescriptionColumnWidth = 100;
            this.m_salesTaxCodeColumnWidth = 100;
            this.m_salesTaxCodeColumnsVisible = true;
        }
        #endregion

        #region Public Properties
        public string AddressDescription
        {
            get
            {
                return this.m_lblAddressDescription.Text;
            }
            set
            {
                this.m_lblAddressDescription.Text = value;
            }
        }

        public string SalesTaxCodeDescription
        {
            get
            {
                return this.m_lblSalesTaxCodeDescription.Text;
            }
            set
            {
                this.m_lblSalesTaxCodeDescription.Text = value;
            }
        }

        public string Address1
        {
            get
            {
                return this.m_address1;
            }
            set
            {
                this.m_address1 = value;
                this.m_lblAddress1.Text = value;
            }
        }

        public string Address2
        {
            get
            {
                return this.m_address2;
            }
            set
            {
                this.m_address2 = value;
                this.m_lblAddress2.Text = value;
            }
        }

        public string City
        {
            get
            {
                return this.m_city;
            }
            set
            {
                this.m_city = value;
                // Each of City, State and Zip rebuilds the label from all three fields, so the
                // final text does not depend on the order in which they are set.
                this.m_lblCityStateZip.Text = this.CreateCityStateZipString();
            }
        }

        public string State
        {
            get
            {
                return this.m_state;
            }
            set
            {
                this.m_state = value;
                this.m_lblCityStateZip.Text = this.CreateCityStateZipString();
            }
        }

        public string Zip
        {
            get
            {
                return this.m_zip;
            }
            set
            {
                this.m_zip = value;
                this.m_lblCityStateZip.Text = this.CreateCityStateZipString();
            }
        }

        public string Country
        {
            get
            {
                return this.m_country;
            }
            set
            {
                this.m_country = value;
                this.m_lblCountry.Text = value;
            }
        }

        public string SalesTaxCode
        {
            get
            {
                return this.m_salesTaxCode;
            }
            set
            {
                this.m_salesTaxCode = value;
                this.m_lblSalesTaxCode.Text = value;
            }
        }

        public float AddressDescriptionColumnWidth
        {
            get
            {
                return this.m_tableLayoutPanel.ColumnStyles[addressDescriptionColumn].Width;
            }
            set
            {
                this.m_tableLayoutPanel.ColumnStyles[addressDescriptionColumn].Width = value;
                this.AdjustControlWidth();
            }
        }

        public float AddressColumnWidth
        {
            get
            {
                return this.m_tableLayoutPanel.ColumnStyles[addressColumn].Width;
            }
            set
            {
                this.m_tableLayoutPanel.ColumnStyles[addressColumn].Width = value;
                this.AdjustControlWidth();
            }
        }

        /// <summary>
        /// The getter returns the live column width, which is 0 while the columns are hidden, not
        /// the remembered value. The setter always remembers the value but applies it to the column
        /// only when the columns are visible.
        /// </summary>
        public float SalesTaxCodeDescriptionColumnWidth
        {
            get
            {
                return this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeDescriptionColumn].Width;
            }
            set
            {
                this.m_salesTaxCodeDescriptionColumnWidth = value;
                if (this.SalesTaxCodeColumnsVisible)
                {
                    this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeDescriptionColumn].Width = value;
                }
                this.AdjustControlWidth();
            }
        }

        public float SalesTaxCodeColumnWidth
        {
            get
            {
                return this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeColumn].Width;
            }
            set
            {
                this.m_salesTaxCodeColumnWidth = value;
                if (this.SalesTaxCodeColumnsVisible)
                {
                    this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeColumn].Width = value;
                }
                this.AdjustControlWidth();
            }
        }

        public bool SalesTaxCodeColumnsVisible
        {
            get
            {
                return this.m_salesTaxCodeColumnsVisible;
            }
            set
            {
                this.m_salesTaxCodeColumnsVisible = value;

                // Hiding works through zero widths rather than Visible flags, so
                // AdjustControlWidth shrinks the control by exactly the two tax columns. Example:
                // hidden, with address columns 100 and 200, setting SalesTaxCodeColumnWidth to 150
                // keeps the width at 300; showing the columns again gives 100+200+100+150 = 450.
                float salesTaxCodeDescriptionColumnWidth = 0;
                float salesTaxCodeColumnWidth = 0;

                if (value == true)
                {
                    salesTaxCodeDescriptionColumnWidth = this.m_salesTaxCodeDescriptionColumnWidth;
                    salesTaxCodeColumnWidth = this.m_salesTaxCodeColumnWidth;
                }

                this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeDescriptionColumn].Width = salesTaxCodeDescriptionColumnWidth;
                this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeColumn].Width = salesTaxCodeColumnWidth;
                this.AdjustControlWidth();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds ", " only when a city is present and a state or zip follows, and always puts two
        /// spaces before the zip. Example: "Sampletown", "ST", "99999" gives "Sampletown, ST
        /// 99999", and a lone city "X" gives "X  ". Null fields concatenate as empty.
        /// </summary>
        private string CreateCityStateZipString()
        {
            string result = "";
            result += this.m_city;
            if (string.IsNullOrEmpty(this.m_city) == false)
            {
                if (string.IsNullOrEmpty(this.m_state) == false ||
                    string.IsNullOrEmpty(this.m_zip) == false)
                {
                    result += ", ";
                }
            }
            result += this.m_state;

            result += "  " + this.m_zip;
            return result;
        }

        /// <summary>
        /// Truncates each column width to a whole pixel before adding. Example: 100.7, 200, 100 and
        /// 100 give 500, which matches the designer's starting size.
        /// </summary>
        private void AdjustControlWidth()
        {
            float width = 0;
            width += (int)this.m_tableLayoutPanel.ColumnStyles[addressDescriptionColumn].Width;
            width += (int)this.m_tableLayoutPanel.ColumnStyles[addressColumn].Width;
            width += (int)this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeDescriptionColumn].Width;
            width += (int)this.m_tableLayoutPanel.ColumnStyles[salesTaxCodeColumn].Width;
            this.Width = (int)width;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the components container only on explicit disposal and only when it exists,
        /// then lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_lblAddressDescription = new System.Windows.Forms.Label();
            this.m_lblAddress1 = new System.Windows.Forms.Label();
            this.m_lblAddress2 = new System.Windows.Forms.Label();
            this.m_lblCityStateZip = new System.Windows.Forms.Label();
            this.m_lblCountry = new System.Windows.Forms.Label();
            this.m_lblSalesTaxCodeDescription = new System.Windows.Forms.Label();
            this.m_lblSalesTaxCode = new System.Windows.Forms.Label();
            this.m_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tableLayoutPanel.ColumnCount = 4;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_tableLayoutPanel.Controls.Add(this.m_lblAddressDescription, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblAddress1, 1, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblAddress2, 1, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblCityStateZip, 1, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblCountry, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblSalesTaxCodeDescription, 2, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_lblSalesTaxCode, 3, 0);
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 4;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(500, 60);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_lblAddressDescription
            // 
            this.m_lblAddressDescription.AutoSize = true;
            this.m_lblAddressDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblAddressDescription.Location = new System.Drawing.Point(0, 0);
            this.m_lblAddressDescription.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.m_lblAddressDescription.Name = "m_lblAddressDescription";
            this.m_lblAddressDescription.Size = new System.Drawing.Size(94, 15);
            this.m_lblAddressDescription.TabIndex = 0;
            this.m_lblAddressDescription.Text = "Address:";
            this.m_lblAddressDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lblAddress1
            // 
            this.m_lblAddress1.AutoSize = true;
            this.m_lblAddress1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblAddress1.Location = new System.Drawing.Point(100, 0);
            this.m_lblAddress1.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblAddress1.Name = "m_lblAddress1";
            this.m_lblAddress1.Size = new System.Drawing.Size(200, 15);
            this.m_lblAddress1.TabIndex = 1;
            this.m_lblAddress1.Text = "100 Example Street";
            this.m_lblAddress1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblAddress2
            // 
            this.m_lblAddress2.AutoSize = true;
            this.m_lblAddress2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblAddress2.Location = new System.Drawing.Point(100, 15);
            this.m_lblAddress2.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblAddress2.Name = "m_lblAddress2";
            this.m_lblAddress2.Size = new System.Drawing.Size(200, 15);
            this.m_lblAddress2.TabIndex = 2;
            this.m_lblAddress2.Text = "Building A";
            this.m_lblAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblCityStateZip
            // 
            this.m_lblCityStateZip.AutoSize = true;
            this.m_lblCityStateZip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblCityStateZip.Location = new System.Drawing.Point(100, 30);
            this.m_lblCityStateZip.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblCityStateZip.Name = "m_lblCityStateZip";
            this.m_lblCityStateZip.Size = new System.Drawing.Size(200, 15);
            this.m_lblCityStateZip.TabIndex = 3;
            this.m_lblCityStateZip.Text = "Sampletown, ST 99999";
            this.m_lblCityStateZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblCountry
            // 
            this.m_lblCountry.AutoSize = true;
            this.m_lblCountry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblCountry.Location = new System.Drawing.Point(100, 45);
            this.m_lblCountry.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblCountry.Name = "m_lblCountry";
            this.m_lblCountry.Size = new System.Drawing.Size(200, 15);
            this.m_lblCountry.TabIndex = 4;
            this.m_lblCountry.Text = "USA";
            this.m_lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblSalesTaxCodeDescription
            // 
            this.m_lblSalesTaxCodeDescription.AutoSize = true;
            this.m_lblSalesTaxCodeDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblSalesTaxCodeDescription.Location = new System.Drawing.Point(300, 0);
            this.m_lblSalesTaxCodeDescription.Margin = new System.Windows.Forms.Padding(0, 0, 6, 0);
            this.m_lblSalesTaxCodeDescription.Name = "m_lblSalesTaxCodeDescription";
            this.m_lblSalesTaxCodeDescription.Size = new System.Drawing.Size(94, 15);
            this.m_lblSalesTaxCodeDescription.TabIndex = 5;
            this.m_lblSalesTaxCodeDescription.Text = "Sales Tax Code:";
            this.m_lblSalesTaxCodeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lblSalesTaxCode
            // 
            this.m_lblSalesTaxCode.AutoSize = true;
            this.m_lblSalesTaxCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblSalesTaxCode.Location = new System.Drawing.Point(400, 0);
            this.m_lblSalesTaxCode.Margin = new System.Windows.Forms.Padding(0);
            this.m_lblSalesTaxCode.Name = "m_lblSalesTaxCode";
            this.m_lblSalesTaxCode.Size = new System.Drawing.Size(100, 15);
            this.m_lblSalesTaxCode.TabIndex = 6;
            this.m_lblSalesTaxCode.Text = "GAGWINET";
            this.m_lblSalesTaxCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ZenvatoAddressDisplayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Name = "ZenvatoAddressDisplayControl";
            this.Size = new System.Drawing.Size(500, 60);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
