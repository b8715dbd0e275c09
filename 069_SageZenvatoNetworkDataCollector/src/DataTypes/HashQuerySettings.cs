using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Provides a strongly typed query settings object to update hashing data.
    /// </summary>
    internal class HashQuerySettings : QuerySettings
    {
        #region Enumerations

        /// <summary>
        /// Operation to take for the hash
        /// </summary>
        public enum OperationType
        {
            /// <summary>
            /// Clears all the data for the specified key
            /// </summary>
            PurgeAll,

            /// <summary>
            /// Purges only the rows which have been deleted
            /// </summary>
            PurgeDeleted,

            /// <summary>
            /// Purges only the rows which did not error
            /// </summary>
            PurgeNonErrored
        }

        #endregion

        #region Instance Properties

        /// <summary>
        /// Operation to perform
        /// </summary>
        public OperationType Operation { get; set; }

        /// <summary>
        /// Key of the data to update
        /// </summary>
        public Guid Key { get; set; }

        /// <summary>
        /// List of keys that errored out (don't hash these).
        /// </summary>
        public List<string> ErroredErpKeys { get; set; }

        #endregion
    }
}
