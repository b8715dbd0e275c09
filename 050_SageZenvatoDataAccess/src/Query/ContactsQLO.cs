/*
 * Maps each ContactsQueryProperty value to a SQL column expression on the Contacts table, which
 * the query addresses through the CONT alias. FillAliasDictionary adds the plain columns first. It
 * then builds the NameToUseOnForms expression from the first, middle and last name entries already
 * in AliasDictionary, so that order matters. FullColumnNameFromEnum reads from that dictionary,
 * while ColumnNameFromEnum hands off to the base class's result-column lookup. One shared instance
 * is reached through Instance, and the table adds no joins.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes.QueryEnums;


namespace Sage.Zenvato.DataAccess.Query
{
    public class ContactsQLO : BaseQLO
    {                
        // Store the singleton instance in a static member
        private static ContactsQLO s_instance;

        // public tables
        public const string CONTACTS_TABLE = "Contacts";

        // aliases for tables - used to construct queries
        public const string CONTACTS_ALIAS = "CONT";

        /// <summary>
        /// These are format strings for SQL text: each placeholder gets a column expression, so
        /// first name F and last name L give CONCAT(CONCAT(F, ' '), L), and a row reads 'Ann Lee';
        /// the second puts the middle name and a period in between, as in 'Ann B. Lee'.
        /// </summary>
        protected const string CONCATENATE_FIRST_AND_LAST_NAME = "CONCAT(CONCAT({0}, ' '), {1})";
        protected const string CONCATENATE_FIRST_MIDDLE_AND_LAST_NAME = "CONCAT(CONCAT({0}, ' '), CONCAT(CONCAT({1}, '. '), {2}))";

        /// <summary>
        /// Each flag has a plain value for C# comparisons and a single-quoted form ready to place
        /// into SQL text.
        /// </summary>
        internal const string BILLTO_INDICATOR_FLAG_VALUE = "1";
        internal const string BILLTO_INDICATOR_FLAG_VALUE_SQL = "'1'";
        internal const string SHIPTO_INDICATOR_FLAG_VALUE = "1";
        internal const string SHIPTO_INDICATOR_FLAG_VALUE_SQL = "'1'";

        // Constants used for variable NameToUseOnForms
        public const int NAME_TO_USE_ON_FORMS_CONTACT = 0;
        public const int NAME_TO_USE_ON_FORMS_COMPANY = 1;
     
        /// <summary>
        /// Protected, so outside code goes through Instance while subclasses can still construct.
        /// </summary>
        protected ContactsQLO()
        {
        }
    
        // Return the singleton instance
        public static new ContactsQLO Instance
        {
            // Created on first read and kept in the static field, so later reads return the same
            // object.
            get
            {
                // First, make sure it's been instantiated
                if (s_instance == null)
                {
                    s_instance = new ContactsQLO();
                }
                return s_instance;
            }
        }

        #region BaseQLO Overrides

        /// <summary>
        /// Returns the enumeration type that lists the properties of this query object.
        /// </summary>
        public override Type ListViewEnumType
        {
            get { return typeof(ContactsQueryProperty); }
        }

        internal override string ColumnNameFromEnum(Enum value)
        {
            string columnName = String.Empty;
            ContactsQueryProperty e = (ContactsQueryProperty)value;

            // Gives the base class's result column name, not the aliased expression that
            // FullColumnNameFromEnum returns.
            columnName = ResultColumnNameFromEnum(value);

            return columnName;
        }

        public override string FullColumnNameFromEnum(Enum value)
        {
            string columnName = null;
            ContactsQueryProperty e = (ContactsQueryProperty)value;

            // A property with no AliasDictionary entry yields null rather than an exception, so
            // callers must check for null.
            try
            {
                columnName = AliasDictionary[e];
            }
            catch(System.Collections.Generic.KeyNotFoundException)
            {
            }

            return columnName;
        }
        
        protected override void FillAliasDictionary()
        {
            // These entries must exist before the code below, which reads FirstName, MiddleName
            // and LastName back out of AliasDictionary.
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.ContactsID);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.ContactsDescription);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.LastName);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.FirstName);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.MiddleName);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Address1);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Address2);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.City);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.State);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Country);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Zip);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.EmailAddress);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Phone1);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Phone1Ext);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Phone2);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Phone2Ext);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.Fax);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.WebPage);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.BillToIndicator);
            AddSimpleColumnToAliasDictionary(ContactsQueryProperty.ShipToIndicator);

            //Get the Query Strings
            String firstAndLastName = String.Format(
                CONCATENATE_FIRST_AND_LAST_NAME,
                AliasDictionary[ContactsQueryProperty.FirstName],
                AliasDictionary[ContactsQueryProperty.LastName]);

            // NameToUseOnForms becomes a SQL CASE: the WHEN clause is filled with the middle name
            // column, the empty-string SQL constant and the three-part name, and the ELSE branch
            // uses first and last name only.
            String firstMidAndLastName = String.Format(
                CONCATENATE_FIRST_MIDDLE_AND_LAST_NAME,
                AliasDictionary[ContactsQueryProperty.FirstName],
                AliasDictionary[ContactsQueryProperty.MiddleName],
                AliasDictionary[ContactsQueryProperty.LastName]);

            //Build the custom expression - using String.Formats as placeholder
            AliasDictionary.Add(
                    ContactsQueryProperty.NameToUseOnForms,
                    SQL_CASE_BEGIN + 
                    String.Format(
                        WHEN_NOEQ_CLAUSE, 
                        AliasDictionary[ContactsQueryProperty.MiddleName], 
                        SQL_EMPTY_STRING,
                        firstMidAndLastName) + 
                    WHEN_ELSE_CLAUSE + 
                    firstAndLastName + 
                    SQL_CASE_END);
        }

        /// <summary>
        /// Left empty, so queries read only the Contacts table with no join text.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // the contacts table has no joins
        }
        #endregion  // BaseQLO Overrides

        #region Table Properties Overrides

        /// <summary>
        /// Returns the database name of the main table.
        /// </summary>
        public override string TableName
        {
            // The bare table name goes through DbManager so the database layer applies its own
            // naming.
            get { return DbManager.Instance.FormatTableName(CONTACTS_TABLE); }
        }

        /// <summary>
        /// Return the alias of the result table when there are no joins.  May be empty string.
        /// </summary>
        public override string RawResultTableName
        {
            // With no joins, result columns are addressed through the CONT alias.
            get { return CONTACTS_ALIAS; }
        }
        #endregion
    }
}
