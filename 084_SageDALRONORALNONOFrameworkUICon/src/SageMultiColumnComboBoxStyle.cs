using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Impelements the properties that are needed to extend the MultiColumnComboBox.
    /// </summary>
    public class SageMultiColumnComboBoxStyle : ICloneable
    {
        #region Fields

        /// <summary>
        /// The column definitions being displayed.
        /// </summary>
        private List<SageComboBoxColumnDef> m_columns = new List<SageComboBoxColumnDef>();

        /// <summary>
        /// The current alignment being displayed.
        /// </summary>
        private HorizontalAlignment m_Alignment;

        /// <summary>
        /// The current height of the drop down list.
        /// </summary>
        private int m_DropDownHeight = 106;

        /// <summary>
        /// The current width of the drop down list.
        /// </summary>
        private int m_DropDownWidth;

        /// <summary>
        /// The current drop down style of the ComboBox.
        /// </summary>
        private ComboBoxStyle m_DropDownStyle = ComboBoxStyle.DropDownList;

        /// <summary>
        /// The data source being used to bind to the object.
        /// </summary>
        private object m_DataSource;

        /// <summary>
        /// The value member being bound to.
        /// </summary>
        private string m_ValueMember = string.Empty;

        /// <summary>
        /// The display member being bound to.
        /// </summary>
        private string m_DisplayMember = string.Empty;

        /// <summary>
        /// Indicates whether the text can be edited or not.
        /// </summary>
        private bool m_EditOnly;

        /// <summary>
        /// The Type of the edit control.
        /// </summary>
        private Type m_EditType;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public List<SageComboBoxColumnDef> Columns
        {
            get
            {
                return this.m_columns;
            }
            set
            {
                // The list is stored by reference, so the caller and this style share the same
                // list, and null is accepted.
                this.m_columns = value;
            }
        }

        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        /// <value>The text alignment.</value>
        public HorizontalAlignment TextAlignment
        {
            get
            {
                return this.m_Alignment;
            }
            set
            {
                this.m_Alignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the drop down.
        /// </summary>
        /// <value>The height of the drop down.</value>
        public int DropDownHeight
        {
            get
            {
                return this.m_DropDownHeight;
            }
            set
            {
                // The value is not validated; the field starts at 106.
                this.m_DropDownHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the drop down style.
        /// </summary>
        /// <value>The drop down style.</value>
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return this.m_DropDownStyle;
            }
            set
            {
                // Unlike SageComboBoxExStyle, any ComboBoxStyle is accepted here, and the default
                // is DropDownList.
                this.m_DropDownStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the drop down.
        /// </summary>
        /// <value>The width of the drop down.</value>
        public int DropDownWidth
        {
            get
            {
                return this.m_DropDownWidth;
            }
            set
            {
                this.m_DropDownWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public object DataSource
        {
            get
            {
                return this.m_DataSource;
            }
            set
            {
                this.m_DataSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the value member.
        /// </summary>
        /// <value>The value member.</value>
        public string ValueMember
        {
            get
            {
                return this.m_ValueMember;
            }
            set
            {
                this.m_ValueMember = value;
            }
        }

        /// <summary>
        /// Gets or sets the display member.
        /// </summary>
        /// <value>The display member.</value>
        public string DisplayMember
        {
            get
            {
                return this.m_DisplayMember;
            }
            set
            {
                this.m_DisplayMember = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [edit only].
        /// </summary>
        /// <value><c>true</c> if [edit only]; otherwise, <c>false</c>.</value>
        public bool EditOnly
        {
            get
            {
                return this.m_EditOnly;
            }
            set
            {
                this.m_EditOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the edit.
        /// </summary>
        /// <value>The type of the edit.</value>
        public Type EditType
        {
            get
            {
                return this.m_EditType;
            }
            set
            {
                this.m_EditType = value;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            // This is a shallow copy: the clone shares the Columns list, the DataSource and the
            // EditType with the original, so adding a column to one changes both.
            return this.MemberwiseClone();
        }
        #endregion
    }

}
