using System;
using Sage.Zenvato.Network.DataCollector.Helpers;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Provides information about the extracted csv data line and the erpKey associated with the line.
    /// </summary>
    internal class ExtractedRecord
    {
        /// <summary>The erpKey of the line (eg current erpKey for accounts).</summary>
        private string m_erpKey;

        /// <summary>The csv line which represents this record.</summary>
        private string m_csvLine;


        #region Properties

        /// <summary>The csv line which represents this record&gt;</summary>
        public string CsvLine
        {
            get => this.m_csvLine;
            internal set
            {
                // An empty line is rejected as well as null, though both raise
                // ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(nameof(this.CsvLine));
                }

                this.m_csvLine = value;
            }
        }

        /// <summary>The erpKey of the line (eg current erpKey for accounts).</summary>
        public string ErpKey
        {
            get => this.m_erpKey;
            internal set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(nameof(this.ErpKey));
                }

                // ErpKey is capped at 64 characters, which is tighter than the 100-character field
                // limit used when building the CSV.
                if (value.Length > 64)
                {
                    throw new ArgumentException("the field cannot exceed 64 char", nameof(this.ErpKey));
                }

                this.m_erpKey = value;
            }
        }

        public Guid Key { get; set; }

        public uint Revision { get; set; }

        #endregion

        #region Instance Methods

        /// <summary>
        /// The hash covers only the CSV line, so a change to Key or Revision alone does not change
        /// the hash.
        /// </summary>
        public virtual string ComputeHash()
        {
            return this.CsvLine.ComputeHash();
        }

        #endregion
    }
}
