/*
 * Defines the notifications list view: each Notifications row with its message texts and, where
 * one matches, the transaction header it concerns. FromField returns a fixed LEFT JOIN chain
 * starting from Notifications. BuildSchemaMap maps header keys, notification fields, constant
 * select and e-mail columns, and a readable transaction label built from REFERENCE_TRANSACTION.
 * MyNotificationsListViewColumns names these output columns for use by constant.
 */
using System;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
   /// <summary>
   /// Class Columns for Notification view
   /// </summary>
   public static class MyNotificationsListViewColumns
   {
      //Public Members
      public static readonly string RECORDNUMBER_COLUMN = "RecordNumber";
      /// <summary>
      /// The notification's own Guid is exposed under this name, separate from the transaction's
      /// JournalGUID mapped last.
      /// </summary>
      public static readonly string GUID_COLUMN = "NotificationGuid";
      public static readonly string POSTORDER_COLUMN = "PostOrder";
      public static readonly string JOURNALKEY_COLUMN = "JrnlKey_Journal";
      public static readonly string JOURNALKEYEX_COLUMN = "JrnlTypeEx";
      public static readonly string JOURNALKEY_TRX_COLUMN = "JrnlKey_TrxNumber";

      public static readonly string SELECT_COLUMN = "SelectColumn";
      public static readonly string STATUS_COLUMN = "Status";


      public static readonly string TRANSACTION_TYPE_COLUMN = "TransactionType";
      public static readonly string MSG_COLUMN = "Message";
      public static readonly string ADDITIONAL_MSG_COLUMN = "AdditionalMessage";
      public static readonly string NOTIFICATION_DATE_COLUMN = "InsertDateTime";
      public static readonly string EMAIL_COLUMN = "EmailColumn";
      public static readonly string MODIFIED_BY_COLUMN = "ModifiedBy";
      
      //Filter on Rule Description
      public static readonly string RULE_DESCRIPTION_COLUMN = "RuleDescription";

      public static readonly string JOURNALGUID_COLUMN = "JournalGUID";
   }

/// <summary>
/// Concrete class for 'MyNotifications' view mappings.
/// </summary>
   public class ListViewMyNotificationsMap : ListViewBaseMapper
   {
      #region Member Variables
      /// <summary>
      /// All joins are LEFT, so a notification whose PostOrder has no JrnlHdr row is still listed,
      /// with NULL header columns. Message texts are found by record number in NotificationMsg and
      /// NotificationAddMsg, and Permission is matched on the notification's user GUID.
      /// </summary>
      private const string FROM_BASE =
        "Notifications N\r\n            LEFT JOIN Permission Permis ON N.UserGuidKey = Permis.GUID\r\n            LEFT JOIN NotificationAddMsg NOTADD ON N.AdditionalMsgKey = NOTADD.RecordNumber\r\n            LEFT JOIN NotificationMsg NOTMSG ON N.MessageKey = NOTMSG.RecordNumber\r\n            LEFT JOIN JrnlHdr HDR ON N.PostOrder = HDR.PostOrder";

      #endregion

      #region Public Methods
      /// <summary>
      /// Picks a label by journal, and for journals 2, 3, 4 and 11 also by JrnlTypeEx, then appends
      /// the Reference when it is not empty. Journal 3 with JrnlTypeEx 2 and Reference '1001' gives
      /// 'Credit No. 1001', and an empty Reference gives just 'Credit'. A JrnlTypeEx not listed
      /// under its journal, such as 5 under journal 3, falls through an inner CASE with no ELSE and
      /// yields NULL. So does a NULL journal from an unmatched header.
      /// </summary>
      private string REFERENCE_TRANSACTION = "\r\n                    CASE HDR.JrnlKey_Journal\r\n                        WHEN 1 THEN IF(HDR.Reference='','Receipt','Receipt No. '+HDR.Reference)\r\n                        WHEN 2 THEN \r\n                            CASE HDR.JrnlTypeEx\r\n                                WHEN 0 THEN IF(HDR.Reference='','Check','Check No. '+HDR.Reference)\r\n                                WHEN 1 THEN IF(HDR.Reference='','Check','Check No. '+HDR.Reference)\r\n                            END\r\n                        WHEN 3 THEN \r\n                            CASE HDR.JrnlTypeEx\r\n                                WHEN 0 THEN IF(HDR.Reference='','Invoice','Invoice No. '+HDR.Reference)\r\n                                WHEN 2 THEN IF(HDR.Reference='','Credit','Credit No. '+HDR.Reference)\r\n                                WHEN 7 THEN IF(HDR.Reference='','Invoice','Invoice No. '+HDR.Reference)\r\n                            END\r\n                        WHEN 4 THEN\r\n                            CASE HDR.JrnlTypeEx\r\n                                WHEN 0 THEN IF(HDR.Reference='','Purchase','Purchase No. '+HDR.Reference)\r\n                                WHEN 3 THEN IF(HDR.Reference='','Vendor Credit','Vendor Credit No. '+HDR.Reference)\r\n                            END\r\n                        WHEN 7 THEN IF(HDR.Reference='','Inventory Adjust','Inventory Adjust No. '+HDR.Reference)                            \r\n                        WHEN 10 THEN IF(HDR.Reference='','PO','PO No. '+HDR.Reference)\r\n                        WHEN 11 THEN \r\n                            CASE HDR.JrnlTypeEx\r\n                                WHEN 0 THEN IF(HDR.Reference='','SO','SO No. '+HDR.Reference)\r\n                                WHEN 8 THEN IF(HDR.Reference='','Proposal','Proposal No. '+HDR.Reference)\r\n                            END\r\n                        WHEN 12 THEN IF(HDR.Reference='','Quote','Quote No. '+HDR.Reference)\r\n                        ELSE NULL\r\n                    END\r\n                 ";

      #endregion

      #region Construction

      public ListViewMyNotificationsMap()
      {
         ViewName = "MyNotifications";
      }
      #endregion

      #region Properties
      public override string FromField
      {
         get
         {
            StringBuilder bld = new StringBuilder();
            // A level below 0 leaves the FROM text empty.
            if (HighestSqlComplexityLevel >= 0)
            {
               bld.Append(FROM_BASE);
            }
            return bld.ToString();
         }
      }
      #endregion
      #region Protected Methods

      protected override void BuildSchemaMap()
      {
         // Header keys come through the LEFT JOIN, so they are NULL for notifications with no
         // matching transaction.
         AddSchemaMap("HDR.JrnlKey_Journal",
           MyNotificationsListViewColumns.JOURNALKEY_COLUMN);
         AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner");
         AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per");
         AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow");
         AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber");
         AddSchemaMap("HDR.JrnlTypeEx", MyNotificationsListViewColumns.JOURNALKEYEX_COLUMN);
         // RecordNumber, Guid and PostOrder are read from the notification row itself, so they are
         // filled even when no header matches.
         AddSchemaMap("N.RecordNumber", MyNotificationsListViewColumns.RECORDNUMBER_COLUMN, -1);
         AddSchemaMap("N.Guid", MyNotificationsListViewColumns.GUID_COLUMN, -1);
         AddSchemaMap("N.PostOrder", MyNotificationsListViewColumns.POSTORDER_COLUMN, -1);
         // Gives a constant BIT 0 on every row; no table column backs it.
         AddSchemaMap("Cast(0 as BIT)", MyNotificationsListViewColumns.SELECT_COLUMN);
         AddSchemaMap(REFERENCE_TRANSACTION, MyNotificationsListViewColumns.TRANSACTION_TYPE_COLUMN,0);
         AddSchemaMap("N.Status",MyNotificationsListViewColumns.STATUS_COLUMN,-1);
         AddSchemaMap("NOTMSG.Message", MyNotificationsListViewColumns.MSG_COLUMN, -1);
         AddSchemaMap("NOTADD.AdditionalMessage", MyNotificationsListViewColumns.ADDITIONAL_MSG_COLUMN, -1);
         AddSchemaMap("N.InsertDateTime", MyNotificationsListViewColumns.NOTIFICATION_DATE_COLUMN, -1);
         // The literal 'E-mail' is the same text on every row and is not read from any table.
         AddSchemaMap("'E-mail'", MyNotificationsListViewColumns.EMAIL_COLUMN);
         AddSchemaMap("N.ModifiedBy", MyNotificationsListViewColumns.MODIFIED_BY_COLUMN);
         AddSchemaMap("N.RuleDescription", MyNotificationsListViewColumns.RULE_DESCRIPTION_COLUMN);
         AddSchemaMap("HDR.JournalGUID", MyNotificationsListViewColumns.JOURNALGUID_COLUMN, -1);
      }
      #endregion


   }//End of ListViewMyNotificationsMap class

} //End of namespace Sage.Zenvato.DataAccess.Query
