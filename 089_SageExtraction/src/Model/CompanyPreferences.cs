using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Accounting preferences of a company.
    /// </summary>
    [DataContract]
    public class CompanyPreferences
    {
        public CompanyPreferences(object baseCurrency = default(object), VatPeriodFrequency? vatPeriodFrequency = default(VatPeriodFrequency?), object dateFormat = default(object), object defaultPaymentTerm = default(object))
        {
            BaseCurrency = baseCurrency;
            VatPeriodFrequency = vatPeriodFrequency;
            DateFormat = dateFormat;
            DefaultPaymentTerm = defaultPaymentTerm;
        }

        [DataMember(Name="base_currency", EmitDefaultValue=false)]
        public object BaseCurrency { get; set; }

        [DataMember(Name="vat_period_frequency", EmitDefaultValue=false)]
        public VatPeriodFrequency? VatPeriodFrequency { get; set; }

        [DataMember(Name="date_format", EmitDefaultValue=false)]
        public object DateFormat { get; set; }

        [DataMember(Name="default_payment_term", EmitDefaultValue=false)]
        public object DefaultPaymentTerm { get; set; }
    }
}
