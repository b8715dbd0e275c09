/*
 * Lists serial numbers from JrnlSNum, grouped by item record number and serial number, with a
 * status, warranty state and on-hand count for each. FromField adds joins by
 * HighestSqlComplexityLevel: LineItem from level 1 and the per-serial TSN totals from level 2.
 * BuildSchemaMap tags each column with the lowest level whose joins it reads. The status CASE text
 * is pasted into both warranty expressions, so changing it changes those columns too.
 */
using System;
using System.Text;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public static class ItemSerialNumbersListViewColumns
    {
        public static readonly string ItemRecordNumber = "ItemRecordNumber";
        public static readonly string SerialNumber = "SerialNumber";
        public static readonly string Status = "Status";
        public static readonly string Warranty = "Warranty";


        public static readonly string ItemCost = "ItemCost";
        public static readonly string WarrantyExpirationDate = "WarrantyExpirationDate";
        public static readonly string WarrantyPeriod = "WarrantyPeriod";
        public static readonly string SerialNumberOnHand = "SerialNumberOnHand";

    }

    public class ListViewItemSerialNumbersMap : ListViewBaseMapper
    {
        const string FROM_DEFAULT = @"
                JrnlSNum AS SN
            ";
        const string JOIN_LINEITEM = @"
                LEFT JOIN LineItem AS ITEM ON ITEM.ItemRecordNumber = SN.ItemRecordNumber
            ";
        /// <summary>
        /// TSN counts each serial's JrnlSNum records per TransactionClass 0 to 5, grouped by serial
        /// number alone across items. SNumQuantityOnHand adds 0 for class 0, +1 for classes 1 and
        /// 2, and -1 for any other class, so one class 1 record and one class 3 record give 0.
        /// SaleDate is the latest class 3 date.
        /// </summary>
        const string JOIN_TRANSACTION_CLASSES = @"
                LEFT JOIN
                (SELECT SN0.SerialNumber, 
                    SUM(IF(SN0.TransactionClass = 0, 1, 0)) AS TransactionClass0, 
                    SUM(IF(SN0.TransactionClass = 1, 1, 0)) AS TransactionClass1, 
                    SUM(IF(SN0.TransactionClass = 2, 1, 0)) AS TransactionClass2, 
                    SUM(IF(SN0.TransactionClass = 3, 1, 0)) AS TransactionClass3, 
                    SUM(IF(SN0.TransactionClass = 4, 1, 0)) AS TransactionClass4, 
                    SUM(IF(SN0.TransactionClass = 5, 1, 0)) AS TransactionClass5,
                    SUM(IF(SN0.TransactionClass = 0, 0, IF(SN0.TransactionClass = 1 OR SN0.TransactionClass = 2, 1, -1))) AS SNumQuantityOnHand,
                    MAX(IF(SN0.TransactionClass = 3, SN0.TransactionDate, null)) AS SaleDate
                 FROM JrnlSNum AS SN0 
                 GROUP BY SN0.SerialNumber) AS TSN ON SN.SerialNumber = TSN.SerialNumber
            ";
       public ListViewItemSerialNumbersMap()
        {
            ViewName = "SerialNumberForInvItems";
        }
        /// <summary>
        /// Levels are cumulative. A level below 0 yields an empty string, level 1 gives JrnlSNum
        /// plus the LineItem join, and level 2 or more adds TSN.
        /// </summary>
        public override string FromField
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                if (HighestSqlComplexityLevel >= 0)
                {
                    sb.Append(FROM_DEFAULT);
                }
                if (HighestSqlComplexityLevel >= 1)
                {
                    sb.Append(JOIN_LINEITEM);
                }
                if (HighestSqlComplexityLevel >= 2)
                {
                    sb.Append(JOIN_TRANSACTION_CLASSES);
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Because of this grouping, outer columns are wrapped in MAX. TSN holds one row per
        /// serial, so MAX over TSN columns returns that row's value.
        /// </summary>
        public override string GroupByFields
        {
            get
            {
                return "SN.ItemRecordNumber, SN.SerialNumber";
            }
        }

        protected override void BuildSchemaMap()
        {
            // RuntimeData must hold a DateTime; it is converted to SQL date text and quoted into
            // the warranty comparison.
            string createDateOnDB = Convert2SQLDate((DateTime)RuntimeData);
            
            // Tested in order, so earlier cases win. One class 1 and one class 3 record reach
            // 'Sold': the quantity of 0 is neither negative nor above 1 or equal to 1, and there
            // is no class 5 or class 4. A lone class 1 record gives quantity 1 and 'Available',
            // and a lone class 2 record gives 'Error'.
            string statusCalculation = @"
                CASE
                   WHEN (MAX(TSN.TransactionClass0) = 0 AND MAX(TSN.TransactionClass1) = 0 AND MAX(TSN.TransactionClass2) = 0 AND MAX(TSN.TransactionClass3) = 0 AND MAX(TSN.TransactionClass4) = 0 AND MAX(TSN.TransactionClass5) = 0) THEN 'New'
                   WHEN (MAX(TSN.TransactionClass0) > 0 AND MAX(TSN.TransactionClass1) = 0) THEN 'In Progress'
                   WHEN (MAX(TSN.TransactionClass1) = 0) THEN 'Error'
                   WHEN (MAX(TSN.SNumQuantityOnHand) < 0) THEN 'Error-Deficient'
                   WHEN (MAX(TSN.SNumQuantityOnHand) > 1) THEN 'Error-Surplus'
                   WHEN (MAX(TSN.TransactionClass5) > 0) THEN 'Adjusted'
                   WHEN (MAX(TSN.SNumQuantityOnHand) = 1) THEN 'Available'
                   WHEN (MAX(TSN.TransactionClass4) > 0) THEN 'Returned'
                   WHEN (MAX(TSN.TransactionClass3) > 0) THEN 'Sold'
                   ELSE 'Illegal State'
                END
            ";  
            // Applies only to sold serials with a positive WarrantySpan. WarrantyPeriod 0, 1 and 2
            // add the span in days, months or years to SaleDate, so span 6 with period 1 adds six
            // months. Any other period or case yields NULL.
            string warrantyExpirationDate = @"
                IF ( MAX(Item.WarrantySpan) > 0 AND " + statusCalculation + @" = 'Sold',
                     (CASE
                        WHEN MAX(ITEM.WarrantyPeriod)=0 THEN
                            DATEADD(day,MAX(ITEM.WarrantySpan),MAX(TSN.SaleDate)) 
                        WHEN MAX(ITEM.WarrantyPeriod)=1 THEN 
                            DATEADD(month,MAX(ITEM.WarrantySpan),MAX(TSN.SaleDate)) 
                        WHEN MAX(ITEM.WarrantyPeriod)=2 THEN
                            DATEADD(year,MAX(ITEM.WarrantySpan),MAX(TSN.SaleDate)) 
                      END),
                     null )
            ";

            // DATEDIFF counts days from the expiration to the runtime date, so a positive value
            // (expiration before that date) means 'Expired'. A NULL expiration makes the test not
            // true and falls to 'Active'. Unsold serials or items without a warranty span get
            // 'N/A'.
            string warrantyStatusCalculation = @"
                CASE 
                    WHEN " + statusCalculation + @" = 'Sold' AND MAX(ITEM.WarrantySpan) > 0 THEN
                        CASE
                            WHEN DATEDIFF(day," + warrantyExpirationDate + @", '" + createDateOnDB + @"') > 0 THEN 'Expired'
                            ELSE 'Active'
                        END
                    ELSE 'N/A'
                END
            ";
          

            // Reads only ITEM, so its column is tagged 1. A span of 3 with period 2 reads '3
            // year(s)', and a span that is not positive gives NULL.
            string warrantyPeriodInWords = @"
                IF ( MAX(Item.WarrantySpan) > 0,
                     (CASE
                        WHEN MAX(ITEM.WarrantyPeriod)=0 THEN
                            CONVERT(MAX(ITEM.WarrantySpan), SQL_VARCHAR) + ' day(s)' 
                        WHEN MAX(ITEM.WarrantyPeriod)=1 THEN 
                            CONVERT(MAX(ITEM.WarrantySpan), SQL_VARCHAR) + ' month(s)' 
                        WHEN MAX(ITEM.WarrantyPeriod)=2 THEN
                            CONVERT(MAX(ITEM.WarrantySpan), SQL_VARCHAR) + ' year(s)' 
                        ELSE 'N/A'
                      END),
                     null )
            ";

            string itemCost = @"
                MAX(SN.TransactionCost)
            ";
            string serialNumberOnHand = @"
                MAX(TSN.SNumQuantityOnHand)
            ";

            AddSchemaMap("SN.ItemRecordNumber", ItemSerialNumbersListViewColumns.ItemRecordNumber, -1);
            AddSchemaMap("SN.SerialNumber", ItemSerialNumbersListViewColumns.SerialNumber, -1);
            AddSchemaMap(statusCalculation, ItemSerialNumbersListViewColumns.Status, 2);
            AddSchemaMap(warrantyStatusCalculation, ItemSerialNumbersListViewColumns.Warranty, 2);

            AddSchemaMap(itemCost, ItemSerialNumbersListViewColumns.ItemCost, 0);
            AddSchemaMap(warrantyExpirationDate, ItemSerialNumbersListViewColumns.WarrantyExpirationDate, 2);
            AddSchemaMap(warrantyPeriodInWords, ItemSerialNumbersListViewColumns.WarrantyPeriod, 1);
            AddSchemaMap(serialNumberOnHand, ItemSerialNumbersListViewColumns.SerialNumberOnHand, 2);

        }
    }
}
