using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// Untyped view of a record key of one or more columns. Every KeyInfo arity derives from it, so
    /// the data layer can read the columns of any key by index and keep keys of any shape in one
    /// map (equality and hashing come from the typed classes).
    /// </summary>
    [Serializable]
    public abstract class KeyInfoBase
    {
        /// <summary>
        /// Number of columns in the key; KeyValue and TypeOfKey take indexes 0 to this value - 1.
        /// </summary>
        public abstract int NumberOfColumnsInKey { get; }

        /// <summary>
        /// True when any column differs from its type default.
        /// </summary>
        public abstract bool HasBeenAssigned { get; }

        /// <summary>
        /// The value of the given column.
        /// </summary>
        public abstract object KeyValue(int keyIndex);

        /// <summary>
        /// The declared type of the given column.
        /// </summary>
        public abstract Type TypeOfKey(int keyIndex);

        /// <summary>
        /// A key that builds its own database parameters implements <see cref="ICustomKey"/>; for
        /// any other key this is null and the data layer builds one parameter per column.
        /// </summary>
        public ICustomKey CustomKey
        {
            get { return this as ICustomKey; }
        }
    }
}
