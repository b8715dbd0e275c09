using System;
using System.Linq;
using Newtonsoft.Json;

namespace Sage.Zenvato.BelviVan.DataTypes
{
    /// <summary>A tax rate of the service (uploaded from a local sales tax code, or mapped to one).</summary>
    public class BelviVanTaxRate
    {
        [JsonProperty(BelviVanResourceTokens.KEYGUID)]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("agency")]
        public string Agency { get; set; }

        [JsonProperty("percentage")]
        public decimal Percentage { get; set; }

        [JsonProperty("is_visible")]
        public bool IsVisible { get; set; }

        [JsonProperty("is_combined_rate")]
        public bool IsCombinedRate { get; set; }

        [JsonProperty("is_exempt")]
        public bool IsExempt { get; set; }

        /// <summary>The mapping dialogs' combo box shows the name.</summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>One rate of a document line's tax breakdown (TaxBreakdownContractResolver).</summary>
    public class BelviVanTaxRateBreakdownItem
    {
        public string Name { get; set; }

        public decimal Percentage { get; set; }

        /// <summary>
        /// A line's tax rate is exempt when it has no rate, or when its breakdown charges no
        /// percentage at all.
        /// </summary>
        public static bool IsTaxExempt(Guid taxRateId, BelviVanTaxRateBreakdownItem[] breakdown)
        {
            return taxRateId == Guid.Empty || breakdown == null || breakdown.All(item => item == null || item.Percentage == 0);
        }
    }

    /// <summary>One allocation of a downloaded receipt (ReceiptDetailContractResolver).</summary>
    public class BelviVanReceiptDetail
    {
        public decimal AmountPaid { get; set; }

        public Guid InvoiceGuid { get; set; }

        public decimal Discount { get; set; }
    }

    /// <summary>
    /// A local sales tax code paired with the service tax rate it maps to (the set-up controller's
    /// TaxCodeMapping list; nothing fills it yet).
    /// </summary>
    public class BelviVanTaxDataMapping
    {
    }
}
