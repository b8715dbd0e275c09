using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces
{
    /// <summary>
    /// Null implementation of <see cref="IColumnState"/>
    /// </summary>
    public class ColumnStateNULL : IColumnState
    {
        /// <summary>
        /// Gets or sets the size of the column.
        /// </summary>
        /// <value>The size of the column.</value>
        public int ColumnSize { 
            get;
            set; 
        }

        /// <summary>
        /// Gets or sets the column identifier.
        /// </summary>
        /// <value>The column identifier.</value>
        public int ColumnId { 
            get;
            set; 
        }
    }

    /// <summary>
    /// Null implementation of <see cref="IUserContainer"/>
    /// </summary>
    public class UserContainerNULL : IUserContainer
    {
        /// <summary>
        /// Created lazily on first read of ColumnStates, so that property never returns null.
        /// </summary>
        private List<IColumnState> m_states;

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public int UserId { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the column container id.
        /// </summary>
        /// <value>The column container id.</value>
        public short CntId { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the line number for the user column string.
        /// </summary>
        /// <value>The column string line number.</value>
        public short StrLine { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the column information string.
        /// </summary>
        /// <value>The column info string.</value>
        public string ColumnStr { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the extended column information string.
        /// </summary>
        /// <value>The extended column info string</value>
        public string ExColStr { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the client screen width.
        /// </summary>
        /// <value>The width of the client screen.</value>
        public short ScrWidth { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the client screen height.
        /// </summary>
        /// <value>The height of the client screen.</value>
        public short ScrHeight { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the client screen dpi.
        /// </summary>
        /// <value>The client screen dpi.</value>
        public short ScrDPI { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the column states.
        /// </summary>
        /// <value>The column states.</value>
        public List<IColumnState> ColumnStates
        {
            get
            {
                // The first access creates an empty list, and later calls return the same
                // instance. Items added by callers therefore persist.
                if(m_states == null)
                {
                    m_states = new List<IColumnState>();
                }
                return m_states;
            }
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns></returns>
        public bool Load()
        {
            // Always returns false, so callers treat the layout as not found and keep their
            // defaults.
            return false;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            // does nothing
        }
    }
}
