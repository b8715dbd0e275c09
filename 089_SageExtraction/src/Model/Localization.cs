using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Country, province (as "CC-PP") and locale of a company or business.
    /// </summary>
    [DataContract]
    public class Localization
    {
        public Localization(object country = default(object), object provinceCode = default(object), object locale = default(object))
        {
            Country = country;
            ProvinceCode = provinceCode;
            Locale = locale;
        }

        [DataMember(Name="country", EmitDefaultValue=false)]
        public object Country { get; set; }

        [DataMember(Name="province_code", EmitDefaultValue=false)]
        public object ProvinceCode { get; set; }

        [DataMember(Name="locale", EmitDefaultValue=false)]
        public object Locale { get; set; }
    }
}
