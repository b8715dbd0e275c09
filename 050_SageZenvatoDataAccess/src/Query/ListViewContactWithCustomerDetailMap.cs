using System;
using System.Text;
using System.Collections;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// A class to handle translation from ListView related columns and requests to a SQL 
    /// statement.  The given ListView schema is used as an identifier of columns.  The
    /// system will contain a different map for each schema of ListViews.
    /// </summary>
    public class ListViewContactWithCustomerDetailMap : ListViewContactMap
    {
        #region Constants
        /// <summary>
        /// Max string length to be used in where clause for contact details list view
        /// </summary>
        protected const int MAX_STRING_LENGTH_FOR_WHERE_CLAUSE = 60000;

        #endregion Constants

        public ListViewContactWithCustomerDetailMap()
        {
            this.ViewName = "ContactWithCustomerDetail";
        }

        /// <summary>
        /// Map database columns to schema for ListView
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // The base map is built first and these entries are added after it; they rely on the
            // Cu and A aliases joined by the base query.
            base.BuildSchemaMap();
            
            // Add specific mapping for Customer Details ( Customer ) LV
            AddSchemaMap("Cu.WEB_Address", "WebSite");
            AddSchemaMap("Cu.Customer_Type", "Category");
            AddSchemaMap("A.AddressLine1", "AddressLine1");
            AddSchemaMap("A.AddressLine2", "AddressLine2");
            AddSchemaMap("A.City", "City");
            AddSchemaMap("A.State", "State");
            AddSchemaMap("A.Zip", "Zip");
            AddSchemaMap("A.Country", "Country");
        }

        // Add filter based on runtime data
        /// <summary>
        /// Add required (non-modifiable) filters to list
        /// </summary>
        /// <param name="filter">Current lookup options</param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            base.AddStandardFilters(filter);

            // Filter query based on runtime data
            AddFilterFromRuntimeData(filter);
        }

        /// <summary>
        /// Add filter ( contacts / customers selected from summary list view) to where clause
        /// </summary>
        /// <param name="filter">Current lookup options</param>
        private void AddFilterFromRuntimeData(ListViewQueryFilterContainer filter)
        {
            // A direct cast, so runtime data of another type throws; null runtime data adds no
            // filter at all.
            ContactWithCustomerDetailRuntimeDataContainer rd = (ContactWithCustomerDetailRuntimeDataContainer)RuntimeData;

            string formatString = string.Empty;
            if (rd != null)
            {
                ListViewQueryFilterSettings settings = new ListViewQueryFilterSettings();
                ArrayList runtimeDataKey = rd.FieldValues;
                StringBuilder sb = new StringBuilder();

                // Set "IsListViewFilterSet" to true as default
                rd.IsListViewFilterSet = true;

                // Initialize Filter string
                rd.FilterString = string.Empty;

                if (runtimeDataKey != null && runtimeDataKey.Count > 0)
                {
                    string formattedKeyValueString = string.Empty;
                    int rowCount = runtimeDataKey.Count;
                    int indexForRow = rowCount - 1;

                    // Any FieldName other than RecordNumber or CustomerID leaves the field name
                    // and format empty, which produces an unusable condition.
                    if (string.Compare(rd.FieldName, "RecordNumber") == 0)
                    {
                        settings.FieldName = "Co.RecordNumber";
                        formatString = "{0}";
                    }
                    else if (string.Compare(rd.FieldName, "CustomerID") == 0)
                    {
                        settings.FieldName = "Cu.CustomerID";
                        formatString = "'{0}'";
                    }

                    sb.Append(" in (");

                    // Keys are written from the last to the first; order does not matter for IN.
                    do
                    {
                        object keyValues = runtimeDataKey[indexForRow];
                        // Single quotes are doubled so a quoted CustomerID cannot end the string
                        // literal early.
                        formattedKeyValueString = string.Format(formatString, keyValues.ToString().Replace("'", "''"));
                        sb.Append(formattedKeyValueString);

                        indexForRow--;

                        // append only if indexForRow has not reached the end of key rows
                        if (indexForRow >= 0)
                        {
                            sb.Append(",");
                        }
                    } while (indexForRow >= 0);

                    sb.Append(")");

                    // Filter added to where clause is getting converted to string
                    // To improve performance, do not bind the filter to configured datasource
                    // instead use the filterstring to bind the where clause while executing.
                    if (sb.Length > MAX_STRING_LENGTH_FOR_WHERE_CLAUSE)
                    {
                        // The resulting text has the form "FieldName NOT in (...)", built from the
                        // raw FieldName, and the settings are not added as a filter.
                        rd.IsListViewFilterSet = false;
                        rd.FilterString = string.Format("{0} NOT {1}",
                            rd.FieldName,
                            sb.ToString());
                    }
                }

                // Is list view filter flag set
                if (rd.IsListViewFilterSet)
                {
                    // With no keys the flag stays true and the condition is empty, so the filter
                    // is added with no condition.
                    settings.Condition = sb.ToString();

                    filter.Add(settings);
                }
            }
        }
    }
}
