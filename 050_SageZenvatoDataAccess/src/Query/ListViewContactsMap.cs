/*
 * Describes the contact list view: which SQL expression feeds each output column, and which tables
 * those expressions come from. ListViewContactMap returns one fixed three-table join for
 * FromField. BuildSchemaMap pairs each Co, Cu or A expression with a column name, including CASE
 * expressions that turn stored codes into display text. CustomerContactsColumns holds the names
 * the UI refers to by constant.
 */
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
   /// <summary>
   /// Contains column names for a subset of columns in the default Contacts List View.  These columns are referenced in the UI.
   /// </summary>
   public static class CustomerContactsColumns
   {
      //Public Members
      public static readonly string CustomerID = "CustomerID";
      public static readonly string IsPrimaryContact = "IsPrimaryContact";

   } //End of class CustomerContactsColumns

   /// <summary>
   /// Concrete class for Contacts List view mappings.
   /// </summary>
   public class ListViewContactMap : ListViewBaseMapper
   {
      #region Constants
      /// <summary>
      /// These are inner joins, so a contact with no matching Address row or Customers row is left
      /// out of the view. The aliases Co, A and Cu are the prefixes used by every expression in
      /// BuildSchemaMap.
      /// </summary>
      private const string FROM_DEFAULT = "Contacts AS Co \r\n                                              JOIN Address AS A \r\n                                              ON Co.AddressRecordNumber = A.AddressRecordNumber\r\n                                              JOIN Customers AS Cu\r\n                                              ON Co.CustomerRecord = Cu.CustomerRecordNumber ";
      #endregion

      

      #region Construction
      public ListViewContactMap()
      {
         ViewName = "Contacts";
      } //End of Constructor

      #endregion

      #region Properties
      public override string FromField
      {
         // Unlike the tiered maps, this FROM text never changes with HighestSqlComplexityLevel.
         get { return getFromField(); }
      } //End of FromField
      #endregion

      #region Private Methods
      private string getFromField()
      {
         return FROM_DEFAULT;
      }

      #endregion

      #region protected Methods

      protected override void BuildSchemaMap()
      {
         AddSchemaMap("Co.RecordNumber", "RecordNumber", -1);
         AddSchemaMap("Cu.CustomerID", CustomerContactsColumns.CustomerID, 0);
         AddSchemaMap("Co.LastName", "LastName", -1);
         AddSchemaMap("Co.FirstName", "FirstName");
         AddSchemaMap("Co.CompanyName", "CompanyName");
         AddSchemaMap("Co.Title", "JobTitle");
         AddSchemaMap("Co.Telephone1", "Telephone1");
         AddSchemaMap("Co.IsPrimaryContact", CustomerContactsColumns.IsPrimaryContact);
         AddSchemaMap("Cu.Customer_Bill_Name", "CustomerName");
         AddSchemaMap("Co.Prefix", "Title");
         AddSchemaMap("Co.MiddleInitial", "MiddleInitial");
         AddSchemaMap("Co.Suffix", "Suffix");
         AddSchemaMap("Co.Telephone2", "Telephone2");
         AddSchemaMap("Co.Fax", "Fax");
         AddSchemaMap("Co.Email", "Email");
         // Gender values other than 1 and 2 fall through a CASE with no ELSE and come back as
         // NULL.
         AddSchemaMap(@"CASE
                           WHEN Co.Gender = 1 THEN
                              'Male'
                           WHEN Co.Gender = 2 THEN
                              'Female'
                           END", "Gender");
         // Address type 0 shows as Bill To. Any other number is cast to CHAR(2) and trimmed, so
         // AddressTypeNumber 3 becomes 'Ship To 3'.
         AddSchemaMap(@"CASE
                           WHEN A.AddressTypeNumber = 0 THEN
                              'Bill To'
                           ELSE
                              CONCAT('Ship To ',LTRIM(RTRIM(CAST(A.AddressTypeNumber AS CHAR(2)))))
                           END", "Address");

         // Notes that are empty or hold only trailing spaces trim to length 0 and give 0; any
         // other text gives 1.
         AddSchemaMap(@"CASE
                           WHEN CHAR_LENGTH(RTRIM(Co.Notes)) > 0 THEN
                              CAST(1 AS UTINYINT)
                           ELSE
                              CAST(0 AS UTINYINT)
                           END", "Note");
         AddSchemaMap("Co.IsDefaultShipTo", "IsDefaultShipTo");
         // As with Gender, values other than 0 and 1 yield NULL.
         AddSchemaMap(@"CASE
                           WHEN Co.NameToUseOnForms = 0 THEN
                              'Contact Name'
                           WHEN Co.NameToUseOnForms = 1 THEN
                              'Company Name'
                           END", "DisplayName");
         AddSchemaMap("Co.GUID", "GUID",-1);
      } //End of BuildSchemaMap
      #endregion
   } //End of class ListViewContactMap

} //End of namespace Sage.Zenvato.DataAccess.Query
