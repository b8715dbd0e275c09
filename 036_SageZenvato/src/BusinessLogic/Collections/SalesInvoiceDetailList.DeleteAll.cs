namespace Sage.Zenvato.BusinessLogic.Collections
{
    public partial class SalesInvoiceDetailList
    {
        /// <summary>
        /// Deletes every line (saved lines are marked for deletion on the next save), so a
        /// downloaded invoice can be given its lines again (012).
        /// </summary>
        public void DeleteAll()
        {
            for (int index = Count - 1; index >= 0; index--)
            {
                Delete(this[index]);
            }
        }
    }
}
