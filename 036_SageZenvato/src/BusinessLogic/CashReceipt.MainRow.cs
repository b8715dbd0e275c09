// CashReceipt.UsesMainRow: a receipt's row 0 is its main (cash account) row, as the domain layer (107) and the
// company queries (050: JrnlRow.RowNumber = 0) take it.
namespace Sage.Zenvato.BusinessLogic
{
    public partial class CashReceipt
    {
        public override bool UsesMainRow
        {
            get { return true; }
        }
    }
}
