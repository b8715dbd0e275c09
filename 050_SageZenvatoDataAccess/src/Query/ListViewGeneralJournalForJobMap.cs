/*
 * Describes a general journal list view for jobs in which each result row is one journal row
 * joined to its header, with the chart account added when needed. BuildSchemaMap registers each
 * output column's SQL expression with a level. FromField picks the FROM text from
 * HighestSqlComplexityLevel and adds the chart join only at levels 1 and 2, which covers the
 * level-1 CHT columns. AddStandardFilters supplies fixed header conditions.
 */
using Sage.Zenvato.Common;


namespace Sage.Zenvato.DataAccess.Query
{
	/// <summary>
	/// Class name to be specified in the view query in SchemaRepository file
	/// </summary>
	public static class GeneralJournalForJobListViewColumns
	{
		public static readonly string JrnlKey_Journal = "JrnlKey_Journal";
		public static readonly string JrnlKey_Partner = "JrnlKey_Partner";
		public static readonly string JrnlKey_Per = "JrnlKey_Per";
		public static readonly string JrnlKey_Shadow = "JrnlKey_Shadow";
		public static readonly string JrnlKey_TrxNumber = "JrnlKey_TrxNumber";
		public static readonly string Reference = "Reference";
		public static readonly string Period = "Period";
		public static readonly string TransactionDate = "TransactionDate";
		public static readonly string GLAccount = "GLAccount";
		public static readonly string AccountDescription = "AccountDescription";
		public static readonly string RowDescription = "RowDescription";
		public static readonly string TotalJournalAmt = "TotalJournalAmt";
		public static readonly string DebitAmount = "DebitAmount";
		public static readonly string CreditAmount = "CreditAmount";
		public static readonly string IsReversed = "IsReversed";
		public static readonly string Recurring = "Recurring";
		public static readonly string IsPosted = "IsPosted";
		public static readonly string PostOrder = "PostOrder";
		public static readonly string GUID = "GUID";

		/// <summary>
		/// These three are JROW-qualified columns, not result column names like the members above.
		/// </summary>
		public static readonly string JobRecordNumber = "JROW.JobRecordNumber";
		public static readonly string PhaseRecordNumber = "JROW.PhaseRecordNumber";
		public static readonly string CostCodeRecordNumber = "JROW.CostRecordNumber";
        
	}

    public class ListViewGeneralJournalForJobMap : ListViewBaseMapper
    {
		/// <summary>
		/// Base FROM text: every journal row paired with its header by PostOrder.
		/// </summary>
		private const string FROM_FIELD_0 = @"
                JrnlHdr HDR
                INNER JOIN JrnlRow JROW
                ON HDR.PostOrder = JROW.PostOrder
            ";

		/// <summary>
		/// Appended only after FROM_FIELD_0, because it references JROW and cannot stand alone.
		/// </summary>
		private const string FROM_FIELD_1 = @"
                INNER JOIN chart CHT
                ON JROW.GLAcntNumber = CHT.GLAcntNumber
            ";
        #region Construction

        public ListViewGeneralJournalForJobMap()
            : base()
        {
            this.ViewName = "GeneralJournalForJob";
        }
        #endregion


        /// <summary>
        /// Adds four fixed header conditions. This override does not call base.AddStandardFilters.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=1"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
        }

        /// <summary>
        /// Level 0 gives only the header-to-row join. Levels 1 and 2 add the chart join that the
        /// CHT columns need. Any other level, including -1, falls through to an empty string.
        /// </summary>
        public override string FromField
		{
			get
			{
				var sql = string.Empty;

				switch (HighestSqlComplexityLevel)
				{
					case 0:
						sql = FROM_FIELD_0;
						break;

					case 1:
					case 2:
						sql = FROM_FIELD_0 + FROM_FIELD_1;
						break;


				}

				return sql;
			}
		}


		/// <summary>
		/// Period maps JrnlKey_Per as follows: 5 stays 5, 20 becomes 6, 50 becomes 8, and 30
		/// becomes 2 plus NumMonthInYr from General_GL. TotalJournalAmt sums the positive amounts
		/// of every row sharing the header's PostOrder, so rows of +100, +50 and -150 each show
		/// 150. A row amount of -150 gives DebitAmount 0 and CreditAmount 150. Recurring is 1 for
		/// any nonzero RecurNumber. CHT columns use level 1 and TotalJournalAmt level 2, and
		/// FromField includes the chart join for both.
		/// </summary>
		protected override void BuildSchemaMap()
		{

			//Journal
			this.AddSchemaMap("HDR.JrnlKey_Journal", GeneralJournalForJobListViewColumns.JrnlKey_Journal, 0);

			//Partner
			this.AddSchemaMap("HDR.JrnlKey_Partner", GeneralJournalForJobListViewColumns.JrnlKey_Partner, 0);

			//Period
			this.AddSchemaMap("HDR.JrnlKey_Per", GeneralJournalForJobListViewColumns.JrnlKey_Per, 0);

			//Shadow
			this.AddSchemaMap("HDR.JrnlKey_Shadow", GeneralJournalForJobListViewColumns.JrnlKey_Shadow, 0);

			//TrxNumber
			this.AddSchemaMap("HDR.JrnlKey_TrxNumber", GeneralJournalForJobListViewColumns.JrnlKey_TrxNumber, 0);


			//Reference			
			this.AddSchemaMap("HDR.Reference", GeneralJournalForJobListViewColumns.Reference, 0);

			//Period
			this.AddSchemaMap(
@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", GeneralJournalForJobListViewColumns.Period, 0);

			//TransactionDate
			this.AddSchemaMap("HDR.TransactionDate", GeneralJournalForJobListViewColumns.TransactionDate, 0);

			//GLAccount
			this.AddSchemaMap("CHT.AccountID", GeneralJournalForJobListViewColumns.GLAccount, 1);

			//AccountDescription
			this.AddSchemaMap("CHT.AccountDescription", GeneralJournalForJobListViewColumns.AccountDescription, 1);

			//RowDescription
			this.AddSchemaMap("JROW.RowDescription", GeneralJournalForJobListViewColumns.RowDescription, 0);

			//TotalJournalAmt          
			this.AddSchemaMap(
@"(SELECT SUM(Amount) FROM JrnlRow 
                         WHERE (PostOrder = HDR.PostOrder) AND (Amount > 0.0)
                        )", GeneralJournalForJobListViewColumns.TotalJournalAmt, 2);


			//DebitAmount
			this.AddSchemaMap(
@" IF( JROW.Amount > 0.0, JROW.Amount, 0.0)
            ", GeneralJournalForJobListViewColumns.DebitAmount, 0);

			//CreditAmount
			this.AddSchemaMap(
@" IF( JROW.Amount < 0.0, (0 - JROW.Amount) , 0.0)
            ", GeneralJournalForJobListViewColumns.CreditAmount, 0);


			//Reversed
			this.AddSchemaMap("HDR.IsReversed", GeneralJournalForJobListViewColumns.IsReversed, 0);

			//Recurring
			this.AddSchemaMap(
@"CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", GeneralJournalForJobListViewColumns.Recurring, 0);

			//IsPosted
			this.AddSchemaMap("HDR.TrxIsPosted", GeneralJournalForJobListViewColumns.IsPosted, -1);

			//PostOrder
			this.AddSchemaMap("HDR.PostOrder", GeneralJournalForJobListViewColumns.PostOrder, -1);

			//GUID
			this.AddSchemaMap("HDR.JournalGUID", GeneralJournalForJobListViewColumns.GUID, -1);

		}

    }
}
