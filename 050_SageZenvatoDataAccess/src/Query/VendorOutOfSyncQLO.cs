/*
 * Gives a single shared VendorQLO variant that returns vendors without a synchronized
 * AIDocVendorSync row. AppendJoinClause left-joins the sync table on VendorRecordNumber, with an
 * added test for SyncSetting equal to Synchronized. AppendWhereClause then keeps only rows where
 * the joined VendorRecordNumber is null, adding to whatever WHERE text the base class wrote.
 */
using System;
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Summary description for VendorOutOfSyncQLO.
    /// </summary>
    public class VendorOutOfSyncQLO : VendorQLO
    {
        #region Public Members
        private static VendorOutOfSyncQLO s_instance = null;
        private const string AIDOC_VENDOR_SYNC_ALIAS = "AVS";
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        private VendorOutOfSyncQLO()
            : base()
        {
        }

        #endregion

        #region Instance Property

        /// <summary>
        /// Allows access to the single instance of this class.
        /// </summary>
        public static VendorOutOfSyncQLO Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new VendorOutOfSyncQLO();
                }

                return s_instance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Joins the sync table under the alias AVS, matching its VendorRecordNumber to the
        /// vendor's VendorRecordNumber.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // JOIN ON CEOVendorsync
            string rightJoinPropertyName = BuildColumnName(AIDOC_VENDOR_SYNC_ALIAS, AIDocVendorSyncDLO.Instance.ColumnNameFromEnum(AIDocVendorSyncProperty.VendorRecordNumber));
            string leftJoinPropertyName = BuildColumnName(VENDOR_ALIAS, VendorDLO.Instance.ColumnNameFromEnum(VendorProperty.VendorRecordNumber));
            sql.Append(String.Format(LEFT_JOIN_STATEMENT, DbManager.Instance.FormatTableName(AIDocVendorSyncDLO.Instance.TableName), AIDOC_VENDOR_SYNC_ALIAS, rightJoinPropertyName, leftJoinPropertyName));

            // PROJ 8330 - Applying filtering on the vendors
            string propertyName = BuildColumnName(AIDOC_VENDOR_SYNC_ALIAS, AIDocVendorSyncDLO.Instance.ColumnNameFromEnum(AIDocVendorSyncProperty.SyncSetting));
            // The Synchronized test is appended right after the join text, so it adds to the join
            // condition and not to the WHERE. A vendor whose sync row has another setting then
            // finds no match and keeps null AVS columns.
            sql.Append(SQL_AND_OPERATOR);
            sql.Append(String.Format(SQL_EQUAL_OPERATOR, propertyName, (int)AIDocVendorSync.Synchronized));
        }

        /// <summary>
        /// Calls the base first and compares lengths to learn whether it wrote any WHERE text. The
        /// null test is then added with AND, or it starts a new WHERE clause.
        /// </summary>
        protected override void AppendWhereClause(StringBuilder sql, QuerySpecification settings, System.Data.IDbCommand command)
        {
            int lengthBeforeWhere = sql.Length;
            base.AppendWhereClause(sql, settings, command);

            if (sql.Length > lengthBeforeWhere)
            {
                sql.Append(SQL_AND_OPERATOR);
            }
            else
            {
                sql.Append(SQL_WHERE_CLAUSE);
            }

            string propertyName = BuildColumnName(AIDOC_VENDOR_SYNC_ALIAS, AIDocVendorSyncDLO.Instance.ColumnNameFromEnum(AIDocVendorSyncProperty.VendorRecordNumber));
            sql.Append(propertyName);
            sql.Append(SQL_IS_NULL);    // is null
        }
        #endregion
    }
}
