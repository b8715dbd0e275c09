/*
 * Defines the text column paired with RalnefenGridTextboxCell; it holds column-wide multiline,
 * numeric-only and editor-size settings that cells use when they have none of their own.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    [ToolboxItem(false)]
    public class RalnefenGridTextboxColumn : SageTextBoxGridColumn
    {
        /// <summary>
        /// Null means unset; the getters then fall back to the template cell's defaults, which come
        /// from a newly created editor.
        /// </summary>
        protected bool? mbNumericOnly;
        public System.Drawing.Size mEditControlSize = new System.Drawing.Size();
        public bool? mbMultiline = new bool?();

        public RalnefenGridTextboxColumn() : base(new RalnefenGridTextboxCell())
        {
            // Cells whose value is null display an empty string.
            this.DefaultCellStyle.NullValue = string.Empty;
        }

        #region
        /// <summary>
        /// The DefaultValue attribute only guides the designer; when the setting is unset, the
        /// value returned comes from a new editor rather than from false.
        /// </summary>
        [DefaultValue(false), Description("Gets or sets the multiline setting of the text control used for user input."), Category("Behavior")]
        public virtual bool Multiline
        {
            get 
            { 
                if(mbMultiline.HasValue)
                    return mbMultiline.Value;

                RalnefenGridTextboxCell cellTemplate = (this.CellTemplate as RalnefenGridTextboxCell);
                return cellTemplate.GetDefaultMultiline;
            }
            set
            {
                mbMultiline = value; 
            }
        }

        [DefaultValue(false), Description("Gets or sets whether the text control should only allow numeric input"), Category("Behavior")]
        public virtual bool NumericOnly
        {
            get
            {
                if (mbNumericOnly.HasValue)
                    return mbNumericOnly.Value;

                RalnefenGridTextboxCell cellTemplate = (this.CellTemplate as RalnefenGridTextboxCell);
                return cellTemplate.GetDefaultNumericOnly;
            }
            set { mbNumericOnly = value; }
        }

        /// <summary>
        /// An empty size, 0 by 0, counts as unset and returns the default editor's size.
        /// </summary>
        [Category("Appearance"), Description("Gets or sets the size of the text control used for user input.")]
        public Size EditControlSize
        {
            get { 
                
                if(!mEditControlSize.IsEmpty)
                    return mEditControlSize;
                
                RalnefenGridTextboxCell cellTemplate = (this.CellTemplate as RalnefenGridTextboxCell);
                return cellTemplate.GetDefaultEditControlSize;
            }
            set { mEditControlSize = value; }
        }
        #endregion
        /// <summary>
        /// Copies the raw fields rather than the properties, so unset settings stay unset in the
        /// clone instead of being fixed to the current defaults.
        /// </summary>
        public override object Clone()
        {
            RalnefenGridTextboxColumn textBoxColumn = base.Clone() as RalnefenGridTextboxColumn;
            textBoxColumn.mEditControlSize = mEditControlSize;
            textBoxColumn.mbMultiline = mbMultiline;
            textBoxColumn.mbNumericOnly = mbNumericOnly;
            return textBoxColumn;
        }

    }//end class
}
