/*
 * Builds and runs the SQL behind a cash flow forecast, producing either cash account balances,
 * per-type forecast transactions, or a prior-year summary, as chosen by QueryType. Execute casts
 * the incoming settings into the cashflowSettings field, opens the DbOperationContext and closes
 * it in a finally block. Several private builders read that field, so none of them may run before
 * Execute assigns it. For transactions, Execute first runs three write statements against
 * CashFlowTransaction and then fills the DataSet with one SELECT per enabled type. BuildQuery
 * assembles each SELECT from switch-based helpers that return SQL fragments keyed on
 * CashFlowTransactionType.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    using System;
    using System.Data;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;



    /// <summary>
    /// The only public entry point is the Execute override. Every other member returns SQL text or
    /// runs a fill. Table aliases such as J, C, V, E, S, R, CFT and LTrx are shared by convention
    /// across the helpers, so an expression from one helper only works with the FROM clause that
    /// GetFromClause emits for the same type.
    /// </summary>
    public class CashFlowQueryExecutor : QueryExecutor
    {
        #region SQL query building
        /// <summary>
        /// Assigned at the start of each Execute call from the settings argument through an "as"
        /// cast. Execute temporarily sets UseAverageDayToPay to false on this same object, so the
        /// caller's settings instance is changed while the delete query is being built.
        /// </summary>
        CashFlowQuerySettings cashflowSettings;

        /// <summary>
        /// Returns the SQL expression for the TransactionID column. The alias must match the join
        /// GetFromClause adds for the type. For MoneyIn and MoneyOut, C is the Chart table, so
        /// C.AccountID is an account ID rather than a customer ID. An unlisted type returns an
        /// empty string, which would leave "AS TransactionID" with no expression.
        /// </summary>
        private string GetTransactionID(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.SaleCreditMemo:
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.Quote:
                case CashFlowTransactionType.Proposal:
                case CashFlowTransactionType.Order:
                case CashFlowTransactionType.CustomerPayment:
                case CashFlowTransactionType.CustomerDepositPayment:
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                    return "C.CustomerID";
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.Purchase:
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.PurchaseCreditMemo:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.PurchaseOrder:
                case CashFlowTransactionType.VendorDepositPayment:
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return "V.VendorID"; 
                case CashFlowTransactionType.Payroll:
                    return "E.EmployeeID"; 
                case CashFlowTransactionType.MoneyIn:
                case CashFlowTransactionType.MoneyOut:
                    return "C.AccountID"; 
                default:
                    return "";
            }
        }

        /// <summary>
        /// Both name branches fall back to the journal header's J.Description when the LEFT JOIN
        /// finds no matching customer or vendor row, because the name column is then NULL. The
        /// customer-side and vendor-side groups of types here must stay identical to the groups in
        /// GetTransactionID, since both rely on the same C or V join.
        /// </summary>
        private string GetTransactionDescription(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.SaleCreditMemo:
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.Quote:
                case CashFlowTransactionType.Proposal:
                case CashFlowTransactionType.Order:
                case CashFlowTransactionType.CustomerPayment:
                case CashFlowTransactionType.CustomerDepositPayment:
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                    return "CASE WHEN C.Customer_Bill_Name IS NULL THEN J.Description ELSE C.Customer_Bill_Name END"; 
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.Purchase:
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.PurchaseCreditMemo:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.PurchaseOrder:
                case CashFlowTransactionType.VendorDepositPayment:
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return "CASE WHEN V.Name IS NULL THEN J.Description ELSE V.Name END"; 
                case CashFlowTransactionType.Payroll:
                    return "E.EmployeeName"; 
                //uses the description from the row instead of the header description
                case CashFlowTransactionType.MoneyIn:
                case CashFlowTransactionType.MoneyOut:
                    return "R.RowDescription"; 
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the signed amount expression. SELECT reuses it for OriginalAmount,
        /// GetWhereClause reuses it to drop zero amounts, and GetDeleteFilter reuses it to compare
        /// against saved OriginalAmount values. Changing one branch therefore changes what is
        /// shown, which rows are filtered out, and which saved rows are deleted. For an Invoice
        /// with MainAmount 500 and AmountPaid 200 the result is 300, and for a Purchase with the
        /// same numbers it is -300.
        /// </summary>
        private string GetOriginalTransactionAmount(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                case CashFlowTransactionType.SaleCreditMemo:
                    return "J.MainAmount - J.AmountPaid";
                case CashFlowTransactionType.Purchase:
                case CashFlowTransactionType.PurchaseCreditMemo:
                    return "(J.MainAmount - J.AmountPaid) * -1";
                case CashFlowTransactionType.Payroll:
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.CustomerPayment:
                    return "J.MainAmount * -1";
                case CashFlowTransactionType.PurchaseOrder:
                    // With MainAmount 1000 and a subquery sum X, the result is -1000 - X. The
                    // subquery adds up rows of posted journal-4 headers that carry this order's
                    // Reference in INV_POSOOrderNumber and have the same CustVendId, keeping rows
                    // that link to this PostOrder or have RowType 5. COALESCE turns an empty sum
                    // into 0, so an order with no such rows yields -1000.
                    return "J.MainAmount * -1  - COALESCE((SELECT SUM(Amount) FROM JrnlHdr SH INNER JOIN JrnlRow SR ON SH.INV_POSOOrderNumber = J.Reference AND SH.CustVendId = J.CustVendId AND SH.TrxIsPosted = 1 AND SH.JrnlKey_Journal = 4 AND SR.PostOrder = SH.PostOrder WHERE SR.LinkToAnotherTrx = J.PostOrder OR SR.RowType = 5), 0) ";
                case CashFlowTransactionType.CustomerDepositPayment:
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                    // S is the shadow JrnlHdr that GetFromClause inner-joins only for the four
                    // deposit types that use S.AmountPaid. Any other type would have no S alias in
                    // its FROM clause.
                    return "(J.MainAmount + S.AmountPaid) * -1";
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.Quote:
                    return "J.MainAmount";
                case CashFlowTransactionType.Proposal:
                case CashFlowTransactionType.Order:
                    // Mirrors the PurchaseOrder branch, but it reads posted journal-3 headers and
                    // adds the linked sum rather than subtracting it. An order with MainAmount 800
                    // and linked rows summing 200 gives 1000.
                    return "J.MainAmount + COALESCE((SELECT SUM(Amount) FROM JrnlHdr SH INNER JOIN JrnlRow SR ON SH.INV_POSOOrderNumber = J.Reference AND SH.CustVendId = J.CustVendId AND SH.TrxIsPosted = 1 AND SH.JrnlKey_Journal = 3 AND SR.PostOrder = SH.PostOrder WHERE SR.LinkToAnotherTrx = J.PostOrder OR SR.RowType = 5), 0) ";
                case CashFlowTransactionType.VendorDepositPayment:
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return "J.MainAmount + S.AmountPaid";
                case CashFlowTransactionType.MoneyIn:
                    return "R.Amount";
                case CashFlowTransactionType.MoneyOut:
                    return "R.Amount * -1";
                default:
                    return "";
            }
        }

        /// <summary>
        /// When processADP is true, the result feeds the OriginalTransactionDate column and every
        /// date filter. When it is false, it feeds JournalTransactionDate and the
        /// saved-OriginalDate comparison in GetDeleteFilter. Only the Invoice branch depends on
        /// processADP or on the average-days-to-pay setting.
        /// </summary>
        private string GetOriginalTransactionDate(CashFlowTransactionType type, bool processADP)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                    if (cashflowSettings.UseAverageDayToPay && processADP)
                    {
                        // Projects the invoice date forward by the customer's average days to pay.
                        // For example, 92 days over 4 paid invoices gives CEILING(23) = 23, so the
                        // date is TransactionDate + 23. A customer with no paid invoices falls
                        // back to the due date.
                        return @"CASE   
                                    WHEN C.NumOfPaidInvoices > 0 
                                        THEN J.TransactionDate + CAST(CEILING(C.DaysToPayInvoices/C.NumOfPaidInvoices) AS INT) 
                                    ELSE J.DateDue 
                                END";
                    }
                    else
                    {
                        // When ADP is on but the caller wants the journal date, COALESCE maps a
                        // NULL due date to the 0001-01-01 sentinel. A comparison such as
                        // C.OriginalDate <> ... then evaluates to true or false rather than NULL.
                        // A NULL result would never satisfy the delete condition.
                        if (cashflowSettings.UseAverageDayToPay)
                        {
                            return "COALESCE(J.DateDue, {d '0001-01-01'})";
                        }
                        return "J.DateDue";
                    }
                case CashFlowTransactionType.Purchase:
                    return "J.DateDue";
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.SaleCreditMemo:
                case CashFlowTransactionType.MoneyIn:
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.Payroll:
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.PurchaseCreditMemo:
                case CashFlowTransactionType.MoneyOut:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.CustomerPayment:
                case CashFlowTransactionType.CustomerDepositPayment:
                case CashFlowTransactionType.VendorDepositPayment:
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return "J.TransactionDate";
                case CashFlowTransactionType.Quote:
                case CashFlowTransactionType.PurchaseOrder:
                    return "J.GoodThruDate";
                case CashFlowTransactionType.Proposal:
                case CashFlowTransactionType.Order:
                    return "J.ShipByDate";
                default:
                    return "";
            }
        }

        /// <summary>
        /// MoneyIn and MoneyOut produce one result row per JrnlRow, so they need the row number to
        /// tell rows of the same header apart. GetFromClause also matches their CFT row on
        /// RowNumber. All other types yield one row per header and report 0.
        /// </summary>
        private string GetRowNumber(CashFlowTransactionType type)
        {
            if (type == CashFlowTransactionType.MoneyIn || type == CashFlowTransactionType.MoneyOut)
            {
                return "R.RowNumber";
            }
            return "0";
        }

        /// <summary>
        /// The column list and aliases must stay in this order and with these names.
        /// GetTransactionsQuery joins these SELECTs with UNION, which matches columns by position.
        /// The deleted-transactions SELECT and the historical query expose the same column names.
        /// CFT columns come back NULL when no saved CashFlowTransaction row exists, because CFT is
        /// always LEFT JOINed. TransactionType carries the integer value of the enum.
        /// </summary>
        private string GetSelectClause(CashFlowTransactionType type)
        {
            string distinct = "";
            // Only the Quote FROM clause joins JrnlRow LTrx, which can repeat a header row.
            // DISTINCT collapses those repeats to one row per quote.
            if (type == CashFlowTransactionType.Quote)
            {
                distinct = "DISTINCT";
            }
            return "SELECT " + distinct + @" CFT.CashFlowTransGuid, 
                                CFT.bInclude AS Include, 
                                J.PostOrder, 
                                " + GetRowNumber(type) + @" AS RowNumber, 
                                J.JrnlKey_Journal, 
                                J.JrnlTypeEx, 
                                J.JrnlKey_Partner,
                                CFT.TransactionAmount, 
                                J.Reference AS TransactionNumber, 
                                CFT.TransactionDate, 
                                J.GLAcntNumber,
                                J.IsBegBal,
                                " + GetTransactionID(type) + @" AS TransactionID, 
                                " + GetTransactionDescription(type) + @" AS Description, 
                                " + GetOriginalTransactionAmount(type) + @" AS OriginalAmount, 
                                " + GetOriginalTransactionDate(type, true) + @" AS OriginalTransactionDate, 
                                " + GetOriginalTransactionDate(type, false) + @" AS JournalTransactionDate, 
                                " + ((int)type) + " AS TransactionType ";
        }

        /// <summary>
        /// Every variant starts from JrnlHdr J and LEFT JOINs CashFlowTransaction CFT on PostOrder,
        /// so saved values are picked up when present. The INNER JOIN to Chart with AccountType = 0
        /// drops headers whose GL account is not of that type. That is the same account type
        /// GetCashAccountsQuery lists. An unlisted type returns an empty string, leaving the query
        /// with no FROM clause.
        /// </summary>
        private string GetFromClause(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                case CashFlowTransactionType.SaleCreditMemo:
                case CashFlowTransactionType.Proposal:
                case CashFlowTransactionType.Order:
                    return @"FROM   JrnlHdr J 
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Customers C ON C.CustomerRecordNumber = J.CustVendId ";
                case CashFlowTransactionType.Quote:
                    // this join causes query for Quote to return duplicate results.
                    return @"FROM   JrnlHdr J 
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Customers C ON C.CustomerRecordNumber = J.CustVendId 
                                LEFT JOIN JrnlRow LTrx ON LTrx.PostOrder = J.PostOrder AND Ltrx.LinktoAnotherTrx > 0 AND Ltrx.RowType = 0 ";
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.CustomerDepositReceipt:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Customers C ON C.CustomerRecordNumber = J.CustVendId ";
                // The INNER JOIN to a journal-3 shadow header (JrnlKey_Shadow 1) with the same
                // CustVendId and Reference drops deposits that have no such shadow. The joined S
                // row also supplies the AmountPaid used in the amount expression.
                case CashFlowTransactionType.CustomerDepositPayment:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN JrnlHdr S ON S.JrnlKey_Journal = 3 AND S.JrnlKey_Shadow = 1 AND J.CustVendId = S.CustVendId AND J.Reference = S.Reference
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Customers C ON C.CustomerRecordNumber = J.CustVendId ";
                case CashFlowTransactionType.Purchase:
                case CashFlowTransactionType.PurchaseCreditMemo:
                case CashFlowTransactionType.PurchaseOrder:
                    return @"FROM   JrnlHdr J 
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Vendors V ON V.VendorRecordNumber = J.CustVendId ";
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Vendors V ON V.VendorRecordNumber = J.CustVendId ";
                case CashFlowTransactionType.VendorDepositPayment:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN JrnlHdr S ON S.JrnlKey_Journal = 4 AND S.JrnlKey_Shadow = 1 AND J.CustVendId = S.CustVendId AND J.Reference = S.Reference
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Vendors V ON V.VendorRecordNumber = J.CustVendId ";
                case CashFlowTransactionType.Payroll:
                    return @"FROM   JrnlHdr J 
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Employee E ON E.EmpRecordNumber = J.CustVendId ";
                // This variant and the CustomerDepositPayrollPayable, CustomerPayment and
                // VendorDepositReceipt variants key the partner on J.CustVendRecNumber rather than
                // J.CustVendId. The shadow and name lookups follow that secondary number.
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN JrnlHdr S ON S.JrnlKey_Journal = 4 AND S.JrnlKey_Shadow = 2 AND J.CustVendRecNumber = S.CustVendId AND J.Reference = S.Reference
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Vendors V ON V.VendorRecordNumber = J.CustVendRecNumber ";
                case CashFlowTransactionType.VendorDepositReceipt:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Vendors V ON V.VendorRecordNumber = J.CustVendRecNumber ";
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN JrnlHdr S ON S.JrnlKey_Journal = 3 AND S.JrnlKey_Shadow = 2 AND J.CustVendRecNumber = S.CustVendId AND J.Reference = S.Reference
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Customers C ON C.CustomerRecordNumber = J.CustVendRecNumber ";
                case CashFlowTransactionType.CustomerPayment:
                    return @"FROM   JrnlHdr J 
                                INNER JOIN Chart CH ON CH.GLAcntNumber = J.GLAcntNumber AND CH.AccountType = 0
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND " + this.GetTransactionTypeEx(type) + @"
                                LEFT JOIN Customers C ON C.CustomerRecordNumber = J.CustVendRecNumber ";
                // Here C is Chart, not Customers. It is joined on the row's GL account, so the
                // output has one line per JrnlRow posted to an AccountType 0 account. CFT is
                // matched by PostOrder and RowNumber, and no TransactionTypeEx condition is added.
                case CashFlowTransactionType.MoneyIn:
                case CashFlowTransactionType.MoneyOut:
                    return @"FROM JrnlHdr J 
                                INNER JOIN JrnlRow R ON J.PostOrder = R.PostOrder 
                                INNER JOIN Chart C ON R.GLAcntNumber = C.GLAcntNumber AND C.AccountType = 0 
                                LEFT JOIN CashFlowTransaction CFT ON CFT.PostOrder = J.PostOrder AND CFT.RowNumber = R.RowNumber ";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Lets one journal header carry two independent saved CashFlowTransaction rows. For
        /// example, a posted journal-1 prepay header is read both as CustomerDepositPayment,
        /// matching saved rows with TransactionTypeEx 0, and as CustomerDepositReceipt, matching
        /// saved rows with TransactionTypeEx 1.
        /// </summary>
        private string GetTransactionTypeEx(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.CustomerPayment:
                    return "CFT.TransactionTypeEx = 1";
                default:
                    return "CFT.TransactionTypeEx = 0";
            }
        }

        /// <summary>
        /// Voided headers and shadow headers (JrnlKey_Shadow other than 0) are excluded. Rows whose
        /// computed amount is 0 are dropped by re-evaluating the same expression used for
        /// OriginalAmount. The date filter is applied last.
        /// </summary>
        private string GetWhereClause(CashFlowTransactionType type)
        {
            string lookaheadFilter = "";

            //Filter out quotations with receipts
            if (type == CashFlowTransactionType.Quote)
            {
                // LTrx is LEFT JOINed only for Quote. A NULL LTrx.PostOrder means the quote has no
                // JrnlRow with LinkToAnotherTrx > 0 and RowType 0. Any other type would fail here,
                // because its FROM clause has no LTrx alias.
                lookaheadFilter = " AND LTrx.PostOrder IS NULL ";
            }
            else
            {
                lookaheadFilter = "";
            }

            return @"WHERE J.TrxVoidedBy = 0
                               AND  " + GetTransactionFilter(type) + lookaheadFilter + @"
                               AND  " + GetOriginalTransactionAmount(type) + @" <> 0 AND J.JrnlKey_Shadow = 0 
                               AND  " + GetDateFilter(type);
        }

        /// <summary>
        /// Selects headers by journal key, JrnlTypeEx, and the posted or open flags.
        /// GetDeleteFilter reuses the same text to decide which saved rows to check. The MoneyIn
        /// and MoneyOut branches reference R, so they only work where JrnlRow R is joined.
        /// </summary>
        private string GetTransactionFilter(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                    return @"J.JrnlKey_Journal = 3 AND J.JrnlTypeEx IN (0,7) AND J.TrxIsPosted=1";//invoice
                case CashFlowTransactionType.Purchase:
                    return @"J.JrnlKey_Journal = 4 AND J.JrnlTypeEx = 0 AND J.TrxIsPosted=1";//purchase
                case CashFlowTransactionType.Payroll:
                    return @"J.JrnlKey_Journal = 5 AND J.JrnlTypeEx = 0 AND J.TrxIsPosted=1";//payroll
                case CashFlowTransactionType.SaleCreditMemo:
                    return @"J.JrnlKey_Journal = 3 AND J.JrnlTypeEx = 2 AND J.TrxIsPosted=1";//sales credit memo
                case CashFlowTransactionType.PurchaseCreditMemo:
                    return @"J.JrnlKey_Journal = 4 AND J.JrnlTypeEx = 3 AND J.TrxIsPosted=1";//purchase credit memo
                case CashFlowTransactionType.Payment:
                    // A header with CustVendId 0 but CustVendRecNumber > 0 fails this test. On
                    // journal 2 it matches the CustomerPayment filter instead, and on journal 1
                    // the Receipt branch below excludes it the same way so that
                    // VendorDepositReceipt takes it.
                    return @"J.JrnlKey_Journal = 2 AND J.JrnlTypeEx IN (0,1) AND J.TrxIsPrepay = 0 AND J.TrxIsPosted=1 AND (J.CustVendId > 0 OR (J.CustVendId = 0 AND J.CustVendRecNumber = 0))";//payment
                case CashFlowTransactionType.Receipt:
                    return @"J.JrnlKey_Journal = 1 AND J.JrnlTypeEx = 0 AND J.TrxIsPrepay = 0 AND J.TrxIsPosted=1 AND (J.CustVendId > 0 OR (J.CustVendId = 0 AND J.CustVendRecNumber = 0))";//receipt
                case CashFlowTransactionType.Quote:
                    return @"J.JrnlKey_Journal = 12 AND J.JrnlTypeEx = 0 AND J.TrxIsPosted=1 ";//quote
                case CashFlowTransactionType.Proposal:
                    // Proposals, sales orders and purchase orders are selected by POSOisClosed = 0
                    // instead of TrxIsPosted, so any order still open is included.
                    return @"J.JrnlKey_Journal = 11 AND J.JrnlTypeEx = 8 AND J.POSOisClosed = 0";//proposal
                case CashFlowTransactionType.Order:
                    return @"J.JrnlKey_Journal = 11 AND J.JrnlTypeEx = 0 AND J.POSOisClosed = 0";//sales order
                case CashFlowTransactionType.PurchaseOrder:
                    return @"J.JrnlKey_Journal = 10 AND J.JrnlTypeEx = 0 AND J.POSOisClosed = 0";//purchase order
                // COUNT(...) > 0 works as an existence test. The prepay receipt is kept only while
                // at least one journal-3 shadow header with the same CustVendId, CustVendRecNumber
                // and Reference still has MainAmount - AmountPaid not equal to 0.
                // CustomerDepositReceipt reads the same headers without this test.
                case CashFlowTransactionType.CustomerDepositPayment:
                    return @"J.JrnlKey_Journal = 1 AND J.JrnlTypeEx = 0 AND J.TrxIsPrepay = 1 AND J.TrxIsPosted=1 AND 
                            (SELECT COUNT(PostOrder) 
                             FROM   JrnlHdr 
                             WHERE  JrnlKey_Shadow = 1 
                                AND JrnlKey_Journal = 3 
                                AND CustVendId = J.CustVendId 
                                AND CustVendRecNumber = J.CustVendRecNumber 
                                AND Reference = J.Reference 
                                AND MainAmount - AmountPaid <> 0
                            ) > 0";//customer prepayment deposit
                case CashFlowTransactionType.CustomerDepositReceipt:
                    return @"J.JrnlKey_Journal = 1 AND J.JrnlTypeEx = 0 AND J.TrxIsPrepay = 1 AND J.TrxIsPosted=1";//customer prepayment
                case CashFlowTransactionType.VendorDepositPayment:
                    return @"J.JrnlKey_Journal = 2 AND J.JrnlTypeEx <= 1 AND J.TrxIsPrepay = 1 AND J.TrxIsPosted=1 AND 
                            (SELECT COUNT(PostOrder) 
                             FROM   JrnlHdr 
                             WHERE  JrnlKey_Shadow = 1 
                                AND JrnlKey_Journal = 4 
                                AND CustVendId = J.CustVendId 
                                AND CustVendRecNumber = J.CustVendRecNumber 
                                AND Reference = J.Reference 
                                AND MainAmount - AmountPaid <> 0
                            ) > 0";//vendor prepayment deposit
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                    return @"J.JrnlKey_Journal = 2 AND J.JrnlTypeEx <= 1 AND J.TrxIsPrepay = 1 AND J.TrxIsPosted=1";//vendor prepayment
                // The correlated subquery matches journal-4 shadow headers with JrnlKey_Shadow 2
                // whose CustVendId equals this header's CustVendRecNumber. This is the same
                // pairing the FROM clause uses for S.
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return @"J.JrnlKey_Journal = 1 AND J.JrnlTypeEx = 0 AND J.CustVendRecNumber > 0 AND J.TrxIsPrepay = 0 AND J.TrxIsPosted=1 AND
                            (SELECT COUNT(PostOrder) 
                             FROM   JrnlHdr 
                             WHERE  JrnlKey_Shadow = 2
                                AND JrnlKey_Journal = 4
                                AND CustVendId = J.CustVendRecNumber
                                AND Reference = J.Reference
                                AND MainAmount - AmountPaid <> 0
                            ) > 0";
                case CashFlowTransactionType.VendorDepositReceipt:
                    return @"J.JrnlKey_Journal = 1 AND J.JrnlTypeEx = 0 AND J.CustVendRecNumber > 0 AND J.TrxIsPrepay = 0 AND J.TrxIsPosted=1";
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                    return @"J.JrnlKey_Journal = 2 AND J.JrnlTypeEx <= 1 AND J.CustVendRecNumber > 0 AND J.TrxIsPrepay = 0 AND J.TrxIsPosted=1 AND
                            (SELECT COUNT(PostOrder) 
                             FROM   JrnlHdr 
                             WHERE  JrnlKey_Shadow = 2 
                                AND JrnlKey_Journal = 3 
                                AND CustVendId = J.CustVendRecNumber 
                                AND Reference = J.Reference 
                                AND MainAmount - AmountPaid <> 0
                            ) > 0";
                case CashFlowTransactionType.CustomerPayment:
                    return @"J.JrnlKey_Journal = 2 AND J.JrnlTypeEx <= 1 AND J.CustVendRecNumber > 0 AND J.TrxIsPrepay = 0 AND J.TrxIsPosted=1";
                case CashFlowTransactionType.MoneyIn:
                    // The sign of the row amount splits MoneyIn from MoneyOut. A row with Amount 0
                    // matches neither, and the amount check in GetWhereClause would drop it
                    // anyway.
                    return @"J.JrnlKey_Journal = 0 AND R.Amount > 0 AND J.TrxIsPosted=1";
                case CashFlowTransactionType.MoneyOut:
                    return @"J.JrnlKey_Journal = 0 AND R.Amount < 0 AND J.TrxIsPosted=1";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A row passes either because a saved CFT row holds a real date (not NULL and not the
        /// 0001-01-01 sentinel), or because the computed original date meets GetDateFilterCriteria.
        /// For the cash-movement types listed here, a saved date only counts when the original date
        /// is on or after FromDate. For the other types, a saved date is enough whatever the
        /// original date is.
        /// </summary>
        private string GetDateFilter(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.MoneyIn:
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.Payroll:
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.MoneyOut:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.CustomerPayment:
                    return @"(
                                (CFT.TransactionDate IS NOT NULL AND CFT.TransactionDate <> {d '0001-01-01'} 
                             AND " + GetOriginalTransactionDate(type, true) + @" >= " + this.ConvertDateToString(cashflowSettings.FromDate) + @" ) 
                             OR (" + GetOriginalTransactionDate(type, true) + @" " + GetDateFilterCriteria(type) + ")) ";
                default:
                    return @"(
                                (CFT.TransactionDate IS NOT NULL AND CFT.TransactionDate <> {d '0001-01-01'}) 
                             OR (" + GetOriginalTransactionDate(type, true) + @" " + GetDateFilterCriteria(type) + ")) ";
            }
        }

        /// <summary>
        /// Returns the comparison text that follows the date expression. Unless overdue items are
        /// included, invoices and purchases get a window that opens 30 days before FromDate. For
        /// example, a FromDate on the 31st of a 31-day month opens the window on the 1st. With
        /// overdue items included, only ToDate bounds them. The literals use the same unpadded {d
        /// 'Y-M-D'} shape as ConvertDateToString.
        /// </summary>
        private string GetDateFilterCriteria(CashFlowTransactionType type)
        {
            switch (type)
            {
                case CashFlowTransactionType.Invoice:
                    if (!cashflowSettings.Include30DaysOverdueInvoice)
                    {
                        DateTime dueDate = cashflowSettings.FromDate.AddDays(-30);
                        return @" BETWEEN {d '" + dueDate.Year.ToString() + "-" + dueDate.Month.ToString() + "-" + dueDate.Day.ToString() + @"'} AND {d '" + cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString() + @"'} ";
                    }
                    return " <= {d '" + cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString() + "'}";
                case CashFlowTransactionType.Purchase:
                    if (!cashflowSettings.Include30DaysOverduePurchase)
                    {
                        DateTime dueDate = cashflowSettings.FromDate.AddDays(-30);
                        return @" BETWEEN {d '" + dueDate.Year.ToString() + "-" + dueDate.Month.ToString() + "-" + dueDate.Day.ToString() + @"'} AND {d '" + cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString() + @"'} ";
                    }
                    return " <= {d '" + cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString() + "'}";
                case CashFlowTransactionType.Receipt:
                case CashFlowTransactionType.MoneyIn:
                case CashFlowTransactionType.CustomerDepositReceipt:
                case CashFlowTransactionType.VendorDepositReceipt:
                case CashFlowTransactionType.Quote:
                case CashFlowTransactionType.Proposal:
                case CashFlowTransactionType.Order:
                case CashFlowTransactionType.Payroll:
                case CashFlowTransactionType.Payment:
                case CashFlowTransactionType.MoneyOut:
                case CashFlowTransactionType.VendorDepositPayrollPayable:
                case CashFlowTransactionType.CustomerPayment:
                case CashFlowTransactionType.PurchaseOrder:
                    return @" BETWEEN {d '" + cashflowSettings.FromDate.Year.ToString() + "-" + cashflowSettings.FromDate.Month.ToString() + "-" + cashflowSettings.FromDate.Day.ToString() + "'} AND {d '" + cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString() + "'} ";
                // Credit memos and the deposit-linked types have no lower bound, so any date up to
                // ToDate qualifies.
                case CashFlowTransactionType.SaleCreditMemo:
                case CashFlowTransactionType.PurchaseCreditMemo:
                case CashFlowTransactionType.CustomerDepositPayment:
                case CashFlowTransactionType.VendorDepositPayment:
                case CashFlowTransactionType.CustomerDepositPayrollPayable:
                case CashFlowTransactionType.CustomerDepositCreditMemo:
                    return " <= {d '" + cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString() + "'}";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Matches a saved CashFlowTransaction C and its JrnlHdr J when the stored OriginalAmount
        /// or OriginalDate no longer equals what the journal now yields, limited to headers that
        /// pass this type's filter. Because the two TransactionTypeEx sides share the same headers,
        /// the first branch compares each side separately. With MainAmount 250 for
        /// CustomerDepositReceipt, a saved Ex 1 row survives with OriginalAmount 250 and a saved Ex
        /// 0 row with -250.
        /// </summary>
        private string GetDeleteFilter(CashFlowTransactionType type)
        {
            if (type == CashFlowTransactionType.CustomerDepositReceipt || type == CashFlowTransactionType.VendorDepositPayrollPayable)
            {
                return "(((C.OriginalAmount <> " + GetOriginalTransactionAmount(type) + " AND C.TransactionTypeEx = 1) " +
                    " OR (C.OriginalAmount <> -1 * " + GetOriginalTransactionAmount(type) + " AND C.TransactionTypeEx = 0) " +
                    " OR C.OriginalDate <> " + GetOriginalTransactionDate(type, false) + ") AND (" + GetTransactionFilter(type) + " )) ";
            }
            else
            {
                return @"((C.OriginalAmount <> " + GetOriginalTransactionAmount(type) + @" OR C.OriginalDate <> " + GetOriginalTransactionDate(type, false) + ") AND (" + GetTransactionFilter(type) + ")) ";
            }
        }

        /// <summary>
        /// Produces an ODBC date escape with month and day left unpadded, matching the inline
        /// literals built in GetDateFilterCriteria and GetCashAccountsQuery.
        /// </summary>
        private string ConvertDateToString(DateTime date)
        {
            return "{d '" + date.Year.ToString() + "-" + date.Month.ToString() + "-" + date.Day.ToString() + "'}";
        }
        #endregion

        #region Query definitions
        /// <summary>
        /// The pieces are joined without separators. This works because the FROM and WHERE
        /// fragments begin after a space that the previous fragment ends with.
        /// </summary>
        private string BuildQuery(CashFlowTransactionType type)
        {
            return this.GetSelectClause(type) + this.GetFromClause(type) + this.GetWhereClause(type);
        }

        /// <summary>
        /// Sums posted, unvoided headers in journals 1, 2 and 5 (JrnlTypeEx other than 4) from one
        /// year before FromDate to one year before ToDate. Journal 1 amounts keep their sign and
        /// the others are negated. Each sum is placed on the current EndDate of the period whose
        /// one-year-back window contains the header's date. HAVING drops groups that net to 0.
        /// </summary>
        private string GetHistoricalTransactionsQuery()
        {
            StringBuilder caseTransactions = new StringBuilder();
            caseTransactions.Append("CASE ");
            // For period i, a header dated between StartDate and EndDate shifted back one year is
            // reported on Periods[i].EndDate. A date that falls in no window gets NULL from the
            // CASE, which has no ELSE.
            for (int i = 0; i < cashflowSettings.Periods.Count; i++)
            {
                caseTransactions.Append(" WHEN TransactionDate BETWEEN " + this.ConvertDateToString(cashflowSettings.Periods[i].StartDate.AddYears(-1)) + " AND " + this.ConvertDateToString(cashflowSettings.Periods[i].EndDate.AddYears(-1)) + " THEN " + this.ConvertDateToString(cashflowSettings.Periods[i].EndDate));
            }
            caseTransactions.Append(" END ");
            StringBuilder query = new StringBuilder();
            // Constant columns give these rows the same names as the per-type transaction SELECT.
            // PostOrder -1 and a NULL guid mean the rows are tied to no journal header and no
            // saved row. The CASE text is repeated in GROUP BY so the grouping matches the output
            // date exactly.
            query.Append(@"SELECT    NULL AS CashFlowTransGuid, CAST(1 AS BIT) AS Include, -1 AS PostOrder, 0 AS RowNumber, 
                                            JrnlKey_Journal, 
                                            CASE WHEN JrnlKey_Journal = 1 THEN 0 ELSE 1 END AS JrnlTypeEx, 0 AS JrnlKey_Partner, 
                                            SUM(CASE WHEN JrnlKey_Journal = 1 THEN MainAmount ELSE MainAmount * -1 END) AS TransactionAmount, 'N/A' AS TransactionNumber, 
                                            " + caseTransactions.ToString() + @" AS TransactionDate, 0 AS GLAcntNumber, 0 AS IsBegBAL, 
                                            'N/A' AS TransactionID, 'N/A' AS Description, 
                                            SUM(CASE WHEN JrnlKey_Journal = 1 THEN MainAmount ELSE MainAmount * -1 END) AS OriginalAmount, 
                                            {d '0001-01-01'} AS OriginalTransactionDate, {d '0001-01-01'} AS JournalTransactionDate, 
                                            CASE WHEN JrnlKey_Journal = 1 THEN 2 WHEN JrnlKey_Journal = 2 THEN 13 ELSE 12 END AS TransactionType 
                                  FROM      JrnlHdr 
                                  WHERE     JrnlKey_Journal IN (1,2,5) AND TrxIsPosted = 1 AND JrnlTypeEx <> 4 AND TrxVoidedBy = 0
                                        AND TransactionDate BETWEEN " + this.ConvertDateToString(cashflowSettings.FromDate.AddYears(-1)) + " AND " + this.ConvertDateToString(cashflowSettings.ToDate.AddYears(-1)) + @" 
                                  GROUP BY  JrnlKey_Journal, " + caseTransactions.ToString() + " HAVING SUM(CASE WHEN JrnlKey_Journal = 1 THEN MainAmount ELSE MainAmount * -1 END) <> 0 ");
            return query.ToString();

        }

        /// <summary>
        /// Lists AccountType 0 Chart accounts with their saved CashFlowAccount settings, if any.
        /// OriginalBalance is the sum of the Balance0Net..Balance(Period-1)Net columns, plus posted
        /// header MainAmount on that GL account, plus posted journal-0 row amounts on it, both
        /// within FromDate..ToDate. The GROUP BY lists every non-aggregated column, including each
        /// BalanceNNet added by the loop.
        /// </summary>
        private string GetCashAccountsQuery()
        {
            StringBuilder query = new StringBuilder();
            StringBuilder groupBy = new StringBuilder();
            string startDate = cashflowSettings.FromDate.Year.ToString() + "-" + cashflowSettings.FromDate.Month.ToString() + "-" + cashflowSettings.FromDate.Day.ToString();
            string endDate = cashflowSettings.ToDate.Year.ToString() + "-" + cashflowSettings.ToDate.Month.ToString() + "-" + cashflowSettings.ToDate.Day.ToString();

            query.Append("SELECT CFA.CashFlowAccGuid, ");
            // Yields NULL for accounts with no saved CashFlowAccount row, because the LEFT JOIN
            // leaves CFA.bInclude NULL.
            query.Append(" CASE WHEN CFA.bInclude IS NOT NULL THEN CFA.bInclude ELSE NULL END AS Include, ");
            query.Append(" C.GLAcntNumber, C.AccountID, C.AccountDescription, CFA.BeginBalance, ");
            groupBy.Append("GROUP BY CFA.CashFlowAccGuid, C.GLAcntNumber, C.AccountID, C.AccountDescription, CFA.BeginBalance, CFA.bInclude, CFA.OriginalBalance, C.AccountIsInactive ");
            for (int i = 0; i < cashflowSettings.Period; i++)
            {
                query.Append(" Balance" + i.ToString() + "Net+");
                groupBy.Append(", Balance" + i.ToString() + "Net");

            }
            // With Period = 2, the loop leaves "Balance0Net+ Balance1Net+", and this call strips
            // the final plus. The call relies on Period being at least 1, so that the last
            // character really is a plus.
            query.Remove(query.Length - 1, 1);//remove the last "+"
            query.Append(" + COALESCE((SELECT Sum(J.MainAmount) FROM JrnlHdr J WHERE J.MainAmount IS NOT NULL AND J.TransactionDate BETWEEN {d '" + startDate + "'} AND {d '" + endDate + "'} AND J.GLAcntNumber = C.GLAcntNumber AND J.TrxIsPosted = 1),0) ");
            query.Append(" + COALESCE((SELECT Sum(R.Amount) FROM JrnlHdr J INNER JOIN JrnlRow R ON J.PostOrder = R.PostOrder WHERE R.Amount IS NOT NULL AND J.TransactionDate BETWEEN {d '" + startDate + "'} AND {d '" + endDate + "'} AND R.GLAcntNumber = C.GLAcntNumber AND J.TrxIsPosted = 1 AND J.JrnlKey_Journal = 0),0) ");
            query.Append(" AS OriginalBalance, CFA.OriginalBalance AS CFOriginalBalance, CAST(C.AccountIsInactive AS BIT) AS AccountIsInactive");
            query.Append(" FROM Chart C ");
            query.Append("   LEFT JOIN CashFlowAccount CFA ON CFA.AccountNumber = C.GLAcntNumber ");
            query.Append(" WHERE C.AccountType = 0 ");
            // Inactive accounts are dropped unless the settings ask for them.
            if (!cashflowSettings.UseInactiveAccount)
            {
                query.Append("  AND C.AccountIsInactive = 0 ");
            }
            query.Append(groupBy.ToString());
            // Adds saved CashFlowAccount rows with AccountNumber 0, taking their balances from the
            // saved row and marking them active. UNION also removes identical rows across the two
            // parts.
            query.Append(" UNION SELECT CashFlowAccGuid, CAST(bInclude AS BIT) AS Include, AccountNumber AS GLAcntNumber, AccountID, AccountDescr AS AccountDescription, BeginBalance, OriginalBalance AS OriginalBalance, OriginalBalance AS CFOriginalBalance, CAST(0 AS BIT) AS AccountIsInactive FROM CashFlowAccount WHERE AccountNumber = 0");

            return query.ToString();
        }

        /// <summary>
        /// Builds one DELETE for saved CashFlowTransaction rows that have drifted from their
        /// journal data. Header-level types are matched by PostOrder, which removes every saved row
        /// for that header, including rows of the other TransactionTypeEx. MoneyIn and MoneyOut are
        /// matched by guid through JrnlRow, so only the affected row goes. After deletion, the CFT
        /// LEFT JOIN returns NULL for those headers and the current journal values apply.
        /// </summary>
        private string GetUpdateTransactionQuery()
        {
            StringBuilder query = new StringBuilder();

            query.Append(@"DELETE FROM CashFlowTransaction 
                                    WHERE PostOrder IN ( 
                                            SELECT J.PostOrder 
                                            FROM CashFlowTransaction C 
                                                INNER JOIN JrnlHdr J ON C.PostOrder = J.PostOrder 
                                            WHERE ");
            foreach (CashFlowTransactionType type in Enum.GetValues(typeof(CashFlowTransactionType)))
            {
                switch (type)
                {
                    case CashFlowTransactionType.MoneyOut:
                    case CashFlowTransactionType.MoneyIn:
                        // MoneyIn and MoneyOut need the JrnlRow R join, so their filters go in the
                        // second, row-level subquery.
                        continue;
                    case CashFlowTransactionType.RemainingCash:
                    case CashFlowTransactionType.BeginningCash:
                        // RemainingCash and BeginningCash have no journal filter, so they add
                        // nothing to the DELETE.
                        continue;
                    default:
                        // Each of these four types reads headers that another kept type also
                        // selects. For example, CustomerDepositPayment and CustomerDepositReceipt
                        // both take posted journal-1 prepay headers. When that other filter
                        // matches, the PostOrder-based delete still removes their saved rows.
                        if (type != CashFlowTransactionType.CustomerDepositPayment && type != CashFlowTransactionType.VendorDepositPayment && type != CashFlowTransactionType.CustomerDepositCreditMemo && type != CashFlowTransactionType.CustomerDepositPayrollPayable)
                        {
                            query.Append(this.GetDeleteFilter(type) + " OR ");
                        }
                        break;
                }
            }
            // Invoice and other header-level types always reach the default branch, so at least
            // one filter plus a trailing " OR " is present to trim.
            query.Remove(query.Length - 4, 4);//remove the last " OR "
            query.Append(@") OR CashFlowTransGuid IN (
                                            SELECT C.CashFlowTransGuid
                                            FROM    JrnlHdr J
                                                INNER JOIN JrnlRow R ON J.PostOrder = R.PostOrder 
                                                INNER JOIN CashFlowTransaction C ON C.PostOrder = J.PostOrder AND C.RowNumber = R.RowNumber
                                            WHERE ");
            // Only the two row-level filters are OR-ed here. R is bound by the subquery's JrnlRow
            // join, and C is the saved row matched on both PostOrder and RowNumber.
            query.Append(this.GetDeleteFilter(CashFlowTransactionType.MoneyIn) + " OR ");
            query.Append(this.GetDeleteFilter(CashFlowTransactionType.MoneyOut));

            query.Append(")");
            return query.ToString();

        }

        // Remove outdated cash flow transactions. Applicable only to a benign situation when the query converts ADP into Due/Original Invoice Dates.
        private string GetDateTypeChangeDeleteModificationQuery()
        {
            // Deletes every saved row for any header that has a saved TransactionType 1 row with
            // amount exactly 0.001, a real date and PostOrder > 0, where that row's CashFlow has a
            // UseDueDate value that disagrees with the current setting. With ADP on, that means
            // UseDueDate other than 0, and with ADP off, other than 1.
            return @"DELETE FROM CashFlowTransaction WHERE PostOrder IN 
                        (SELECT T.PostOrder
                        FROM    CashFlow C 
	                        INNER JOIN CashFlowTransaction T ON C.CashFlowGuid = T.CashFlowGuid
                        WHERE   T.TransactionAmount = 0.001 
                                AND T.TransactionDate > {d '0001-01-01'}
                                AND T.TransactionType = 1
                                AND T.PostOrder > 0
	                            AND C.UseDueDate <> " + (cashflowSettings.UseAverageDayToPay ? "0" : "1") + ")";
        }

        // Reset the dates of the cash flow transactions matching the post order, except the newly added transactions.
        private string GetDateTypeChangeUpdateModificationQuery()
        {
            // Uses the same selection as the delete but for amounts other than 0.001, and resets
            // TransactionDate to the 0001-01-01 sentinel. The first branch of GetDateFilter then
            // no longer keeps these rows, so the computed original date decides again. Execute
            // runs this after the delete, so headers already removed there are not touched.
            return @"UPDATE CashFlowTransaction 
                        SET TransactionDate = {d '0001-01-01'}
                      WHERE PostOrder IN 
                        (SELECT T.PostOrder
                        FROM    CashFlow C 
	                        INNER JOIN CashFlowTransaction T ON C.CashFlowGuid = T.CashFlowGuid
                        WHERE   T.TransactionAmount <> 0.001 
                                AND T.TransactionDate > {d '0001-01-01'}
                                AND T.TransactionType = 1
                                AND T.PostOrder > 0
	                            AND C.UseDueDate <> " + (cashflowSettings.UseAverageDayToPay ? "0" : "1") + ")";
        }

        /// <summary>
        /// Runs the saved-only SELECT, then one SELECT per enabled type in a fixed order, filling
        /// each into the same DataSet with the same command object. On return, adapter holds the
        /// last adapter created. Unlike the UNION text of GetTransactionsQuery, no duplicate
        /// removal happens across the separate fills.
        /// </summary>
        private void FillTransactionsDataSet(ref DataSet result, ref IDbDataAdapter adapter, ref DbOperationContext dbOperation)
        {
            using (IDbCommand cmd = dbOperation.CreateCommand())
            {
                //load all the deleted transactions
                cmd.CommandText = @"SELECT    CashFlowTransGuid, bInclude AS Include, PostOrder, RowNumber, 
                                            TransactionType AS JrnlKey_Journal, TransactionTypeEx AS JrnlTypeEx, 0 AS JrnlKey_Partner, 
                                            TransactionAmount, TransactionNumber, TransactionDate, 0 AS GLAcntNumber, 0 AS IsBegBAL, 
                                            TransactionID, TransactionDescr AS Description, OriginalAmount, 
                                            TransactionDate AS OriginalTransactionDate, OriginalDate AS JournalTransactionDate, 
                                            0 AS TransactionType 
                                    FROM    CashFlowTransaction WHERE PostOrder = 0 ";
                // A new adapter is created after each CommandText change, so each fill runs the
                // text that was just assigned.
                adapter = dbOperation.CreateDataAdapter(cmd);
                dbOperation.FillDataAdapter(adapter, result);
                if (cashflowSettings.IncludeInvoice)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Invoice);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludePurchase)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Purchase);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludePayroll)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Payroll);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeSalesCreditMemo)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.SaleCreditMemo);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludePurchaseCreditMemo)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.PurchaseCreditMemo);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludePayment)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Payment);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeReceipt)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Receipt);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeMoneyInJournalEntry)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.MoneyIn);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeMoneyOutJournalEntry)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.MoneyOut);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeQuote)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Quote);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeProposal)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Proposal);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludeSalesOrder)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.Order);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                if (cashflowSettings.IncludePurchaseOrder)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.PurchaseOrder);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                // Both queries read posted journal-1 prepay headers. The first keeps only headers
                // with an unpaid journal-3 shadow and uses the TransactionTypeEx 0 saved rows,
                // while the second takes all such headers with the Ex 1 rows.
                if (cashflowSettings.IncludeCustomerPrepayment)
                {
                    //customer prepayment deposit
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.CustomerDepositPayment);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);

                    //customer prepayment
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.CustomerDepositReceipt);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                // The payment-side counterpart: posted journal-2 prepay headers, first those with
                // an unpaid journal-4 shadow (Ex 0), then all of them (Ex 1).
                if (cashflowSettings.IncludeVendorPrepayment)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.VendorDepositPayment);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.VendorDepositPayrollPayable);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                // Both types read journal-1 non-prepay headers that carry a CustVendRecNumber.
                // CustomerDepositCreditMemo additionally requires an open journal-4 shadow 2
                // header and a vendor named through CustVendRecNumber.
                if (cashflowSettings.IncludeVendorReceipt)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.CustomerDepositCreditMemo);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);

                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.VendorDepositReceipt);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
                // Both types read journal-2 non-prepay headers that carry a CustVendRecNumber.
                // CustomerDepositPayrollPayable additionally requires an open journal-3 shadow 2
                // header, and CustomerPayment uses the TransactionTypeEx 1 saved rows.
                if (cashflowSettings.IncludeCustomerPayment)
                {
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.CustomerDepositPayrollPayable);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                    cmd.CommandText = this.BuildQuery(CashFlowTransactionType.CustomerPayment);
                    adapter = dbOperation.CreateDataAdapter(cmd);
                    dbOperation.FillDataAdapter(adapter, result);
                }
            }
        }

        /// <summary>
        /// Produces the same set of SELECTs as FillTransactionsDataSet, in the same order, but
        /// joined with UNION into one statement, so the two methods must be kept in step. UNION
        /// needs the same column count and compatible types by position, and it removes duplicate
        /// rows across the parts.
        /// </summary>
        private string GetTransactionsQuery()
        {
            StringBuilder query = new StringBuilder();

            //load all the deleted transactions
            query.Append(@"SELECT    CashFlowTransGuid, bInclude AS Include, PostOrder, RowNumber, 
                                            TransactionType AS JrnlKey_Journal, TransactionTypeEx AS JrnlTypeEx, 0 AS JrnlKey_Partner, 
                                            TransactionAmount, TransactionNumber, TransactionDate, 0 AS GLAcntNumber, 0 AS IsBegBAL, 
                                            TransactionID, TransactionDescr AS Description, OriginalAmount, 
                                            TransactionDate AS OriginalTransactionDate, OriginalDate AS JournalTransactionDate, 
                                            0 AS TransactionType 
                                    FROM    CashFlowTransaction WHERE PostOrder = 0 ");

            if (cashflowSettings.IncludeInvoice)
            {

                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Invoice));
            }
            if (cashflowSettings.IncludePurchase)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Purchase));
            }
            if (cashflowSettings.IncludePayroll)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Payroll));
            }
            if (cashflowSettings.IncludeSalesCreditMemo)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.SaleCreditMemo));
            }
            if (cashflowSettings.IncludePurchaseCreditMemo)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.PurchaseCreditMemo));
            }
            if (cashflowSettings.IncludePayment)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Payment));
            }
            if (cashflowSettings.IncludeReceipt)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Receipt));
            }
            if (cashflowSettings.IncludeMoneyInJournalEntry)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.MoneyIn));
            }
            if (cashflowSettings.IncludeMoneyOutJournalEntry)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.MoneyOut));
            }
            if (cashflowSettings.IncludeQuote)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Quote));
            }
            if (cashflowSettings.IncludeProposal)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Proposal));
            }
            if (cashflowSettings.IncludeSalesOrder)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.Order));
            }
            if (cashflowSettings.IncludePurchaseOrder)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.PurchaseOrder));
            }
            if (cashflowSettings.IncludeCustomerPrepayment)
            {
                //customer prepayment deposit
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.CustomerDepositPayment));
                //customer prepayment
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.CustomerDepositReceipt));

            }
            if (cashflowSettings.IncludeVendorPrepayment)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.VendorDepositPayment));
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.VendorDepositPayrollPayable));
            }
            if (cashflowSettings.IncludeVendorReceipt)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.CustomerDepositCreditMemo));

                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.VendorDepositReceipt));

            }
            if (cashflowSettings.IncludeCustomerPayment)
            {
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.CustomerDepositPayrollPayable));
                query.Append(" UNION " + this.BuildQuery(CashFlowTransactionType.CustomerPayment));
            }
            return query.ToString();
        }
        #endregion

        /// <summary>
        /// Runs one query kind and returns its DataSet. When no context is passed, one is taken
        /// from DbManager.Instance. The context is opened here and closed in finally, so a
        /// caller-supplied context is closed too. A QueryType with no case here returns an empty
        /// DataSet.
        /// </summary>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            cashflowSettings = settings as CashFlowQuerySettings;
            if (dbOperation == null)
            {
                dbOperation = DbManager.Instance.GetOperationContext(false);
            }
            try
            {
                dbOperation.Open();
                using (IDbCommand cmd = dbOperation.CreateCommand())
                {
                    IDbDataAdapter adapter = null;
                    DataSet result = new DataSet();

                    switch (cashflowSettings.QueryType)
                    {
                        case CashFlowQuerySettings.CashFlowQueryType.CashAccounts:
                            // The cash accounts query needs no prior writes, so a single fill is
                            // enough.
                            cmd.CommandText = this.GetCashAccountsQuery();
                            adapter = dbOperation.CreateDataAdapter(cmd);
                            dbOperation.FillDataAdapter(adapter, result);
                            break;
                        case CashFlowQuerySettings.CashFlowQueryType.Transactions:
                            
                            // Since we need to update the 'due' cash flow transaction dates into the ADP dates, we need to turn off the use of ADP.
                            bool useAverageDayToPaySetting = cashflowSettings.UseAverageDayToPay;
                            // With the flag off, GetOriginalTransactionDate(Invoice, false) yields
                            // plain J.DateDue. The delete filter then compares saved OriginalDate
                            // against the due date. The flag is restored before the two date-type
                            // queries, which read it to choose their UseDueDate value.
                            cashflowSettings.UseAverageDayToPay = false;
                            cmd.CommandText = this.GetUpdateTransactionQuery();
                            cmd.ExecuteNonQuery();
                            cashflowSettings.UseAverageDayToPay = useAverageDayToPaySetting;

                            // Remove the transactions whose dates are indicated to be the first of the periods.
                            cmd.CommandText = this.GetDateTypeChangeDeleteModificationQuery();
                            // Must run before the update. Headers that hold a 0.001 row are
                            // removed here, so the update's subquery no longer sees them.
                            cmd.ExecuteNonQuery();

                            // Update the first of period dates into due dates.
                            cmd.CommandText = this.GetDateTypeChangeUpdateModificationQuery();
                            cmd.ExecuteNonQuery();

                            // Reads the table only after the delete, date-type delete and reset
                            // have run, so the CFT joins see the cleaned saved rows.
                            this.FillTransactionsDataSet(ref result, ref adapter, ref dbOperation);
                            break;
                        case CashFlowQuerySettings.CashFlowQueryType.HistoricalTransactions:
                            // The historical query reads only JrnlHdr, so it involves no saved
                            // rows and no prior writes.
                            cmd.CommandText = this.GetHistoricalTransactionsQuery();
                            adapter = dbOperation.CreateDataAdapter(cmd);
                            dbOperation.FillDataAdapter(adapter, result);
                            break;
                    }


                    return result;

                }


            }
            finally
            {
                // Runs on both normal return and exceptions, so the context is always closed
                // before Execute exits.
                dbOperation.Close();
            }


        }
    }
}
