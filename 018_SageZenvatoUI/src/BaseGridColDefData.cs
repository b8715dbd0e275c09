/*
 * Holds one column's definition for a grid: the title, the bound field name, its position, its
 * width as a percentage, and flags for sorting, resizing, tab stop, visibility and read-only. Most
 * values are plain settable properties. The constructors chain so that the shorter overloads make
 * a column sortable, Hidden and not read-only, and TabStop starts true in every case. Clone gives
 * a copy that also clones the display format. CompareTo orders definitions by field name, so
 * sorting a list of them follows field names rather than Position.
 */
using System;


namespace Sage.Zenvato.UI
{
    #region BaseGridColDefData class
    /// <summary>
    /// BaseGridColDefData definition.
    /// </summary>
    [Serializable]
    public class BaseGridColDefData : IComparable, System.ICloneable
    {
        #region Member fields
        /// <summary>
        /// -1 is m_position's initial value and marks a position that is not yet set, before a
        /// constructor assigns pos.
        /// </summary>
        private const Int32 INVALID_POSITION = -1;

        private Int32 m_position = INVALID_POSITION;
        private String m_Title;
        private String m_FieldName;
        private Int32 m_PercentWidth;
        private Boolean m_IsSortable;
        private Boolean m_Resizable;
        private Boolean m_bTabStop = true;
        /// <summary>
        /// Held as object so that any kind of format expression can be stored; Clone needs it to
        /// implement ICloneable whenever it is not null.
        /// </summary>
        private object m_displayFormatExpression;

        private BaseColDefVisibility m_visibleState;
        private BaseColDisplayFormatType m_formatType;
        private BaseColAlignmentType m_Alignment;
        private BaseColAlignmentType m_HdrAlignment;
        private bool m_readOnly;
        #endregion


        #region public properties

        public BaseColDisplayFormatType DisplayFormatType
        {
            get { return m_formatType; }
            set { m_formatType = value; }
        }


        public BaseColAlignmentType Alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }


        public BaseColAlignmentType HeaderAlignment
        {
            get { return m_HdrAlignment; }
            set { m_HdrAlignment = value; }
        }

        public bool TabStop
        {
            get { return m_bTabStop; }
            set { m_bTabStop = value; }
        }

        public object DisplayFormat
        {
            get { return m_displayFormatExpression; }
            set { m_displayFormatExpression = value; }
        }

        public int Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public String Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public String FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        public Int32 PercentWidth
        {
            get { return m_PercentWidth; }
            set { m_PercentWidth = value; }
        }

        public Boolean IsSortable
        {
            get { return m_IsSortable; }
            set { m_IsSortable = value; }
        }

        public Boolean Resizable
        {
            get { return m_Resizable; }
            set { m_Resizable = value; }
        }

        public BaseColDefVisibility VisibleState
        {
            get { return m_visibleState; }
            set { m_visibleState = value; }
        }

        /// <summary>
        /// Derived from VisibleState with no field of its own and no setter. Only SystemVisible and
        /// Visible give true, so Hidden, for example, gives false.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_visibleState == BaseColDefVisibility.SystemVisible ||
                    m_visibleState == BaseColDefVisibility.Visible;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                m_readOnly = value;
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// MemberwiseClone copies every field, including the enum and numeric settings. Title and
        /// FieldName are then re-assigned through their setters, and DisplayFormat is replaced by
        /// its own clone so the copy does not share that object. Title and FieldName must be
        /// non-null, and a non-null DisplayFormat must implement ICloneable, or this throws
        /// NullReferenceException.
        /// </summary>
        public virtual object Clone()
        {
            BaseGridColDefData other = (BaseGridColDefData)this.MemberwiseClone();
            other.Title = (string)m_Title.Clone();
            other.FieldName = (string)m_FieldName.Clone();

            if (m_displayFormatExpression != null)
            {
                other.DisplayFormat = (this.m_displayFormatExpression as ICloneable).Clone();
            }

            return other;
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Only FieldName takes part, through string.CompareTo's culture-sensitive ordering, so two
        /// columns with the same field name compare equal whatever their titles or positions. A
        /// null argument or an object of another type throws ArgumentException, and this column's
        /// FieldName must not be null.
        /// </summary>
        public int CompareTo(object obj)
        {
            BaseGridColDefData bgcdd = obj as BaseGridColDefData;

            if (bgcdd == null)
            {
                throw new ArgumentException();
            }

            return this.m_FieldName.CompareTo(bgcdd.FieldName);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The shortest overload, which gives a sortable, Hidden, not read-only column.
        /// </summary>
        public BaseGridColDefData(int pos, String columnTitle, String dataField, int percentWidth, Boolean canResize)
            : this(pos, columnTitle, dataField, percentWidth, canResize, true, BaseColDefVisibility.Hidden)
        {
        }

        public BaseGridColDefData(int pos, String columnTitle, String dataField, int percentWidth, Boolean canResize, Boolean isSortable)
            : this(pos, columnTitle, dataField, percentWidth, canResize, isSortable, BaseColDefVisibility.Hidden)
        {
        }

        public BaseGridColDefData(int pos, String columnTitle, String dataField, int percentWidth, Boolean canResize, Boolean isSortable, Boolean readOnly)
            : this(pos, columnTitle, dataField, percentWidth, canResize, isSortable, BaseColDefVisibility.Hidden, readOnly)
        {
        }

        /// <summary>
        /// Every other constructor ends here, either directly or through the read-only overload. It
        /// leaves read-only false, TabStop true, and the alignments, format type and display format
        /// at their defaults.
        /// </summary>
        public BaseGridColDefData(int pos, String columnTitle, String dataField, int percentWidth,
            Boolean canResize, Boolean isSortable, BaseColDefVisibility visibleState)
        {
            m_position = pos;
            m_Title = columnTitle;
            m_FieldName = dataField;
            m_PercentWidth = percentWidth;
            m_Resizable = canResize;
            m_IsSortable = isSortable;
            m_visibleState = visibleState;
        }

        /// <summary>
        /// Sets all the values of the seven-argument overload first and then the read-only flag.
        /// </summary>
        public BaseGridColDefData(int pos, String columnTitle, String dataField, int percentWidth,
            Boolean canResize, Boolean isSortable, BaseColDefVisibility visibleState, bool readOnly)
            : this(pos, columnTitle, dataField, percentWidth, canResize, isSortable, visibleState)
        {
            m_readOnly = readOnly;
        }

        #endregion
    }
    #endregion
}
