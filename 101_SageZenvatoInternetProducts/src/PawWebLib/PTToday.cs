/*
 * Builds the XML strings for a dashboard from figures the host application returns. Each section
 * comes from a private fragment method that calls one host query, writes one group element through
 * a shared CXmlBuilder, and returns 0 or -1. The code relies on AddChild leaving the new element
 * selected, so every AddChild is closed by a SelectParentNode. CreateRootElement must run first,
 * and GetZenvatoTodayXML reselects the root after each section. Accounting periods and the GL
 * account list are fetched once per instance and cached in fields for later calls. Dashboard
 * settings are read from user preferences stored under "PTToday".
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Web;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Reflection;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.InternetProducts.PawWebLib
{
    /// <summary>
    /// ClassInterfaceType.None with ComDefaultInterface means COM clients see only IPTToday, not a
    /// generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPTToday))]
    [Guid(COMInterfaceDefs.PTTodayGuid)]
    public class PTToday : IPTToday
    {
        /// <summary>
        /// The int periods read from preferences are cast straight to this enum. Only PTT_TS_PTD is
        /// tested, so any other number, such as 5, takes the YTD branch, while the TimeFrame
        /// attribute still writes 5.
        /// </summary>
        private enum PTT_eTimeSpan
        {
            PTT_TS_PTD   = 0,
            PTT_TS_YTD   = 1,
        }
        
        /// <summary>
        /// Zero means the periods have not been loaded yet; LoadAccountingPeriods fetches them only
        /// while this is zero.
        /// </summary>
        private int         m_lPeriodsPerYear; 
        /// <summary>
        /// Index into m_dPeriodEndDates; both GL balances and net income use that period's end
        /// date.
        /// </summary>
        private int         m_lCurrentPeriod; 
        private DateTime[]  m_dPeriodStartDates; 
        private DateTime[]  m_dPeriodEndDates; 

        /// <summary>
        /// These four arrays are filled together and read with one shared index; a null m_sAcctIDs
        /// means the list has not been loaded.
        /// </summary>
        private string[]    m_sAcctIDs; 
        private int[]       m_lAcctTypes;
        private string[]    m_sAcctNames; 
        private string[]    m_sAcctGUIDS;

        /// <summary>
        /// No public constructor, so instances are created by code inside this assembly.
        /// </summary>
        internal PTToday()
        {
        }

		/// <summary>
		/// Get the Daily Transaction Register
		/// </summary>
		/// <param name="dtCurDate">Date for the calculations</param>
		/// <returns>XML Document</returns>
        public string GetSummaryRegisterXML(DateTime dtCurDate)
        {
            // Stays empty when the register fragment fails, so callers get an empty string rather
            // than a partial document.
            string sResults = string.Empty;
            CXmlBuilder oXML = new CXmlBuilder();

            // The root ends up selected, so the register is added under PAW_ZenvatoToday beside
            // WorkingDate.
            CreateRootElement(oXML);

            // Get Daily Register
            if (GetSummaryRegisterXMLFragment(oXML, dtCurDate) == 0)
                sResults = oXML.XML;

            return sResults;
        }

        /// <summary>
        /// Get a value for a particular preference
        /// </summary>
        public object GetCurrentUserPreference(string strID, object varDefault)
        {
            // Stays null if the host read throws; in that case the caller gets null, not
            // varDefault.
            object varRetVal = null;
            try
            {
                varRetVal = ZenvatoApp.Instance.PAWApp.ReadUserPreference("PTToday", strID, varDefault);
            }
            catch
            {
            }
            return varRetVal;
        }


        public void SetCurrentUserPreference(string strID, object value)
        {
            try
            {
                // A null value is replaced with an empty string before it is written.
                if (value == null)
                    value = string.Empty;
                // Any failure in the write is swallowed, so a preference can be lost without
                // notice.
                ZenvatoApp.Instance.PAWApp.WriteUserPreference("PTToday", strID, value);
            }
            catch
            {
            }
        }

        public DateTime PTTodayDate
        {
            get
            {
                // Stays the system date if anything below throws.
                DateTime d = ZenvatoApp.Instance.PAWApp.SystemDate;
                try
                {
                    // The default is the system date's ToBinary value as text. The result is cast
                    // to string, parsed as a long and passed to the DateTime(long) constructor,
                    // which takes a tick count. A non-string or unparsable value throws, and d
                    // stays the system date.
                    long l = long.Parse( (string)this.GetCurrentUserPreference( "LastPTTodayDate", ZenvatoApp.Instance.PAWApp.SystemDate.ToBinary().ToString() ) );
                    d = new DateTime(l);
                    // A stored "0" parses to DateTime.MinValue, which is replaced by the system
                    // date.
                    if (d == DateTime.MinValue)
                        d = ZenvatoApp.Instance.PAWApp.SystemDate;
                }
                catch
                {
                }

                return d;
            }

            set 
            {
                // Stored as the decimal text of ToBinary, the form the getter parses back.
                SetCurrentUserPreference("LastPTTodayDate", value.ToBinary().ToString());
            }
        }

		/// <summary>
		/// Get the xml string for the entire dashboard
		/// </summary>
		/// <returns>XML Document</returns>
        public string GetZenvatoTodayXML()
        {
            // On any exception the method returns the exception text instead of XML, so callers
            // cannot rely on getting well-formed XML back.
            string sResults = string.Empty;
            try
            {
                CXmlBuilder oXML = new CXmlBuilder();
                // Every section uses the host's system date, not PTTodayDate.
                DateTime dtCurDate = ZenvatoApp.Instance.PAWApp.SystemDate;
                int    nPeriod;
                string[]    aAccountIDs;

                CreateRootElement(oXML);
                oXML.SelectRootNode();

                // Get Overdue Sales Invoices
                int nDaysOverdue = int.Parse( this.GetCurrentUserPreference("InvoicesDue:Days", 10 ).ToString() );
                // The preference defaults to 10 days; its ToString is parsed, so a non-numeric
                // value throws and the whole method returns exception text.
                GetOverdueInvoicesXMLFragment(oXML, dtCurDate, nDaysOverdue);
                // A fragment that throws partway leaves the cursor inside its own elements;
                // reselecting the root keeps the next section a sibling. Fragment return codes are
                // ignored here.
                oXML.SelectRootNode();

                // Get aged accounts receivable
                GetAgedReceivablesXMLFragment(oXML, dtCurDate);
                oXML.SelectRootNode();

                // Get overdue purchases
                nDaysOverdue = int.Parse( this.GetCurrentUserPreference("PurchasesDue:Days", 10 ).ToString() );
                GetOverduePurchasesXMLFragment(oXML, dtCurDate, nDaysOverdue);
                oXML.SelectRootNode();

                // Get aged accounts payable
                GetAgedPayablesXMLFragment(oXML, dtCurDate);
                oXML.SelectRootNode();

                // Get Budget Activity
                aAccountIDs = null;
                // The first character of the stored list is dropped before splitting on tabs, so
                // "\t1000\t2000" becomes "1000" and "2000".
                string sAcctList = this.GetCurrentUserPreference("Budget:AccountList", "").ToString();
                if ( !string.IsNullOrEmpty(sAcctList))
                    aAccountIDs = sAcctList.Substring(1).Split(new char[] {'\t'});

                // A missing preference gives 0, which is the period-to-date timespan.
                nPeriod = int.Parse ( this.GetCurrentUserPreference("Budget:Period", 0).ToString() );
                // The budget and account-balance sections share one method and differ only in the
                // element names passed in.
                GetGLAccountBalancesXMLFragment(oXML, aAccountIDs, (PTT_eTimeSpan)nPeriod, "BudgetVariance", "BudgetAccount");
                oXML.SelectRootNode();

                // Get Selected GL Accounts
                aAccountIDs = null;
                sAcctList = this.GetCurrentUserPreference("AcctBalances:AccountList", "").ToString();
                if ( ! string.IsNullOrEmpty ( sAcctList ) )
                    aAccountIDs =  sAcctList.Substring(1).Split(new char[] {'\t'});
            
                nPeriod = int.Parse ( this.GetCurrentUserPreference("AcctBalances:Period", 0).ToString() );
                GetGLAccountBalancesXMLFragment(oXML, aAccountIDs, (PTT_eTimeSpan)nPeriod, "AccountBalances", "AccountBalance");
                oXML.SelectRootNode();

                // NetIncome Chart data
                nPeriod = int.Parse ( this.GetCurrentUserPreference("NetIncome:Period", 0).ToString() );
                // Net income uses its own period preference, independent of the two account lists.
                GetNetIncomeXMLFragment(oXML, (PTT_eTimeSpan)nPeriod);
                oXML.SelectRootNode();

                // SummaryRegister
                GetSummaryRegisterXMLFragment(oXML, dtCurDate);
                // The register's return code is ignored here, unlike in GetSummaryRegisterXML.
                oXML.SelectRootNode();
            
                // return the xml string
                sResults = oXML.XML;
            }
            catch ( Exception e )
            {
                // The full exception text, with its stack trace, becomes the return value.
                sResults = e.ToString();
            }

            return sResults;
        }

        /// <summary>
        /// SelectDOM starts at the document node, so PAW_ZenvatoToday becomes the document element.
        /// The method ends with the root selected so sections attach beside WorkingDate.
        /// </summary>
        private void CreateRootElement(CXmlBuilder oXML)
        {
            // Selecting the document node first makes PAW_ZenvatoToday the document element rather
            // than a child of an earlier selection.
            oXML.SelectDOM();
            oXML.AddChild("PAW_ZenvatoToday");
            oXML.AddAttribute("xmlns:paw",      "urn:schemas-zenvato-com/paw8.02-datatypes");
            oXML.AddAttribute("xmlns:xsi",      "http://www.w3.org/2000/10/XMLSchema-instance");
            oXML.AddAttribute("xmlns:xsd",      "http://www.w3.org/2000/10/XMLSchema-datatypes");
            // AddChild leaves WorkingDate selected, so the xsi:type attribute below goes on
            // WorkingDate, not on the root.
            oXML.AddChild("WorkingDate"   , PAWFormat( ZenvatoApp.Instance.PAWApp.SystemDate ));
            oXML.AddAttribute("xsi:type", "paw:date");
            // Ends at the root so the caller's sections attach beside WorkingDate.
            oXML.SelectRootNode();
        }

        /// <summary>
        /// Returns 0 on success and -1 if any step throws; on failure, elements already added stay
        /// in the builder.
        /// </summary>
        private int GetSummaryRegisterXMLFragment(CXmlBuilder oXML, DateTime dtCurDate)
        {
            int nRetVal = 0; // assume success
            try
            {
                int[]      TransactionTypeArray = null;
                int[]      DailyNumTransArray = null;
                double[]   DailyAmountArray = null;
                int[]      CurrPeriodNumTransArray = null;
                double[]   CurrPeriodAmountArray = null;

                string     sStatus;

                // local strings for noun-enum values.
                string[] sSummaryRegisterTypes = new string[] {
                    "Quotes",
                    "Sales Orders",
                    "Proposals",
                    "Invoices & Credits",
                    "Cash Receipts",
                    "Purchase Orders",
                    "Purchases & Credits",
                    "Payments",
                    "Time Tickets",
                    "Expense Tickets",
                    "Payroll Checks",
                    "Journal Entries",
                    "Inventory Adjustments",
                    "Assembly Adjustments",
                    "Job Register"
                };

                // The host fills five parallel arrays. Each TransactionTypeArray value indexes the
                // 15 names above, so type 3 becomes "Invoices & Credits"; a value outside 0 to 14
                // throws, and the method returns -1.
                ZenvatoApp.Instance.PAWApp.GetSummaryRegister(
                    dtCurDate, 
                    ref TransactionTypeArray, 
                    ref DailyNumTransArray, 
                    ref DailyAmountArray,
                    ref CurrPeriodNumTransArray,
                    ref CurrPeriodAmountArray);

                // AsOfDate is written as the ToBinary number, not in the formatted date style used
                // for element text.
                oXML.AddChild("DailyRegister");
                oXML.AddAttribute("AsOfDate", dtCurDate.ToBinary().ToString());
                // The loop runs over TransactionTypeArray, so the four count and amount arrays
                // must be at least as long.
                for (int nIdx = 0; nIdx < TransactionTypeArray.Length; nIdx++)
                {
                    // A daily count of -1 marks no access; the -1 is still written to
                    // DailyRegTrans below.
                    if ( DailyNumTransArray[ nIdx ] == -1 )
                        sStatus = "1"; // No access to daily trans
                    else
                        sStatus = "0"; // OK

                    oXML.AddChild("DRAccount");
                    oXML.AddAttribute( "NoAccess", sStatus );

                    // The element text is the display name, not the numeric type.
                    oXML.AddChild( "Type", sSummaryRegisterTypes[ TransactionTypeArray[ nIdx ] ] );
                    oXML.AddAttribute("xsi:type", "paw:id");															// noun-enum value
                    oXML.SelectParentNode();

                    oXML.AddChild( "DailyRegTrans", DailyNumTransArray[ nIdx ].ToString() );
                    oXML.SelectParentNode();

                    oXML.AddChild( "DailyRegAmount", PAWFormat( DailyAmountArray[ nIdx ] ) );
                    oXML.SelectParentNode();

                    oXML.AddChild( "CurrPeriodTrans", CurrPeriodNumTransArray[ nIdx ].ToString() );
                    oXML.SelectParentNode();

                    oXML.AddChild( "CurrPeriodAmount", PAWFormat( CurrPeriodAmountArray[ nIdx ] ) );
                    oXML.SelectParentNode();

                    // Closes DRAccount so the next entry is added under DailyRegister.
                    oXML.SelectParentNode();
                }
            }
            catch ( System.Exception )
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }

        /// <summary>
        /// DateTime values are written as "M/d/yyyy" with no zero padding for month or day. Doubles
        /// and decimals get two decimals with the current culture, so 1234.5 becomes "1234.50".
        /// Anything else uses ToString, and a null value throws.
        /// </summary>
        private string PAWFormat( object vValue )
        {
            string sRetVal = string.Empty;

            if (vValue is DateTime)
                sRetVal = ((DateTime) vValue).ToString("M/d/yyyy");
            else if ( vValue is double || vValue is decimal )
                sRetVal = string.Format("{0:F2}", vValue) ;
            else
                sRetVal = vValue.ToString();

            return sRetVal;
        }

		/// <summary>
		/// Gets Overdue Sales Invoices By Date.
		/// </summary>
		/// <param name="AsOfDate">Date for the calculations</param>
		/// <param name="DaysOld">Days old value</param>
        private int GetOverdueInvoicesXMLFragment(CXmlBuilder oXML, DateTime AsOfDate, int DaysOld)
        {
            // Returns 0 on success, -1 if the host call or any array access throws.
            int nRetVal = 0; // Assume Success
            try
            {
                DateTime[]  DueDateArray = null;
                string[]    InvoiceNumArray = null;
                string[]    CustomerNameArray = null;
                decimal[]   AmountArray = null;
                string[]    CustomerIDArray = null;
                int[]       InvoiceKeyArray = null;
                decimal[]   AppliedAmountArray = null;
                DateTime[]  TransactionDateArray = null;
                bool[]      IsBeginningBalArray = null;

                // Call the Method
                ZenvatoApp.Instance.PAWApp.GetOverdueInvoicesByDate(
                    AsOfDate, 
                    DaysOld, 
                    ref DueDateArray, 
                    ref InvoiceNumArray, 
                    ref CustomerNameArray, 
                    ref AmountArray, 
                    ref CustomerIDArray, 
                    ref InvoiceKeyArray, 
                    ref AppliedAmountArray, 
                    ref TransactionDateArray, 
                    ref IsBeginningBalArray);

                // The DaysOverdue attribute records the threshold that was passed to the host
                // query.
                oXML.AddChild("OverdueSalesInvoices");
                oXML.AddAttribute("AsOfDate", AsOfDate.ToBinary().ToString());
                oXML.AddAttribute("DaysOverdue", DaysOld.ToString());
                // DueDateArray sets the range; the other eight arrays are read at the same index
                // and must cover it.
                for (int nIdx = DueDateArray.GetLowerBound(0);
                        nIdx < DueDateArray.GetUpperBound(0);
                        nIdx++)
                {
                    // Each invoice becomes one OverdueSalesInvoice element with its children in
                    // this fixed order.
                    oXML.AddChild("OverdueSalesInvoice");
                    oXML.AddChild("DueDate", PAWFormat( DueDateArray[nIdx] ));
                    oXML.AddAttribute("xsi:type", "paw:date");
                    oXML.SelectParentNode();

                    oXML.AddChild("InvoiceNum", InvoiceNumArray[nIdx]);
                    oXML.SelectParentNode();
                
                    oXML.AddChild("CustomerName", CustomerNameArray[nIdx]);
                    oXML.SelectParentNode();

                    oXML.AddChild("Amount", PAWFormat( AmountArray[nIdx] ));
                    oXML.SelectParentNode();

                    oXML.AddChild("CustomerID", CustomerIDArray[nIdx]);
                    oXML.AddAttribute("xsi:type", "paw:id");
                    oXML.SelectParentNode();

                    oXML.AddChild("InvoiceKey", InvoiceKeyArray[nIdx].ToString());
                    oXML.SelectParentNode();

                    oXML.AddChild("AppliedAmount", PAWFormat( AppliedAmountArray[nIdx] ));
                    oXML.SelectParentNode();

                    oXML.AddChild("TransactionDate", PAWFormat( TransactionDateArray[nIdx] ));
                    oXML.AddAttribute("xsi:type", "paw:date");
                    oXML.SelectParentNode();

                    // A bool's ToString gives "True" or "False".
                    oXML.AddChild("IsBeginningBal", IsBeginningBalArray[nIdx].ToString());
                    oXML.SelectParentNode();

                    // Closes OverdueSalesInvoice so the next invoice is added under
                    // OverdueSalesInvoices.
                    oXML.SelectParentNode();
                }
            }
            catch
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }

		/// <summary>
		/// Gets Aged Receivables By Date.
		/// </summary>
		/// <param name="AsOfDate">Date for the calculations</param>
        private int GetAgedReceivablesXMLFragment(CXmlBuilder oXML, DateTime AsOfDate)
        {
            // Returns 0 on success, -1 on any exception.
            int nRetVal = 0; // Assume Success
            try
            {
                int[]       AmountTypeArray = null;
                string[]    CategoryArray = null;
                decimal[]   AmountArray = null;

                // Call the Method
                ZenvatoApp.Instance.PAWApp.GetARAgingByDate( AsOfDate, ref AmountTypeArray, ref CategoryArray, ref AmountArray);

                oXML.AddChild("AgedReceivables");
                oXML.AddAttribute("AsOfDate", AsOfDate.ToBinary().ToString());
                // AmountArray sets the range, and CategoryArray is read at the same index;
                // AmountTypeArray is fetched but not written out.
                for (int nIdx = AmountArray.GetLowerBound(0);
                     nIdx < AmountArray.GetUpperBound(0);
                     nIdx++)
                {
                    oXML.AddChild("CategoryInfo");
                    oXML.AddChild("Category", CategoryArray[nIdx]);
                    oXML.SelectParentNode();
                    oXML.AddChild("Amount", PAWFormat( AmountArray[nIdx] ));
                    oXML.SelectParentNode();
                    // Climbs from CategoryInfo back to AgedReceivables.
                    oXML.SelectParentNode();
                }
            }
            catch
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }

		/// <summary>
		/// Gets Overdue Purchases By Date.
		/// </summary>
		/// <param name="AsOfDate">Date for the calculations</param>
		/// <param name="DaysOld">Days old value</param>
        private int GetOverduePurchasesXMLFragment(CXmlBuilder oXML, DateTime AsOfDate, int DaysOld)
        {
            // Returns 0 on success, -1 on any exception.
            int nRetVal = 0; // Assume Success
            try
            {
                DateTime[]  DueDateArray = null;
                string[]    PurchaseNumArray = null;
                string[]    VendorNameArray = null;
                decimal[]   AmountArray = null;
                string[]    VendorIDArray = null;
                int[]       PurchaseKeyArray = null;
                decimal[]   AppliedAmountArray = null;
                DateTime[]  TransactionDateArray = null;
                bool[]      IsBeginningBalArray = null;
                bool[]      IsPrepayArray = null;

                ZenvatoApp.Instance.PAWApp.GetOverduePurchasesByDate(
                    AsOfDate, 
                    DaysOld, 
                    ref DueDateArray, 
                    ref PurchaseNumArray, 
                    ref VendorNameArray, 
                    ref AmountArray, 
                    ref VendorIDArray, 
                    ref PurchaseKeyArray, 
                    ref AppliedAmountArray, 
                    ref TransactionDateArray, 
                    ref IsBeginningBalArray, 
                    ref IsPrepayArray);

                // Mirrors the sales-invoice section, with vendor fields and an extra IsPrepay flag
                // per entry.
                oXML.AddChild("OverduePurchaseInvoices");
                oXML.AddAttribute("AsOfDate", AsOfDate.ToBinary().ToString());
                oXML.AddAttribute("DaysOverdue", DaysOld.ToString());
                for (int nIdx = DueDateArray.GetLowerBound(0);
                        nIdx < DueDateArray.GetUpperBound(0);
                        nIdx++)
                {
                    oXML.AddChild("OverduePurchaseInvoice");
                    oXML.AddChild("DueDate", PAWFormat( DueDateArray[nIdx] ));
                    oXML.AddAttribute("xsi:type", "paw:date");
                    oXML.SelectParentNode();

                    oXML.AddChild("PurchaseNum", PurchaseNumArray[nIdx]);
                    oXML.SelectParentNode();
                
                    oXML.AddChild("VendorName", VendorNameArray[nIdx]);
                    oXML.SelectParentNode();

                    // The amount is negated before formatting, so -250 becomes "250.00" and 250
                    // becomes "-250.00".
                    oXML.AddChild("Amount", PAWFormat( -AmountArray[nIdx] ));
                    oXML.SelectParentNode();

                    oXML.AddChild("VendorID", VendorIDArray[nIdx]);
                    oXML.AddAttribute("xsi:type", "paw:id");
                    oXML.SelectParentNode();

                    oXML.AddChild("PurchaseKey", PurchaseKeyArray[nIdx].ToString());
                    oXML.SelectParentNode();

                    // The applied amount is negated in the same way as Amount.
                    oXML.AddChild("AppliedAmount", PAWFormat( -AppliedAmountArray[nIdx] ));
                    oXML.SelectParentNode();

                    oXML.AddChild("TransactionDate", PAWFormat( TransactionDateArray[nIdx] ));
                    oXML.AddAttribute("xsi:type", "paw:date");
                    oXML.SelectParentNode();

                    oXML.AddChild("IsBeginningBal", IsBeginningBalArray[nIdx].ToString());
                    oXML.SelectParentNode();

                    oXML.AddChild("IsPrepay", IsPrepayArray[nIdx].ToString());
                    oXML.SelectParentNode();

                    // Closes OverduePurchaseInvoice for the next entry.
                    oXML.SelectParentNode();
                }
            }
            catch
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }

		/// <summary>
		/// Gets Aged Payables By Date
		/// </summary>
		/// <param name="AsOfDate">Date for the calculations</param>
        private int GetAgedPayablesXMLFragment(CXmlBuilder oXML, DateTime AsOfDate)
        {
            // Returns 0 on success, -1 on any exception.
            int nRetVal = 0; // Assume Success
            try
            {
                int[]       AmountTypeArray = null;
                string[]    CategoryArray = null;
                decimal[]   AmountArray = null;

                // Call the Method
                ZenvatoApp.Instance.PAWApp.GetAPAgingByDate(AsOfDate, ref AmountTypeArray, ref CategoryArray, ref AmountArray);

                oXML.AddChild("AgedPayables");
                oXML.AddAttribute("AsOfDate", AsOfDate.ToBinary().ToString());
                // Unlike the overdue purchase amounts, these amounts are written with the sign the
                // host returns.
                for (int nIdx = AmountArray.GetLowerBound(0);
                            nIdx < AmountArray.GetUpperBound(0);
                            nIdx++)
                {
                    oXML.AddChild("CategoryInfo");
                    oXML.AddChild("Category", CategoryArray[nIdx]);
                    oXML.SelectParentNode();
                    oXML.AddChild("Amount", PAWFormat( AmountArray[nIdx] ));
                    oXML.SelectParentNode();
                    oXML.SelectParentNode();
                }
            }
            catch
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }

		/// <summary>
		/// Gets GL Account Balances.
		/// </summary>
        /// <param name="AcctIds">Account IDs to report on.</param>
        private int GetGLAccountBalancesXMLFragment(CXmlBuilder oXML, string[] AcctIds, PTT_eTimeSpan eTimeSpan, string sElementGroupName, string sElementName)
        {
            // Returns 0 on success, -1 on any exception, including the access check below.
            int nRetVal = 0; // Assume Success
            try
            {
                // Check user's rights.
                if( ((ZenvatoApp.Instance.PAWApp.GetUserAccessLevel(Interop.WelvivioServer.WelvivioPermissionTaskType.ZenvatoMainReportsTask) == Interop.WelvivioServer.WelvivioAccessLevel.PawAccessNONE) &&
                     !ZenvatoApp.Instance.PAWApp.CurrentUserHasFullAccess(Interop.WelvivioServer.WelvivioPermissionSummaryType.PermSumZenvatoCompanyData)) )
                {
                    // Thrown only when the user has no reports access and also lacks full
                    // company-data access. It is caught below as -1, and because it happens before
                    // AddChild, no group element is written.
                    throw new Exception("Insufficient user rights");
                }

                decimal     dBalance = 0; 
                decimal     dBudget = 0; 

                // Both loads run only on the first use per instance; later calls reuse the cached
                // fields.
                LoadAccountingPeriods();
                LoadGLAccountList();

                oXML.AddChild(sElementGroupName);
                // TimeFrame carries the enum's integer value, 0 or 1 for the two defined members.
                oXML.AddAttribute("TimeFrame", ( (int) eTimeSpan ).ToString() );
                // A null account list still produces an empty group element.
                if (AcctIds != null)
                {
                    for (int nIdx = AcctIds.GetLowerBound(0); nIdx < AcctIds.GetUpperBound(0); nIdx++)
                    {
                        // An ID with no match in the account list returns -1 and is skipped
                        // without output.
                        int nAccountIdx = GetGLAccountIndex(AcctIds[nIdx] );

                        if ( nAccountIdx >= 0 )
                        {
                            string sAcctNum = AcctIds[nIdx];
                            // Both branches pass the current period's end date; the timespan
                            // decides which host query runs.
                            DateTime dThisDate = m_dPeriodEndDates[ m_lCurrentPeriod ];
                            // Types listed in IsCreditType are marked "C"; every other type is
                            // "D".
                            string sAccountType = IsCreditType( m_lAcctTypes[ nAccountIdx ] ) ? "C" : "D";
                            
                            // transactional period or ytd?
                            if (eTimeSpan ==  PTT_eTimeSpan.PTT_TS_PTD)
                                ZenvatoApp.Instance.PAWApp.GetPeriodAccountInfo(
                                    sAcctNum,
                                    dThisDate,
                                    ref dBalance,
                                    ref dBudget
                                    );
                            else
                                ZenvatoApp.Instance.PAWApp.GetYTDAccountInfo(
                                    sAcctNum,
                                    dThisDate,
                                    ref dBalance,
                                    ref dBudget
                                    );

                            oXML.AddChild(sElementName);
                            oXML.AddChild("ID", m_sAcctIDs[ nAccountIdx ]);
                            oXML.AddAttribute("xsi:type", "paw:id");
                            oXML.SelectParentNode();
                            oXML.AddChild("Description", m_sAcctNames[ nAccountIdx ] );
                            oXML.SelectParentNode();
                            oXML.AddChild("Type", sAccountType);
                            oXML.SelectParentNode();
                            // Credit accounts have their balance and budget negated, so a "C"
                            // account the host reports at -500 shows "500.00".
                            oXML.AddChild("Balance", PAWFormat( ( sAccountType == "D"  ? dBalance : -dBalance) ));
                            oXML.SelectParentNode();
                            oXML.AddChild("Budget", PAWFormat( ( sAccountType == "D" ? dBudget : -dBudget) ));
                            oXML.SelectParentNode();
                            // Closes the per-account element so the next account is added under
                            // the group.
                            oXML.SelectParentNode();

                        }
                    }
                }
            }
            catch
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }

        /// <summary>
        /// If the host reports zero periods, the fetch is repeated on the next call.
        /// </summary>
        private void LoadAccountingPeriods()
        {
            if (m_lPeriodsPerYear == 0)
            {
                ZenvatoApp.Instance.PAWApp.GetAccountingPeriods(
                    out m_lPeriodsPerYear, 
                    out m_lCurrentPeriod, 
                    out m_dPeriodStartDates, 
                    out m_dPeriodEndDates);
            }
        }

        private void LoadGLAccountList()
        {
            // Fetched once per instance; a null array after the call would make the next use fetch
            // it again.
            if (m_sAcctIDs == null)
            {
                ZenvatoApp.Instance.PAWApp.GetActiveAccountsWithGuid(
                    out m_sAcctIDs, 
                    out m_lAcctTypes, 
                    out m_sAcctNames,
                    out m_sAcctGUIDS);
            }
        }

        /// <summary>
        /// Finds the Account ID in the array, and returns it's index
        /// </summary>
        /// <param name="AcctID">Account ID to look for</param>
        /// <returns>The Index for AcctID</returns>
        private int GetGLAccountIndex(string AcctID)
        {
            // Returns the index of the first case-insensitive match in m_sAcctIDs, or -1 if none
            // matches; this index also reads the type and name arrays.
            int nIdx;
            int nRetVal = -1; // assume failure

            for (nIdx = m_sAcctIDs.GetLowerBound(0); nIdx < m_sAcctIDs.GetUpperBound(0); nIdx++)
            {
                if (string.Compare(m_sAcctIDs[nIdx], AcctID, true) == 0)
                {
                    nRetVal = nIdx; // found
                    break;
                }
            }

            return nRetVal;
        }

        /// <summary>
        /// The seven codes listed count as credit account types; every other code is treated as a
        /// debit type.
        /// </summary>
        private bool IsCreditType(int AccountType)
        {
            switch (AccountType)
            {
                case 10:
                case 12:
                case 14:
                case 16:
                case 18:
                case 19:
                case 21:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Returns 0 on success, -1 on any exception. Unlike the GL section, this has no access
        /// check and no sign adjustment.
        /// </summary>
        private int GetNetIncomeXMLFragment(CXmlBuilder oXML, PTT_eTimeSpan eTimeSpan)
        {
            int nRetVal = 0; // Assume Success
            try
            {
                decimal dRevenue = 0; 
                decimal dSalesCost = 0; 
                decimal dExpenses = 0; 

                LoadAccountingPeriods();

                // Depends on LoadAccountingPeriods having filled the arrays; an out-of-range
                // current period throws and gives -1.
                DateTime dThisDate = m_dPeriodEndDates[ m_lCurrentPeriod ];

                if (eTimeSpan ==  PTT_eTimeSpan.PTT_TS_PTD)
                    ZenvatoApp.Instance.PAWApp.GetPeriodNetIncome(
                        dThisDate,
                        ref dRevenue,
                        ref dSalesCost,
                        ref dExpenses
                        );
                else
                    ZenvatoApp.Instance.PAWApp.GetYTDNetIncome(
                        dThisDate,
                        ref dRevenue,
                        ref dSalesCost,
                        ref dExpenses
                        );

                oXML.AddChild("RevenueInfo");
                // TimeFrame is the timespan number, the same as in the GL sections.
                oXML.AddAttribute("TimeFrame", ((int) eTimeSpan).ToString() );
                oXML.AddChild("Revenues", PAWFormat(dRevenue)); 
                oXML.SelectParentNode();
                oXML.AddChild("SalesCosts", PAWFormat(dSalesCost)); 
                oXML.SelectParentNode();
                oXML.AddChild("Expenses", PAWFormat(dExpenses)); 
                oXML.SelectParentNode();
                // Climbs from RevenueInfo back to the level where the section was started.
                oXML.SelectParentNode();
            }
            catch
            {
                nRetVal = -1; // general error occurred
            }

            return nRetVal;
        }
    }
}
