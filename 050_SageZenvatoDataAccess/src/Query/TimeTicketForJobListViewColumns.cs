/*
 * Holds the column names and raw SQL fragments for the Time Ticket for Job list view. Each
 * fragment is an expression over the ticket alias T. Most fragments also read outer aliases such
 * as C, EE, VV, JO, PH, CC and Gpr, which the enclosing query must bring into scope. Several
 * fragments have no ELSE branch, so any code value they do not list produces NULL.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// This class contains the custom list view columns exclusively for Time Ticket for Job
	/// list view
    /// </summary>
    public static class TimeTicketForJobListViewColumns 
    {
        #region standard ticket view columns
        /// <summary>
        /// CustomerID and the record-number columns below carry alias prefixes, while the other
        /// names are bare column labels.
        /// </summary>
        public static readonly string CustomerID = "C.CustomerID";
        public static readonly string CustomerJobID = "CustomerJobID";
        /// <summary>
        /// Invoiced and AppliedToInvoice hold the same string, so both names refer to one column.
        /// </summary>
        public static readonly string Invoiced = "AppliedToInvoice";
        public static readonly string EmployeeVendorID = "EmployeeVendorID";
        public static readonly string ActivityItemID = "ActivityItemID";
        public static readonly string TicketNo = "TicketNo";
        public static readonly string TransactionDate = "TransactionDate";
        public static readonly string BillingStatus = "BillingStatus";
        public static readonly string AppliedToInvoice = "AppliedToInvoice";
        public static readonly string Duration = "Duration";
        public static readonly string BillingAmount = "BillingAmount";
        public static readonly string InvoiceNo = "InvoiceNo";
        public static readonly string WhoseTimeIsToBeBilled = "WhoseTimeIsToBeBilled";
        public static readonly string EmployeeVendorName = "EmployeeVendorName";
        public static readonly string ToBeApplied = "ToBeApplied";
        public static readonly string CustomerJobName = "CustomerJobName";
        public static readonly string ActivityName = "ActivityName";
        public static readonly string TicketDescForInvoice = "TicketDescForInvoice";
        public static readonly string StartTime = "StartTime";
        public static readonly string EndTime = "EndTime";
        public static readonly string Break = "Break";
        public static readonly string BillingType = "BillingType";
        public static readonly string BillingRate = "BillingRate";
        public static readonly string PayLevel = "PayLevel";
        public static readonly string AppliedToPayroll = "AppliedToPayroll";
        public static readonly string IsCustomer = "IsCustomer";
        public static readonly string IsEmployee = "IsEmployee";
        
        #endregion
        
        public static readonly string GUID = "GUID";

        public static readonly string JobRecordNumber = "T.ProjectRecordNumber";
		
		public static readonly string PhaseRecordNumber = "T.PhaseRecordNumber";
        public static readonly string CostCodeRecordNumber = "T.CostRecordNumber";

        /// <summary>
        /// Turns the numeric bill status 1 to 4 into a label. Any other value yields NULL.
        /// </summary>
        public static readonly string BillingStatusSQL =
            @"CASE
    	                        WHEN T.BillStatus = 1 THEN 'Billable'
                                WHEN T.BillStatus = 2 THEN 'Non-Billable'
                                WHEN T.BillStatus = 3 THEN 'No Charge'
                                WHEN T.BillStatus = 4 THEN 'Hold'
                            END
                                ";
        /// <summary>
        /// Customer tickets (CustJobAdmSel 1) give '1' and job tickets (2) give '0'. Administrative
        /// tickets (3) give NULL.
        /// </summary>
        public static readonly string IsCustomerSQL =
            @"CASE 
                            WHEN T.CustJobAdmSel = 1 THEN  '1' 
                            WHEN T.CustJobAdmSel = 2 THEN  '0'
                         END
                            ";
        /// <summary>
        /// EmpVendSel 0 means an employee and gives '1'; 1 means a vendor and gives '0'.
        /// </summary>
        public static readonly string IsEmployeeSQL =
             @"CASE
                                WHEN T.EmpVendSel = 0 THEN '1' 
		                        WHEN T.EmpVendSel = 1 THEN '0' 
                            END
                             ";


        /// <summary>
        /// Reads EE and VV from the enclosing query, unlike EmployeeVendorNameSQL, which defines
        /// its own EE and VV inside subqueries.
        /// </summary>
        public static readonly string EmployeeVendorIDSQL =
            @"CASE
                                WHEN T.EmpVendSel = 0 THEN 
									EE.EmployeeID 
		                        WHEN T.EmpVendSel = 1 THEN 
									VV.VendorID
	                        END
                                ";

        /// <summary>
        /// A customer ticket shows the customer ID. A job ticket shows the job ID followed by
        /// comma-separated phase and cost code IDs when their record numbers are nonzero. For
        /// example, job J1, phase P2 and cost code C3 give "J1,P2,C3", a zero phase gives "J1", and
        /// a zero cost code gives "J1,P2". The cost code is considered only when the phase is
        /// nonzero.
        /// </summary>
        public static readonly string CustomerJobIDSQL =
            @"CASE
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
                                ";


        /// <summary>
        /// Any positive usage count gives 'Yes' and zero gives 'No'. Negative values give NULL.
        /// </summary>
        public static readonly string AppliedToInvoiceSQL =
            @"CASE
                                WHEN T.AlreadyUsedInSales = 0 THEN 'No'
                                WHEN T.AlreadyUsedInSales > 0 THEN 'Yes'
                            END
                                ";

        /// <summary>
        /// Shares the EmpVendSel encoding with IsEmployeeSQL: 0 is 'Employee' and 1 is 'Vendor'.
        /// </summary>
        public static readonly string WhoseTimeIsToBeBilledSQL =
            @"CASE
                                WHEN T.EmpVendSel = 0 THEN 'Employee'
                                WHEN T.EmpVendSel = 1 THEN 'Vendor'
                           END
                                ";
        /// <summary>
        /// Correlated subqueries look up the name by EmpVendRecordNumber in either Employee or
        /// Vendors, so no outer join on those tables is needed.
        /// </summary>
        public static readonly string EmployeeVendorNameSQL =
            @"CASE
                                WHEN T.EmpVendSel = 0 THEN 
									( SELECT EE.EmployeeName 
									  FROM Employee AS EE 	 
									  WHERE T.EmpVendRecordNumber = EE.EmpRecordNumber )
		                        WHEN T.EmpVendSel = 1 THEN 
									( SELECT VV.Name 
									  FROM Vendors AS VV 	 
									  WHERE T.EmpVendRecordNumber = VV.VendorRecordNumber )
                            END
                                ";
        /// <summary>
        /// Labels the three CustJobAdmSel codes. IsCustomerSQL and CustomerJobNameSQL cover only
        /// codes 1 and 2.
        /// </summary>
        public static readonly string ToBeAppliedSQL =
            @"CASE
                                WHEN T.CustJobAdmSel = 1 THEN 'Customer'
                                WHEN T.CustJobAdmSel = 2 THEN 'Job'
                                WHEN T.CustJobAdmSel = 3 THEN 'Administrative'
                            END
                                ";
        /// <summary>
        /// Looks up the customer bill name or the job description by correlated subquery.
        /// Administrative tickets yield NULL.
        /// </summary>
        public static readonly string CustomerJobNameSQL =
            @"CASE
                                WHEN T.CustJobAdmSel = 1 THEN 
									( SELECT C.Customer_Bill_Name 
									  FROM Customers AS C 	 
									  WHERE T.CustomerRecordNumber = C.CustomerRecordNumber )
		                        WHEN T.CustJobAdmSel = 2 THEN 
									( SELECT J.JobDescription 
									  FROM Jobs AS J
									  WHERE T.ProjectRecordNumber = J.JobRecordNumber )
                            END
                                ";

        /// <summary>
        /// Only for tickets with TimedDuration 0; other tickets get NULL. The hour is converted to
        /// 24-hour form and minutes under 10 are zero-padded, then the text is cast to DATETIME.
        /// For example, 9:05 AM gives "9:05:00", 12:30 AM gives "0:30:00", 3:07 PM gives "15:07:00"
        /// and 12:15 PM gives "12:15:00".
        /// </summary>
        public static readonly string StartTimeSQL =
@"Cast (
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
                                            ";
        /// <summary>
        /// Applies the same conversion as StartTimeSQL to the End_ fields. For example, End_Hour
        /// 11, End_Minute 40 and End_AMPM nonzero give "23:40:00".
        /// </summary>
        public static readonly string EndTimeSQL =
@"Cast (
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
                                            ";

        /// <summary>
        /// Formats the break length as hours and minutes without any AM/PM adjustment, so 1 hour 5
        /// minutes becomes "1:05:00" before the cast. Tickets whose TimedDuration is not 0 get
        /// NULL.
        /// </summary>
        public static readonly string BreakSQL =
@"CAST(
                                    CASE T.TimedDuration
                                    When 0 THEN
                                        IF(T.Break_Duration_Mins < 10, 
                                                CONCAT(CONCAT(CAST(T.Break_Duration_Hrs AS CHAR(2)),':'), CONCAT('0', CONCAT(CAST(T.Break_Duration_Mins AS CHAR(1)), ':00'))), 
                                                CONCAT(CONCAT(CAST(T.Break_Duration_Hrs AS CHAR(2)),':'), CONCAT(CAST(T.Break_Duration_Mins AS CHAR(2)),':00')))
                                    END AS DATETIME)
                                                    ";

        /// <summary>
        /// Employees map BillType 1 to 4 to labels. Vendors list only 2 to 4, so a vendor ticket
        /// with BillType 1 yields NULL.
        /// </summary>
        public static readonly string BillingTypeSQL =
            @"CASE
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
                                    ";

        /// <summary>
        /// For employees, PayLevel 0 to 19 picks the matching numbered field from Gpr. It uses the
        /// salary set when EE.HourlyEmpType is -1 and the hourly set otherwise. For example,
        /// PayLevel 3 with type -1 gives Gpr.SalaryFields03, and with any other type gives
        /// Gpr.HourlyFields03. Vendors get an empty string, and a PayLevel outside 0 to 19 gives
        /// NULL.
        /// </summary>
        public static readonly string PayLevelSQL =
            @"CASE T.EmpVendSel WHEN 0 THEN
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
                                ";
        
        /// <summary>
        /// Only a value of exactly 1 maps to 'Yes' and 0 to 'No'. Any other value gives NULL,
        /// unlike AppliedToInvoiceSQL, which accepts any positive count.
        /// </summary>
        public static readonly string AppliedToPayrollSQL =
            @"CASE
		                        WHEN T.AlreadyUsedInPayroll = 0 THEN 'No'
		                        WHEN T.AlreadyUsedInPayroll = 1 THEN 'Yes'
	                        END
                                ";
	}
}
