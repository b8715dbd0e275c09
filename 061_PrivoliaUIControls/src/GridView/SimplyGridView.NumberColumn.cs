/*
 * Holds integer values that are read and written through a configurable property name on the row
 * item. Formatting turns the stored int into text and can blank out zeros. Validation parses the
 * edited text and writes it straight back to the bound item. ImageNumberColumn adds an image
 * setting that reserves left padding for the image.
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This kind of column can be used for numbers, IntegerColumn needs a delegate for
    /// updating a number value in an item.
    /// </summary>
    public class NumberColumn : TextColumn, IUnboundColumn
    {
    	public NumberColumn()
            : base()
		{
            // Nine digits keep positive input below int.MaxValue (2,147,483,647).
            MaxLength = 9;
			CharsAllowedMask = 8; // Numeric numbers only
            // Formatting supplies the displayed text for each line from the stored int.
            this.CellFormatting += Formatting;
            this.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		}

        public string UnboundDataProperty
        {
            get
            {
                return m_mappingName;
            }
            set
            {
                m_mappingName = value;
            }
        }

        public bool ShowZerosAsEmpty
        {
            get
            {
                return m_showZerosAsEmpty;
            }
            set
            {
                m_showZerosAsEmpty = value;
            }
        }

        /// <summary>
        /// Makes the base column's value access use the UnboundDataProperty name.
        /// </summary>
        protected override string ValuePropertyName
        {
            get
            {
                return this.UnboundDataProperty;
            }
        }

        #region Override Methods

        /// <summary>
        /// The base validation runs first; a cancelled edit is never written back. Otherwise the
        /// parsed int is stored on the row's bound item.
        /// </summary>
        public override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);

            if (e.Cancel)
                return;

            if(this.DataGridView != null)
                this.SetValue(this.DataGridView.Rows[e.RowIndex].DataBoundItem, m_mappingName, this.ConvertCellValidatingValue(e.FormattedValue));
        }

        /// <summary>
        /// Accepts the paste only if the base conversion yields a string that parses as an int.
        /// outValue is left as that string.
        /// </summary>
        public override bool ConvertPasteString(string pastedText, out object outValue)
        {
            base.ConvertPasteString(pastedText, out outValue);
            int value;
            if (int.TryParse(outValue as string, out value))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Text that does not parse becomes 0, so "12a" is stored as 0.
        /// </summary>
        protected override object ConvertCellValidatingValue(object value)
        {
            int result = 0;
            int.TryParse(value as string, out result);
            return result;
        }
        #endregion

        /// <summary>
        /// The stored value must be a boxed int. Zero shows as empty text when ShowZerosAsEmpty is
        /// set.
        /// </summary>
        private void Formatting(object sender, GridEventArgs e)
        {
            int num = (int)this.GetValue(e.SelectedLine);
            e.CurrentItem = num.ToString();
            if (this.ShowZerosAsEmpty && num == 0)
                e.CurrentItem = "";
        }

        private string m_mappingName = "";
        private bool m_showZerosAsEmpty = false;
    }


    /// <summary>
    /// This Image colmnn can show images accoording to the value of a NumberColumn
    /// </summary>
    public class ImageNumberColumn : NumberColumn
    {
        public ImageNumberColumn()
            : base()
        {
            // New rows get ImageNumberCell instances.
            this.CellTemplate = new ImageNumberCell();
        }

        /// <summary>
        /// Always reserves left padding of max(MinImageWidth, image width)+2. Example: minimum 12
        /// with a 10-wide image gives 14. A null image leaves the padding unchanged.
        /// </summary>
        public System.Drawing.Bitmap Image
        {
            get { return m_imageValue; }
            set
            {
                if (m_imageValue != value)
                {
                    m_imageValue = value;
                    if (m_imageValue != null)
                        m_imageSize = value.Size;

                    if (this.InheritedStyle != null)
                    {
                        Padding padding = this.InheritedStyle.Padding;
                        int imageWidth = m_minImageWidth;
                        if (m_imageSize.Width >= imageWidth)
                            imageWidth = m_imageSize.Width;

                        if (m_imageValue != null)
                            this.DefaultCellStyle.Padding = new Padding(imageWidth + 2, padding.Top, padding.Right, padding.Bottom);
                    }
                }
            }
        }

        public int MinImageWidth
        {
            get { return m_minImageWidth; }
            set { m_minImageWidth = value; }
        }

        public bool CellImageTransparent
        {
            get { return m_cellBitmapTransparent; }
            set { m_cellBitmapTransparent = value; }
        }

        public bool AlignVCenter
        {
            get { return m_alignVCenter; }
            set { m_alignVCenter = value; }
        }

        private System.Drawing.Bitmap m_imageValue;
        /// <summary>
        /// Keeps the last non-null image size even after Image is cleared.
        /// </summary>
        private System.Drawing.Size m_imageSize;
        private bool m_cellBitmapTransparent;
        private int m_minImageWidth;
        private bool m_alignVCenter;
    }
}
