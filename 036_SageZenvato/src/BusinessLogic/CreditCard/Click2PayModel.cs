using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.CreditCard
{
    /// <summary>
    /// Click To Pay through the card processor (TORDALOR): whether the company holds the processor's
    /// merchant keys, and the pay-now link of one invoice.
    /// </summary>
    public class Click2PayModel
    {
        private Click2PayModel(Guid reference)
        {
            Reference = reference;
        }

        /// <summary>The invoice the link is for.</summary>
        public Guid Reference { get; private set; }

        /// <summary>True when the receivables defaults hold both the merchant ID and the merchant key.</summary>
        public static bool HasValidTORDALORKeys()
        {
            MerchantInfoType merchant = ARDefaults.Instance.MerchantInfo;
            return !string.IsNullOrEmpty(merchant.Id?.Trim()) && !string.IsNullOrEmpty(merchant.Key?.Trim());
        }

        public static Click2PayModel Load(Guid reference)
        {
            return new Click2PayModel(reference);
        }

        /// <summary>
        /// The pay-now link is made by the card processor's payment service, which this build cannot
        /// reach (a payment service: no stand-in makes links), so no link is given.
        /// </summary>
        public string GenerateLink()
        {
            return string.Empty;
        }
    }
}
