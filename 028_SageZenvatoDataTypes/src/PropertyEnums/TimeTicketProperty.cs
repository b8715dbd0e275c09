/*
 * Names each time ticket property as an integer-backed enum value. The 40 members without
 * initializers take 0 to 39 in declaration order, and the explicit values continue from 40 to 42,
 * so no two names share a value except the GUID alias.
 */
using System;

namespace Sage.Zenvato.DataTypes.PropertyEnums
{
    /// <summary>
    /// Enumeration of time ticket object properties.
    /// </summary>
    [Serializable]
    public enum TimeTicketProperty
    {
        ActLineItemIdent,
        AlreadyUsedInPayroll,
        AlreadyUsedInSales,
        BillAmount,
        BillRateUnitPrice,
        BillStatus,
        BillType,
        CharMemo,
        CustJobAdmSel,
        CustomerRecordNumber,
        DurationUnitQty,
        EmpReimbursable,
        EmpVendRecordNumber,
        EmpVendSel,
        Guid,
        InternalMemo,
        JobPhaseCostCode_CostCodeNumber,
        JobPhaseCostCode_PhaseNumber,
        JobPhaseCostCode_JobNumber,
        PayLevel,
        Period,
        Revision,
        TicketDate,
        TicketNumber,
        Tickettype,
        BreakTime_Hours,
        BreakTime_Minutes,
        BreakTime_Seconds,
        DurationTime_Hours,
        DurationTime_Minutes,
        DurationTime_Seconds,
        EndTime_AMorPM,
        EndTime_Hours,
        EndTime_Minutes,
        EndTime_Seconds,
        StartTime_AMorPM,
        StartTime_Hours,
        StartTime_Minutes,
        StartTime_Seconds,
        TimedDuration,
        // Members the callers in 050 use; their values follow the highest above.
        CostCodeRecordNumber = 40,
        /// <summary>
        /// GUID is a second name for Guid's value 14, so both compare equal and parse to the same
        /// value, while ToString on 14 may print either name.
        /// </summary>
        GUID = Guid,
        PhaseNumber = 41,
        ProjectRecordNumber = 42,
    }
}
