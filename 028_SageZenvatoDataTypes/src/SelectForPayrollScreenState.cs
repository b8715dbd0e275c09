using System;

namespace Sage.Zenvato.DataTypes
{
    public class SelectForPayrollScreenState
    {
        public SelectForPayrollScreenState()
        {
            FilterState = new SelectForPayrollFilterOptions();
        }
        public void Clear()
        {
            FilterState.Clear();
            CheckDate = FilterState.PayEndDate;
            CashAccountRecordNumber = 0;
            LastSaved = null;
        }

        public SelectForPayrollFilterOptions FilterState { get; private set; }
        public DateTime CheckDate { get; set; }
        public int CashAccountRecordNumber { get; set; }
        public DateTime? LastSaved { get; set; }
    }
}
