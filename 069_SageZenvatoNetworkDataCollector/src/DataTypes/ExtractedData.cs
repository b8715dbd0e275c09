/*
 * Bundles the records extracted for one data type: each constructor takes the type plus either a
 * list or a single record and rejects null. The same list is exposed read-only through Rows, and
 * the header text and table name are derived from the data type whenever they are read.
 */
using System;
using System.CodeDom.Compiler;
using Sage.Zenvato.Network.DataCollector.Extensions;
using System.Collections.Generic;
using Newtonsoft.Json;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    internal class ExtractedData
    {
        #region Constructors

        /// <summary>
        /// Hidden Constructor
        /// </summary>
        private ExtractedData()
        {
        }

        internal ExtractedData(NetworkDataTypes dataType, List<ExtractedRecord> extractedRecords)
        {
            this.DataType = dataType;
            // The caller's list is kept as is, not copied, so later changes to it show up in
            // DataRows and Rows.
            this.DataRows = extractedRecords ?? throw new ArgumentNullException(nameof(extractedRecords));
        }

        internal ExtractedData(NetworkDataTypes dataType, ExtractedRecord extractedRecord)
        {
            if (extractedRecord == null)
            {
                throw new ArgumentNullException(nameof(extractedRecord));
            }
            this.DataType = dataType;
            this.DataRows = new List<ExtractedRecord> {extractedRecord};
        }

        #endregion

        internal List<ExtractedRecord> DataRows { get; private set; }

        #region Instance Properties

        /// <summary>
        /// Data type (NetworkDataTypes enumeration) of the collected data
        /// </summary>
        public NetworkDataTypes DataType { get; private set; }

        /// <summary>
        /// The list itself is returned as its read-only interface, so Rows and DataRows always see
        /// the same items.
        /// </summary>
        public IReadOnlyList<ExtractedRecord> Rows => this.DataRows;

        public string HeaderRow => this.DataType.GetHeader();

        public string TableName { get { return this.DataType.GetTableName(); } }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns a string representation of the class
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // For a type with three rows this yields "ExtractedData { <type>[3] }".
            return $"{nameof(ExtractedData)} {{ {this.DataType}[{this.Rows.Count}] }}";
        }

        #endregion

    }
}
