using System;
using System.Collections.Generic;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common.Query;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Query to get a list of Addresses
    /// </summary>
    internal class AddressQLO : BaseQLO
    {
        #region member variables

        /// <summary>
        /// The singleton instance of this query class.
        /// </summary>
        static AddressQLO s_instance;

        public const string ADDRESS_TABLE = "Address";

        public const string ADDRESS_ALIAS = "ADDR";

        /// <summary>
        /// Nested two-argument CONCAT calls build "line1, city state"; the order of the {0}, {1}
        /// and {2} arguments must match the string.Format call in FillAliasDictionary.
        /// </summary>
        public const string FULL_ADDRESS_FORMAT = "CONCAT({0}, CONCAT(', ', CONCAT({1}, CONCAT(' ', {2}))))";
        #endregion

        #region Constructors

        /// <summary>
        /// Protected constructor to create an instance of AddressQLO for use when a singleton instance doesn't exist.
        /// </summary>
        protected AddressQLO() : base() { }
        #endregion

        #region public properties

        /// <summary>
        /// Lazy load the instance of the Query Logic Object.
        /// </summary>
        public static AddressQLO Instance
        {
            get
            {
                // The lazy creation has no lock, so two threads that arrive together can each
                // build an instance; the last one assigned is kept.
                if (s_instance == null)
                {
                    s_instance = new AddressQLO();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Get the type of the enum for the queriable fields for this query class.
        /// </summary>
        public override Type ListViewEnumType
        {
            get { return typeof(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty); }
        }

        internal override string ColumnNameFromEnum(Enum value)
        {
            // See if this is a field we can handle.
            string returnValue = String.Empty;
            // The cast throws InvalidCastException when value is not an AddressQueryProperty,
            // which rejects enums from other query classes before any lookup happens.
            Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty queryValue = (Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty)value;
            // The column name is the enum's description text, so renaming a description changes
            // the SQL column that is read.
            returnValue = ResultColumnNameFromEnum(value);
            // return the result
            return returnValue;
        }

        /// <summary>
        /// Get the fully qualified column name of the given column enum.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string FullColumnNameFromEnum(Enum value)
        {
            string fullName = null;
            // See if this is a field we can handle.
            Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty queryValue = (Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty)value;
            // A missing key is turned into a null result, and AppendSelectColumns treats a null as
            // "skip this column".
            try
            {
                fullName = AliasDictionary[queryValue];
            }
            catch (KeyNotFoundException)
            {
                // do nothing, just return null
            }
            // return the result
            return fullName;
        }

        #endregion

        #region Protected Properties and Methods

        /// <summary>
        /// Each simple column is qualified as ADDR."Column" through ResultTableName, which resolves
        /// to ADDRESS_ALIAS.
        /// </summary>
        protected override void FillAliasDictionary()
        {
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.AddressLine1);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.AddressLine2);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.AddressLine3);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.AddressLine4);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.AddressLine5);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.City);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.Country);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.Guid);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.Salutation);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.PhoneNumber1);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.PhoneNumber2);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.PhoneNumber3);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.FaxNumber);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.State);
            AddSimpleColumnToAliasDictionary(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.ZipCode);
            // FullAddress has to be added after AddressLine1, City and State, because it reads
            // their already-qualified names from the dictionary; moving it earlier throws
            // KeyNotFoundException.
            AliasDictionary.Add(Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.FullAddress, string.Format(FULL_ADDRESS_FORMAT,
                AliasDictionary[Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.AddressLine1],
                AliasDictionary[Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.City],
                AliasDictionary[Sage.Zenvato.DataTypes.QueryEnums.AddressQueryProperty.State]));
        }

        /// <summary>
        /// Appends any JOIN clause elements to the sql statement being built based on the provided parameters.
        /// </summary>
        /// <param name="sql">The sql statement being built.</param>
        /// <param name="settings">Should include the column names that are being requested if building for a selective query.</param>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // This query class has no joins, so don't do anything here...
        }

        #endregion

        public override string TableName
        {
            get
            {
                // The real table name goes through DbManager formatting, while the alias in
                // RawResultTableName is used unquoted in FROM and in column prefixes.
                return DbManager.Instance.FormatTableName(AddressQLO.ADDRESS_TABLE);
            }
        }

        public override string RawResultTableName
        {
            get
            {
                return ADDRESS_ALIAS;
            }
        }
    }
}
