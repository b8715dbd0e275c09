/*
 * Names the kinds of record that another record can be linked to.
 */
namespace Sage.Zenvato.Common
{
    public enum RelatedRecordType
    {
        /// <summary>
        /// None is first and is 0, so an unset value reads as None. The values follow the order of
        /// the members, so inserting a member renumbers every member after it.
        /// </summary>
        None,
        Transaction,
        TransactionDetail,
        Sale,
        Quote,
        SalesOrder,
        Proposal,
        CustomerCreditMemo,
        Receipt,
        Payroll,
        JobEst,
        Ticket,
        Event,
        Customer,
        Vendor,
        Employee,
        WorkTicket,
        Inventory,
        Job,
        SalesTaxAuthority,
        AssemblyTrxWithEmployee,
        Address,
        Address_RTNCustomer,
        SalesTaxCode,
        EmployeeSupervisor,
        EmployeeReviewer
    }
}
