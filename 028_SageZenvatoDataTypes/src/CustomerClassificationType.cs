/*
 * NumberOfCustomerClassifications counts the three non-Unknown classes and shares value 3 with
 * Occasional.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum CustomerClassificationType
    {
        UnknownCustomerClass = 0x0,
        WholeSale = 0x1,
        Occasional = 0x3,
        Retail = 0x4,
        NumberOfCustomerClassifications = 3,
    }
}
