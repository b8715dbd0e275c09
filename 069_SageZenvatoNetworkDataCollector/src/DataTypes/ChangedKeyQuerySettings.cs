using System;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Domain;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Provides a strongly typed collection of QuerySettings.
    /// </summary>
    internal class ChangedKeyQuerySettings : QuerySettings
    {
        #region Enumerations

        /// <summary>
        /// Picks which row set a query returns; ChangedAndNew is the default because it is the
        /// first member.
        /// </summary>
        public enum QueryTypes
        {
            /// <summary>
            /// Default and used for both new and updated values, as indicated by a not-null Revision value.
            /// </summary>
            ChangedAndNew,

            /// <summary>
            /// Used for deleted rows.
            /// </summary>
            Deleted,

            /// <summary>
            /// Used for missing attachments; i.e. keys for which we should have a linked attachment but don't.
            /// </summary>
            MissingAttachments,

            /// <summary>
            /// Used for counting missing attachments; i.e. the number of keys for which we should have a linked attachment but don't.
            /// </summary>
            MissingAttachmentsCount,
        }

        #endregion

        #region Instance Properties

        /// <summary>Data type</summary>
        public NetworkDataTypes DataType { get; set; }

        /// <summary>Data type (for querying and collecting the data for linked attachments)</summary>
        public NetworkDataTypes AttachmentDataType { get; set; }

        /// <summary>
        /// The source Entity.
        /// </summary>
        public EntityDLO EntityDLO { get; set; }

        /// <summary>
        /// The KeyColumn for the data type entity being queried.
        /// </summary>
        public Enum EntityKeyColumn { get; set; }

        /// <summary>
        /// The RevisionColumn for the data type entity being queried. 
        /// </summary>
        public Enum EntityRevisionColumn { get; set; }

        /// <summary>
        /// Type of query to run.
        /// </summary>
        public QueryTypes QueryType { get; set; }

        /// <summary>
        /// Additional filter to apply when querying.
        /// </summary>
        public PropertyFilterGroup EntityFilters { get; set; }

        /// <summary>
        /// The EDLO from which the posted values can be  pulled.
        /// </summary>
        public EntityDLO PostedEntityDLO { get; set; }

        /// <summary>Posted edlo column to join to for additional criteria</summary>
        public Enum PostedEntityLinkColumn { get; set; }

        /// <summary>Posted edlo column where true determines record was posted</summary>
        public Enum PostedEntityIsPostedColumn { get; set; }


        /// <summary>
        /// Discover the header key column name for the type of row being queried.
        /// </summary>
        public string EntityKeyColumnName => this.EntityDLO.ColumnNameFromEnum(this.EntityKeyColumn);

        /// <summary>
        /// Discover the header revision column name for the type of row being queried.
        /// </summary>
        public string EntityRevisionColumnName => this.EntityDLO.ColumnNameFromEnum(this.EntityRevisionColumn);

        /// <summary>
        /// Formatted, and correctly cased, table name for the type of rows being queried.
        /// </summary>
        public string EntityTableName => DbManager.Instance.FormatTableName(this.EntityDLO.TableName);

        /// <summary>
        /// Like the other column-name properties, this reads PostedEntityDLO, so it cannot be used
        /// before that DLO is set.
        /// </summary>
        public string PostedEntityLinkColumnName => this.PostedEntityDLO.ColumnNameFromEnum(this.PostedEntityLinkColumn);


        /// <summary>Entity column to join to the posted edlo</summary>
        public Enum ChildEntityLinkColumn { get; set; }

        /// <summary>
        /// Reads EntityDLO using ChildEntityLinkColumn, the entity-side column that joins to the
        /// posted DLO.
        /// </summary>
        public string EntityLinkColumnName => this.EntityDLO.ColumnNameFromEnum(this.ChildEntityLinkColumn);


        /// <summary>
        ///     Discover the posted edlo column name that indicates the record was posted.
        /// </summary>
        public string PostedEntityIsPostedColumnName =>
            this.PostedEntityDLO.ColumnNameFromEnum(this.PostedEntityIsPostedColumn);


        /// <summary>
        /// Formatted, and correctly cased, table name for the posted edlo.
        /// </summary>
        public string PostedEntityTableName => DbManager.Instance.FormatTableName(this.PostedEntityDLO.TableName);

        #endregion
    }
}
