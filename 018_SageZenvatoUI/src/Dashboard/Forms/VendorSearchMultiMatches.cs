/*
 * Supplies the vendor form of the shared multi-match search dialog. VendorSearchHelper turns a
 * VendorQueryProperty into a column caption, taking a user-defined label for the five custom
 * fields when one is set and a localized resource string otherwise. VendorSearchMultiMatches hands
 * its arguments and help id to the SearchMultiMatches base, runs each search through a query
 * manager built by VendorSearchFactory, records the columns that query selected, sorts on the
 * first result column, and captions columns through the helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Sage.Zenvato.BusinessLogic.Query;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes.QueryEnums;

using Sage.Zenvato.UI.Dashboard.UserControls;

namespace Sage.Zenvato.UI.Dashboard.Forms
{
    public static class VendorSearchHelper
    {
        /// <summary>
        /// Properties without a case return String.Empty. Custom field N reads
        /// APDefaults.Instance.CustomFields[N-1], so CustomField1 uses index 0; a null or empty
        /// label there falls back to the matching resource string.
        /// </summary>
        public static string GetDisplayString(VendorQueryProperty property)
        {
            string text = String.Empty;
            switch (property)
            {
                case VendorQueryProperty.ID:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.VendorID", false);
                    break;
                case VendorQueryProperty.Name:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.VendorName", false);
                    break;
                case VendorQueryProperty.Type:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.VendorType", false);
                    break;
                case VendorQueryProperty.City:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.City", false);
                    break;
                case VendorQueryProperty.State:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.State", false);
                    break;
                case VendorQueryProperty.Zip:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.ZipCode", false);
                    break;
                case VendorQueryProperty.Phone1:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.Telephone1", false);
                    break;
                case VendorQueryProperty.Phone2:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.Telephone2", false);
                    break;
                case VendorQueryProperty.Contact:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.VendorContact", false);
                    break;
                case VendorQueryProperty.Fax:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.Fax", false);
                    break;
                case VendorQueryProperty.SalesRep:
                    text = ResourceManager.Instance.GetString("VendManagement.FindVendor.PurchaseRep", false);
                    break;
                case VendorQueryProperty.CustomField1:
                    text = !String.IsNullOrEmpty(APDefaults.Instance.CustomFields[0].Label) ? APDefaults.Instance.CustomFields[0].Label : ResourceManager.Instance.GetString("Navaids.Fields.CustomField1", false);
                    break;
                case VendorQueryProperty.CustomField2:
                    text = !String.IsNullOrEmpty(APDefaults.Instance.CustomFields[1].Label) ? APDefaults.Instance.CustomFields[1].Label : ResourceManager.Instance.GetString("Navaids.Fields.CustomField2", false);
                    break;
                case VendorQueryProperty.CustomField3:
                    text = !String.IsNullOrEmpty(APDefaults.Instance.CustomFields[2].Label) ? APDefaults.Instance.CustomFields[2].Label : ResourceManager.Instance.GetString("Navaids.Fields.CustomField3", false);
                    break;
                case VendorQueryProperty.CustomField4:
                    text = !String.IsNullOrEmpty(APDefaults.Instance.CustomFields[3].Label) ? APDefaults.Instance.CustomFields[3].Label : ResourceManager.Instance.GetString("Navaids.Fields.CustomField4", false);
                    break;
                case VendorQueryProperty.CustomField5:
                    text = !String.IsNullOrEmpty(APDefaults.Instance.CustomFields[4].Label) ? APDefaults.Instance.CustomFields[4].Label : ResourceManager.Instance.GetString("Navaids.Fields.CustomField5", false);
                    break;

            }
            return text;
        }
    }
    public class VendorSearchMultiMatches : SearchMultiMatches
    {
        private const int m_helpId = 17887;
        /// <summary>
        /// The title and search label are assigned after the base constructor has run, replacing
        /// any text it set.
        /// </summary>
        public VendorSearchMultiMatches(List<KeyValuePair<string, object>> SeachDefinition, List<System.Enum> columnDefs, DataTable Table, BasicSearchArguments args)
            : base(SeachDefinition, columnDefs, Table, args, m_helpId)
        {

            Text = ResourceManager.Instance.GetString("VendManagement.VendorSearch.Title", false);
            m_searchControl.SearchLabelText = ResourceManager.Instance.GetString("VendManagement.FindVendor.FindText", false);
        }

        /// <summary>
        /// SearchType must hold a VendorSearchType or the cast throws. The column list is read from
        /// the query manager's settings after Execute and stored in m_columnList, so it matches the
        /// query that produced the returned DataSet.
        /// </summary>
        protected override DataSet SearchForThis(object SearchType, string SearchText)
        {
            VendorSearchQueryManager queryManager = VendorSearchFactory.CreateQueryManager((VendorSearchType)SearchType, SearchText);
            DataSet results = queryManager.Execute();
            m_columnList = queryManager.Settings.SelectColumns;

            return results;
        }

        /// <summary>
        /// Sorts ascending on the first column of the table: a first column named Code gives "Code
        /// ASC". The table needs at least one column, since Columns[0] throws on an empty
        /// collection.
        /// </summary>
        protected override string GetSortStatement(DataTable Table)
        {
            string sortThis = Table.Columns[0].ColumnName;
            return String.Format("{0} ASC", sortThis);
        }

        /// <summary>
        /// Lets the base dialog caption its grid columns; the enum is treated as a
        /// VendorQueryProperty and passed to GetDisplayString, so a value with no case there yields
        /// an empty header.
        /// </summary>
        public override string GetViewColumnName(Enum columnEnum)
        {
            return VendorSearchHelper.GetDisplayString((VendorQueryProperty)columnEnum);
        }
    }
}
