/*
 * Builds the SQL for a ticket list view over the Ticket table. It has two parts: a FROM clause
 * that joins each ticket to its line item, invoice journal header, customer, employee or vendor,
 * job, phase, cost code and General_PR rows, and a schema map that pairs SQL expressions with
 * output column names. The query kind passed to the constructor drives both parts. It sets the
 * ticket type that the line-item join filters on, and it decides which extra columns follow the
 * shared ones: time columns for time tickets, charge columns for expense tickets. Undefined
 * produces an empty FROM clause and only the shared columns.
 */
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using System.Text;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewTicketMap : ListViewBaseMapper
    {
        /// <summary>
        /// Set once by the constructor and read by both getFromField and BuildSchemaMap, so the
        /// FROM clause and the column list always agree on the ticket kind.
        /// </summary>
        protected TicketQueryToRun m_queryType;

        /// <summary>
        /// ExpenseTicketsQuery takes the implicit value 2. Undefined matches neither switch case in
        /// this class, so it yields no FROM text and no kind-specific columns.
        /// </summary>
        public enum TicketQueryToRun
        {
            Undefined = 0,
            TimeTicketsQuery = 1,
            ExpenseTicketsQuery
        }

        public ListViewTicketMap(TicketQueryToRun eType)
        {
            m_queryType = eType;
            base.ViewName = "Ticket";
        }

        /// <summary>
        /// The {0} placeholder receives TYPE_TIMETICKET or TYPE_EXPENSETICKET, which limits rows to
        /// one ticket type. The line-item join is INNER, so a ticket with no matching item drops
        /// out. The other joins are outer and gated by selector columns: EmpVendSel 0 joins
        /// Employee and 1 joins Vendors, while CustJobAdmSel 1 joins Customers and 2 joins Jobs.
        /// The journal header joins only when AlreadyUsedInSales is non-zero. The General_PR join
        /// has no ticket condition, so each ticket pairs with every General_PR row whose
        /// AcctgModule is 3.
        /// </summary>
        private const string FROM_DEFAULT = "Ticket AS T\r\n" +
                                             "                                             INNER JOIN LineItem AS L\r\n" +
                                             "                                             ON L.ItemRecordNumber = T.ActLineItemIdent AND T.TicketType = {0} \r\n" +
                                             "                                             LEFT OUTER JOIN JrnlHdr AS Jrnl\r\n" +
                                             "                                             ON T.AlreadyUsedInSales = Jrnl.PostOrder AND T.AlreadyUsedInSales <> 0\r\n" +
                                             "                                             LEFT JOIN Customers AS C\r\n" +
                                             "                                             ON T.CustomerRecordNumber = C.CustomerRecordNumber AND T.CustJobAdmSel = 1\r\n" +
                                             "                                             LEFT JOIN Employee AS EE\r\n" +
                                             "                                             ON T.EmpVendRecordNumber = EE.EmpRecordNumber AND T.EmpVendSel = 0\r\n" +
                                             "                                             LEFT JOIN Vendors AS VV\r\n" +
                                             "                                             ON T.EmpVendRecordNumber = VV.VendorRecordNumber AND T.EmpVendSel = 1\r\n" +
                                             "                                             LEFT JOIN Jobs AS JO\r\n" +
                                             "                                             ON T.ProjectRecordNumber = JO.JobRecordNumber AND T.CustJobAdmSel = 2\r\n" +
                                             "                                             LEFT JOIN Phase AS PH\r\n" +
                                             "                                             ON T.PhaseRecordNumber = PH.PhaseRecordNumber\r\n" +
                                             "                                             LEFT JOIN CostCode AS CC\r\n" +
                                             "                                             ON T.CostRecordNumber = CC.CostRecordNumber\r\n" +
                                             "                                             LEFT OUTER JOIN General_PR AS Gpr \r\n" +
                                             "                                             ON Gpr.AcctgModule = 3 ";

        /// <summary>
        /// Substituted as text into FROM_DEFAULT, giving "T.TicketType = 0" for time tickets and
        /// "T.TicketType = 1" for expense tickets.
        /// </summary>
        string TYPE_TIMETICKET = "0";
        string TYPE_EXPENSETICKET = "1";

        /// <summary>
        /// Gets the from field.
        /// </summary>
        public override string FromField
        {
            // Nothing is cached: the clause is rebuilt from m_queryType on every read.
            get { return getFromField(); }
        }

        /// <summary>
        /// Builds the from field.
        /// </summary>
        /// <returns></returns>
        protected string getFromField()
        {
            StringBuilder fromField = new StringBuilder();
            // Starts empty so that a query kind matching neither case, such as Undefined, returns
            // an empty string instead of null.
            string fromStr = "";

            switch (m_queryType)
            {
                case TicketQueryToRun.TimeTicketsQuery:
                    StringBuilder fromField1 = new StringBuilder();
                    // AppendFormat replaces {0} in FROM_DEFAULT. For a time ticket the line-item
                    // join then ends "AND T.TicketType = 0".
                    fromField = fromField1.AppendFormat(FROM_DEFAULT, TYPE_TIMETICKET);
                                       
                    fromStr = string.Format(fromField.ToString(), (string)RuntimeData);
                    break;

                case TicketQueryToRun.ExpenseTicketsQuery:
                    StringBuilder fromField2 = new StringBuilder();
                    // Same construction as the time case, but the join filter becomes
                    // "T.TicketType = 1".
                    fromField = fromField2.AppendFormat(FROM_DEFAULT, TYPE_EXPENSETICKET);
                    
                    fromStr = string.Format(fromField.ToString(), (string)RuntimeData);
                    break;
            }
            return fromStr;
           
        }

        /// <summary>
        /// Builds the schema map.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // These shared columns are mapped for every query kind, before the kind-specific ones
            // below.
            base.AddSchemaMap("T.GUID", "GUID", -1);
            base.AddSchemaMap("T.TicketNumber", TicketListViewColumns.TicketNumber);
            base.AddSchemaMap("T.TicketDate", "TransactionDate", -1);
            // Reads the ID from whichever of Employee or Vendors the FROM clause joined for this
            // row. An EmpVendSel other than 0 or 1 gives NULL.
            base.AddSchemaMap(@"CASE
                                WHEN T.EmpVendSel = 0 THEN 
									EE.EmployeeID 
		                        WHEN T.EmpVendSel = 1 THEN 
									VV.VendorID
	                        END
                            ", "EmployeeVendorID");
            base.AddSchemaMap("L.ItemID", "ActivityItemID");
            // Customers get their customer ID. Jobs get the job ID, with the phase and cost code
            // appended after commas when present. For example, job J1, phase P1 and cost code C1
            // give "J1,P1,C1", and phase record 0 gives just "J1". If no phase row joined,
            // PhaseRecordNumber is NULL, the <> 0 test is not true, and the result is the job ID
            // alone. Administrative tickets get NULL.
            base.AddSchemaMap(@"CASE
		                        WHEN T.CustJobAdmSel = 1 THEN 
									C.CustomerID 
		                        WHEN T.CustJobAdmSel = 2 THEN 
 							    	CASE WHEN PH.PhaseRecordNumber <> 0 THEN
										CASE WHEN CC.CostRecordNumber <> 0 THEN
											CONCAT(CONCAT(CONCAT(CONCAT(JO.JobID,','),PH.PhaseID),','),CC.CostCodeID)
										ELSE
											CONCAT(CONCAT(JO.JobID,','),PH.PhaseID)
										END										
									ELSE				
										JO.JobID					
									END
	                        END
                            ", "CustomerJobID");
            // Turns the numeric bill status into a label. Values outside 1 to 4 yield NULL.
            base.AddSchemaMap(@"CASE
    	                        WHEN T.BillStatus = 1 THEN 'Billable'
                                WHEN T.BillStatus = 2 THEN 'Non-Billable'
                                WHEN T.BillStatus = 3 THEN 'No Charge'
                                WHEN T.BillStatus = 4 THEN 'Hold'
                            END
                            ", "BillingStatus");
            // Any positive AlreadyUsedInSales counts as applied, matching the journal join
            // condition in FROM_DEFAULT. A negative value yields NULL.
            base.AddSchemaMap(@"CASE
                                WHEN T.AlreadyUsedInSales = 0 THEN 'No'
                                WHEN T.AlreadyUsedInSales > 0 THEN 'Yes'
                            END
                            ", "AppliedToInvoice");
            base.AddSchemaMap("T.BillAmount", "BillingAmount");
            // NULL when the ticket has not been used in a sale, because the journal join is
            // skipped when AlreadyUsedInSales is 0.
            base.AddSchemaMap("Jrnl.Reference", "InvoiceNo");
            base.AddSchemaMap(@"CASE
                                WHEN T.EmpVendSel = 0 THEN 'Employee'
                                WHEN T.EmpVendSel = 1 THEN 'Vendor'
                           END
                           ", "WhoseTimeIsToBeBilled");
            // Looks the name up with correlated subqueries rather than the joined aliases. The
            // inner EE and VV aliases shadow the outer ones inside each subquery.
            base.AddSchemaMap(@"CASE
                                WHEN T.EmpVendSel = 0 THEN 
								( SELECT EE.EmployeeName 
								  FROM Employee AS EE 	 
								  WHERE T.EmpVendRecordNumber = EE.EmpRecordNumber )
		                        WHEN T.EmpVendSel = 1 THEN 
								( SELECT VV.Name 
								  FROM Vendors AS VV 	 
								  WHERE T.EmpVendRecordNumber = VV.VendorRecordNumber )
                            END
                            ", "EmployeeVendorName");
            base.AddSchemaMap(@"CASE
                                WHEN T.CustJobAdmSel = 1 THEN 'Customer'
                                WHEN T.CustJobAdmSel = 2 THEN 'Job'
                                WHEN T.CustJobAdmSel = 3 THEN 'Administrative'
                            END
                            ", "ToBeApplied");
            // Customers use the bill-to name and jobs use the job description, each found by a
            // correlated subquery. Administrative tickets (CustJobAdmSel 3) get NULL.
            base.AddSchemaMap(@"CASE
                                WHEN T.CustJobAdmSel = 1 THEN 
								( SELECT C.Customer_Bill_Name 
								  FROM Customers AS C 	 
								  WHERE T.CustomerRecordNumber = C.CustomerRecordNumber )
		                        WHEN T.CustJobAdmSel = 2 THEN 
								( SELECT J.JobDescription 
								  FROM Jobs AS J
								  WHERE T.ProjectRecordNumber = J.JobRecordNumber )
                            END
                            ", "CustomerJobName");

            base.AddSchemaMap("T.InternalMemo", "TicketDescForInvoice");
            // Yields '1' for customer tickets and '0' for job tickets. Administrative tickets get
            // NULL, not '0'.
            base.AddSchemaMap(@"CASE 
                            WHEN T.CustJobAdmSel = 1 THEN  '1' 
                            WHEN T.CustJobAdmSel = 2 THEN  '0'
                         END
                         ", "IsCustomer");
            // Yields '1' for employee tickets and '0' for vendor tickets, mirroring the EmpVendSel
            // test used by the Employee and Vendors joins.
            base.AddSchemaMap(@"CASE
                                WHEN T.EmpVendSel = 0 THEN '1' 
		                        WHEN T.EmpVendSel = 1 THEN '0' 
                            END
                            ", "IsEmployee");

            // Adds the columns that differ by ticket kind. They come after the shared ones, so
            // they appear last in the map.
            switch (m_queryType)
            {
                case TicketQueryToRun.TimeTicketsQuery:
                    base.AddSchemaMap("L.ItemDescription", "ActivityName");
                    // Only for untimed tickets (TimedDuration 0): turns the 12-hour start fields
                    // into "H:MM:00" text and casts it to DATETIME. Minutes under 10 get a leading
                    // zero. With Start_AMPM 0, hour 12 becomes 0, so 12:05 gives "0:05:00". With
                    // any other AMPM value, 12 is added: 3:30 gives "15:30:00", and 12 becomes 24,
                    // which is reset to 12. Timed tickets get NULL.
                    base.AddSchemaMap(@"Cast (
                                CASE T.TimedDuration
                                    When 0 THEN
                                        CASE T.Start_AMPM
	                                        When 0 then 
	                                            IF(T.Start_Minute < 10, 
	                                            CONCAT(CONCAT(CAST(IF(T.Start_Hour=12,0,T.Start_Hour) AS CHAR(2)),':'), CONCAT('0', CONCAT(CAST(T.Start_Minute AS CHAR(1)), ':00'))), 
	                                            CONCAT(CONCAT(CAST(IF(T.Start_Hour=12,0,T.Start_Hour) AS CHAR(2)),':'), CONCAT(CAST(T.Start_Minute AS CHAR(2)),':00')))
	                                        ELSE
	                                            IF(T.Start_Minute < 10, 
	                                            CONCAT(CONCAT(CAST(IF(T.Start_Hour+12=24,12,T.Start_Hour+12) AS CHAR(2)),':'), CONCAT('0', CONCAT(CAST(T.Start_Minute AS CHAR(1)), ':00'))), 
	                                            CONCAT(CONCAT(CAST(IF(T.Start_Hour+12=24,12,T.Start_Hour+12) AS CHAR(2)),':'), CONCAT(CAST(T.Start_Minute AS CHAR(2)),':00')))
	                                        END
                                        END
                                 AS DATETIME)  
                            ", "StartTime");
                    // Same conversion as StartTime, applied to the End_ fields. For example,
                    // End_AMPM 1 with 11:07 gives "23:07:00".
                    base.AddSchemaMap(@"Cast (
                                CASE T.TimedDuration
                                    When 0 THEN
                                        CASE T.End_AMPM
                                            When 0 then 
                                                IF(T.End_Minute < 10, 
                                                CONCAT(CONCAT(CAST(IF(T.End_Hour=12,0,T.End_Hour) AS CHAR(2)),':'), CONCAT('0', CONCAT(CAST(T.End_Minute AS CHAR(1)), ':00'))), 
                                                CONCAT(CONCAT(CAST(IF(T.End_Hour=12,0,T.End_Hour) AS CHAR(2)),':'), CONCAT(CAST(T.End_Minute AS CHAR(2)),':00')))
                                            ELSE
                                                IF(T.End_Minute < 10, 
                                                CONCAT(CONCAT(CAST(IF(T.End_Hour+12=24,12,T.End_Hour+12) AS CHAR(2)),':'), CONCAT('0', CONCAT(CAST(T.End_Minute AS CHAR(1)), ':00'))), 
                                                CONCAT(CONCAT(CAST(IF(T.End_Hour+12=24,12,T.End_Hour+12) AS CHAR(2)),':'), CONCAT(CAST(T.End_Minute AS CHAR(2)),':00')))
                                            END
                                       
                                        END
                                 AS DATETIME)  
                                ", "EndTime");
                    // Formats the break hours and minutes as "H:MM:00" before the DATETIME cast.
                    // For example, 1 hour 5 minutes gives "1:05:00". Timed tickets get NULL.
                    base.AddSchemaMap(@"CAST(
                                    CASE T.TimedDuration
                                    When 0 THEN
                                        IF(T.Break_Duration_Mins < 10, 
                                                CONCAT(CONCAT(CAST(T.Break_Duration_Hrs AS CHAR(2)),':'), CONCAT('0', CONCAT(CAST(T.Break_Duration_Mins AS CHAR(1)), ':00'))), 
                                                CONCAT(CONCAT(CAST(T.Break_Duration_Hrs AS CHAR(2)),':'), CONCAT(CAST(T.Break_Duration_Mins AS CHAR(2)),':00')))
                                    END AS DATETIME)
                            ", "Break");
                    // Converts hours and minutes to decimal hours. The 60.0 divisor keeps the
                    // fraction: 1 hour 30 minutes gives 90 / 60.0 = 1.5.
                    base.AddSchemaMap(@"((T.Duration_Hours * 60) + T.Duration_Minutes) / 60.0
                            ", "Duration");
                    // The label depends on both who is billed and BillType. Vendor tickets have no
                    // "Employee rate" branch, so a vendor row with BillType 1 yields NULL.
                    base.AddSchemaMap(@"CASE
		                        WHEN T.EmpVendSel = 0 THEN
                                    CASE 
                                        WHEN T.BillType = 1 THEN 'Employee rate'
                                        WHEN T.BillType = 2 THEN 'Activity rate'
                                        WHEN T.BillType = 3 THEN 'Override rate'
                                        WHEN T.BillType = 4 THEN 'Flat fee'
                                    END
                                WHEN T.EmpVendSel = 1 THEN 
                                    CASE 
                                        WHEN T.BillType = 2 THEN 'Activity rate'
                                        WHEN T.BillType = 3 THEN 'Override rate'
                                        WHEN T.BillType = 4 THEN 'Flat fee'
                                    END
                                END
                                ", "BillingType");
                    base.AddSchemaMap("T.BillRateUnitPrice", "BillingRate");
                    // For employee tickets, PayLevel 0 to 19 selects the matching numbered field
                    // of the joined General_PR row. HourlyEmpType -1 picks the Salary field and
                    // any other value the Hourly field; for example, PayLevel 3 with HourlyEmpType
                    // -1 gives SalaryFields03. Vendor tickets get an empty string, and a PayLevel
                    // outside 0 to 19 gives NULL.
                    base.AddSchemaMap(@"CASE T.EmpVendSel WHEN 0 THEN
	                             CASE T.PayLevel
		                        WHEN 0 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields00
		                        	ELSE
			                        Gpr.HourlyFields00		                        		
		                        	END
		                        WHEN 1 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields01
		                        	ELSE
			                        Gpr.HourlyFields01
		                        	END	                                
		                        WHEN 2 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields02
		                        	ELSE
			                        Gpr.HourlyFields02
		                        	END
		                        WHEN 3 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields03
		                        	ELSE
			                        Gpr.HourlyFields03
		                        	END	                        
		                        WHEN 4 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields04
		                        	ELSE
			                        Gpr.HourlyFields04
		                        	END
		                        WHEN 5 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields05
		                        	ELSE
			                        Gpr.HourlyFields05
		                        	END
		                        WHEN 6 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields06
		                        	ELSE
			                        Gpr.HourlyFields06
		                        	END
		                        WHEN 7 THEN 
			                        CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields07
		                        	ELSE
			                        Gpr.HourlyFields07
		                        	END
		                        WHEN 8 THEN 
    		                        CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields08
		                        	ELSE
			                        Gpr.HourlyFields08
		                        	END
		                        WHEN 9 THEN 
			                        CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields09
		                        	ELSE
			                        Gpr.HourlyFields09
		                        	END
		                        WHEN 10 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields10
		                        	ELSE
			                        Gpr.HourlyFields10
		                        	END
		                        WHEN 11 THEN 
			                        CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields11
		                        	ELSE
			                        Gpr.HourlyFields11
		                        	END
		                        WHEN 12 THEN 
			                        CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields12
		                        	ELSE
			                        Gpr.HourlyFields12
		                        	END		                        
		                        WHEN 13 THEN 
			                        CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields13
		                        	ELSE
			                        Gpr.HourlyFields13
		                        	END
		                        
		                        WHEN 14 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields14
		                        	ELSE
			                        Gpr.HourlyFields14
		                        	END
		                        WHEN 15 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields15
		                        	ELSE
			                        Gpr.HourlyFields15
		                        	END
		                        WHEN 16 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields16
		                        	ELSE
			                        Gpr.HourlyFields16
		                        	END
		                        WHEN 17 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields17
		                        	ELSE
			                        Gpr.HourlyFields17
		                        	END
		                        WHEN 18 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields18
		                        	ELSE
			                        Gpr.HourlyFields18
		                        	END
		                        WHEN 19 THEN 
		                        	CASE EE.HourlyEmpType
		                        		WHEN -1 THEN Gpr.SalaryFields19
		                        	ELSE
			                        Gpr.HourlyFields19
		                        	END
		                        END
		                     ELSE
		                     	''
		                     END
                            ", "PayLevel");
                    // Only 0 and 1 are labelled. Any other AlreadyUsedInPayroll value yields NULL.
                    base.AddSchemaMap(@"CASE
		                        WHEN T.AlreadyUsedInPayroll = 0 THEN 'No'
		                        WHEN T.AlreadyUsedInPayroll = 1 THEN 'Yes'
	                        END
                            ", "AppliedToPayroll");
                    break;
                case TicketQueryToRun.ExpenseTicketsQuery:
                    // Reuses the line item's description, the same expression time tickets expose
                    // as ActivityName, under the expense column name.
                    base.AddSchemaMap("L.ItemDescription", "ChargeName");
                    base.AddSchemaMap("T.DurationUnitQty", "Quantity");
                    base.AddSchemaMap("T.BillRateUnitPrice", "UnitPrice");
                    base.AddSchemaMap(@"CASE
		                        WHEN T.EmpReimbursable = 0 THEN 'No'
		                        WHEN T.EmpReimbursable = 1 THEN 'Yes'
	                        END
                            ", "ReimbursableToEmployee");
                    // The job number comes from the joined Jobs row, so it is NULL unless the
                    // ticket is a job ticket (CustJobAdmSel 2) whose job matched. Phase and cost
                    // code numbers are read directly from the ticket row.
                    base.AddSchemaMap("JO.JobRecordNumber", TicketListViewColumns.JobRecordNumber, -1);
                    base.AddSchemaMap("T.PhaseRecordNumber", TicketListViewColumns.PhaseRecordNumber, -1);
                    base.AddSchemaMap("T.CostRecordNumber", TicketListViewColumns.CostRecordNumber, -1);
                    break;
            }
        }
    }
}
