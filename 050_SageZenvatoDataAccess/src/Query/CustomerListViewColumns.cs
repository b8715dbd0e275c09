/*
 * Names the customer list view columns; CustomerType's value is spelled Customer_Type.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public static class CustomerListViewColumns
    {
        public static readonly string CustomerID = "CustomerID";
        public static readonly string CustomerType = "Customer_Type";
        public static readonly string Balance = "Balance";
    }
}
