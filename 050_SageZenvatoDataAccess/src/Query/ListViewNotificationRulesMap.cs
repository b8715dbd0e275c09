/*
 * Maps the notification rules list onto NotificationRules joined to its optional
 * additional-message row. Three code-to-text CASE expressions turn the stored numeric codes into
 * display text. Every column is registered at level 0. FromField emits the same FROM text whenever
 * HighestSqlComplexityLevel is 0 or more.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewNotificationRulesMap : ListViewBaseMapper
    {
        /// <summary>
        /// The left outer join keeps rules whose AdditionalMsgKey has no NotificationAddMsg row,
        /// and their AdditionalMessageColumn is NULL.
        /// </summary>
        private const string FROM_BASE = "NotificationRules NR\r\n            LEFT OUTER JOIN NotificationAddMsg NAM ON NR.AdditionalMsgKey = NAM.RecordNumber";
        /// <summary>
        /// AlertType codes 1 to 11 map to labels, and any other code yields NULL.
        /// </summary>
        private string TRANSACTION_TYPE = "\r\n                    CASE NR.AlertType\r\n                        WHEN 1 THEN 'Quote'\r\n                        WHEN 2 THEN 'Sales Order'\r\n                        WHEN 3 THEN 'Proposal'\r\n                        WHEN 4 THEN 'Sales Invoice'\r\n                        WHEN 5 THEN 'Receipt'\r\n                        WHEN 6 THEN 'Credit Memo'\r\n                        WHEN 7 THEN 'Purchase Order'\r\n                        WHEN 8 THEN 'Purchase/Receive Inventory'\r\n                        WHEN 9 THEN 'Payment'\r\n                        WHEN 10 THEN 'Write Check'\r\n                        WHEN 11 THEN 'Vendor Credit Memo'\r\n                        ELSE NULL\r\n                    END\r\n                 ";
        /// <summary>
        /// CONDITION and MESSAGE both switch on NR.Condition. Condition 2 gives 'Tracking Status is
        /// changed to' in ConditionColumn and 'Status changed to &lt;Status&gt;' in MessageColumn.
        /// Codes outside 1 to 3 give NULL in both.
        /// </summary>
        private string CONDITION = "\r\n                    CASE NR.Condition\r\n                        WHEN 1 THEN 'is assigned to'\r\n                        WHEN 2 THEN 'Tracking Status is changed to'\r\n                        WHEN 3 THEN 'Assignee and/or Tracking Status changes'\r\n                        ELSE NULL\r\n                    END\r\n                ";
        private string MESSAGE = "\r\n                    CASE NR.Condition\r\n                        WHEN 1 THEN 'Assigned to <Assignee>'\r\n                        WHEN 2 THEN 'Status changed to <Status>'\r\n                        WHEN 3 THEN 'Assigned to <Assignee> and/or Status changed to <Status>'\r\n                        ELSE NULL\r\n                    END\r\n                ";

        public ListViewNotificationRulesMap()
        {
            this.ViewName = "NotificationRules";
        }

        protected override void BuildSchemaMap()
        {
            base.AddSchemaMap("NR.RecordNumber", "RecordNumberColumn", 0);
            base.AddSchemaMap("NR.Description", "RuleDescriptionColumn", 0);
            base.AddSchemaMap(this.TRANSACTION_TYPE, "TransactionTypeColumn", 0);
            // These two columns come back as constant empty strings on every row.
            base.AddSchemaMap("''", "AssigneeStatusColumn", 0);
            base.AddSchemaMap("''", "SendToColumn", 0);
            base.AddSchemaMap(this.CONDITION, "ConditionColumn", 0);
            base.AddSchemaMap(this.MESSAGE, "MessageColumn", 0);
            base.AddSchemaMap("NAM.AdditionalMessage", "AdditionalMessageColumn", 0);
            base.AddSchemaMap("NR.IsInactive", "IsInactiveColumn", 0);
            // 'Copy' and 'Delete' are constant texts repeated on every row.
            base.AddSchemaMap("'Copy'", "CopyColumn", 0);
            base.AddSchemaMap("'Delete'", "DeleteColumn", 0);
            base.AddSchemaMap("NR.LastModifiedDateTime", "LastModifiedColumn", 0);
        }

        public override string FromField
        {
            get
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                if (this.HighestSqlComplexityLevel >= 0)
                {
                    // The appended text is identical to FROM_BASE.
                    builder.Append("NotificationRules NR\r\n            LEFT OUTER JOIN NotificationAddMsg NAM ON NR.AdditionalMsgKey = NAM.RecordNumber");
                }
                return builder.ToString();
            }
        }
    }
}
