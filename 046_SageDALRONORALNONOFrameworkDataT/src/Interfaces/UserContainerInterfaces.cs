using System.Collections.Generic;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces
{
    /// <summary>
    /// Describes the saved state of a single column.
    /// </summary>
    public interface IColumnState
    {
        /// <summary>
        /// Gets the size of the column.
        /// </summary>
        int ColumnSize { get; }

        /// <summary>
        /// Gets the column identifier.
        /// </summary>
        int ColumnId { get; }
    }

    /// <summary>
    /// Describes a user's saved column layout for a container.
    /// </summary>
    public interface IUserContainer
    {
        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        int UserId { get; set; }

        /// <summary>
        /// Gets or sets the column container id.
        /// </summary>
        short CntId { get; set; }

        /// <summary>
        /// Gets or sets the line number for the user column string.
        /// </summary>
        short StrLine { get; set; }

        /// <summary>
        /// Gets or sets the column information string.
        /// </summary>
        string ColumnStr { get; set; }

        /// <summary>
        /// Gets or sets the extended column information string.
        /// </summary>
        string ExColStr { get; set; }

        /// <summary>
        /// Gets or sets the client screen width.
        /// </summary>
        short ScrWidth { get; set; }

        /// <summary>
        /// Gets or sets the client screen height.
        /// </summary>
        short ScrHeight { get; set; }

        /// <summary>
        /// Gets or sets the client screen dpi.
        /// </summary>
        short ScrDPI { get; set; }

        /// <summary>
        /// Gets the column states.
        /// </summary>
        List<IColumnState> ColumnStates { get; }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        bool Load();

        /// <summary>
        /// Saves this instance.
        /// </summary>
        void Save();
    }
}
