/*
 * Confirmation kinds run from 0 to 4, and NumberOfConfirmationTypes is 5, one past the last.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum DeliveryConfirmationType
    {
        NoConfirmation = 0x0,
        Confirmation = 0x1,
        SignatureRequired = 0x2,
        AdultSignatureRequired = 0x3,
        VerbalConfirmation = 0x4,
        NumberOfConfirmationTypes = 5,
    }
}
