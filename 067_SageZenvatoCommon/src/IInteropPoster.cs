using System;
using System.Diagnostics.CodeAnalysis;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// This interface provides access to the costing context from interop to handle the pieces
    /// that constitute interop/managed efforts in costing
    /// </summary>
    public interface IInteropCostingContext
    {
        void Startup();
        void Shutdown();
        /// <summary>
        /// Date-based costing operations on one item, identified by record number.
        /// </summary>
        void UncostItemForDate(int itemRecNum, DateTime date);
        /// <summary>
        /// rowNumber is unsigned, so negative rows cannot be passed.
        /// </summary>
        void UpdateTagForDistribution(int postOrder, int itemRecNum, uint rowNumber, bool CashBasis, bool posting);
        void PrepareToRecost(int itemRecNum, int postorder, DateTime date);
        void Recost(int itemRecNum, DateTime date);
        decimal GetInvAdjCost(int PostOrder, int Index);
    }

    /// <summary>
    /// Provides the API for performing account posting and update
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815", Justification = "May contain instance data in future.")]
    public interface IInteropPostAccountHandler
    {
        /// <summary>
        /// Post an amount to a given account and period
        /// </summary>
        /// <param name="account">A valid GL account</param>
        /// <param name="period">A valid period (1-15)</param>
        /// <param name="amount">A non-zero amount</param>
        /// <param name="posting">False during journal reversals</param>
        void Post(int account, int period, decimal amount, bool posting);
        
        /// <summary>
        /// Update account balances (single-threaded operation, call only once)
        /// </summary>
        /// <returns>An OLE HR error code</returns>
        int Update();
    }

    /// <summary>
    /// Provides the API for performing entity alarm tracking
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815", Justification = "May contain instance data in future.")]
    public interface IInteropPostAlarmsHandler
    {
        /// <summary>
        /// Checks computed customer balance against maximum balance and sets alarm accordingly
        /// </summary>
        /// <param name="customerRecordNumber">A valid cusomter record number</param>
        void AdjustCustomerAlarm (Int32 customerRecordNumber);

        /// <summary>
        /// Checks computed vendor balance against maximum balance and sets alarm accordingly
        /// </summary>
        /// <param name="vendorRecordNumber">A valid vendor record number</param>
        void AdjustVendorAlarm (Int32 vendorRecordNumber);

        /// <summary>
        /// Checks computed GL account balance against minimum balance and maximum balance, and sets alarm accordingly
        /// </summary>
        /// <param name="GLAccountNumber">A valid GL account</param>
        void AdjustGLAlarm (Int32 GLAccountNumber);

        /// <summary>
        /// Checks computed employee balance against maximum balance and sets alarm accordingly
        /// </summary>
        /// <param name="employeeRecordNumber">A valid employee record number</param>
        void AdjustEmployeeAlarm (Int32 employeeRecordNumber);

        /// <summary>
        /// Checks computed item values and sets alarm accordingly
        /// </summary>
        /// <param name="itemRecordNumber">A valid item record number</param>
        void AdjustItemAlarm (Int32 itemRecordNumber);

    }

    /// <summary>
    /// Provides a wrapper around a native/managed posting context to provide a reusable way to perform
    /// account and alarm handling and posting to native/managed systems consistently
    /// </summary>
    public interface IInteropPoster : IInteropCaller
    {
        /// <summary>
        /// Handlers exposed by the poster. Callers get them after IInteropCaller.Initialize.
        /// </summary>
        IInteropPostAccountHandler PostAccountHandler { get; }
        IInteropPostAlarmsHandler PostAlarmsHandler { get; }
        IInteropCostingContext CostingContext { get; }
    }
}
