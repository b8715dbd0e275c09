/*
 * Holds string column names for the vendor list; VendorListViewMap passes every one except
 * VendorIdFilter as an output column name to AddSchemaMap.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public static class VendorListViewColumns
    {
        public static readonly string VendorID = "VendorID";
        public static readonly string VendorName = "VendorName";
        public static readonly string Contact = "Contact";
        public static readonly string PhoneNumber = "PhoneNumber";
        public static readonly string VendorType = "VendorType";
        /// <summary>
        /// AccountNo's value is OurAccountWithThem, matching the source column rather than the
        /// field name.
        /// </summary>
        public static readonly string AccountNo = "OurAccountWithThem";
        public static readonly string TypeOf1099 = "TypeOf1099";
        public static readonly string PurchaseRepName = "PurchaseRepName";        
        public static readonly string TaxId = "TaxId";
        /// <summary>
        /// Unlike the bare names around it, VendorIdFilter carries the alias V used by the vendor
        /// FROM templates.
        /// </summary>
        public static readonly string VendorIdFilter = "V.VendorID";
        public static readonly string Balance = "Balance";
        public static readonly string AccountID = "AccountID";
        public static readonly string WebAddress = "WebAddress";
        public static readonly string ShipViaCode = "ShipViaCode";
        public static readonly string CreditTerms = "CreditTerms";
        public static readonly string VendorSince = "VendorSince";
    }
}
