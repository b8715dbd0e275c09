using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// A company (client) of the extraction service, as created or updated.
    /// </summary>
    [DataContract]
    public class CompanyEvent
    {
        public CompanyEvent(object name = default(object), object uniqueId = default(object), object createdAt = default(object), object legalName = default(object), object isActive = default(object), object officialRef = default(object), object officialTaxRef = default(object), Localization localization = default(Localization), object emails = default(object), object urls = default(object), object addresses = default(object), object phoneNumbers = default(object), object sourceModifiedAt = default(object), object source = default(object), object companySku = default(object), object parentId = default(object), CompanyPreferences preferences = default(CompanyPreferences), object otherIds = default(object), object isTestClient = default(object))
        {
            Name = name;
            UniqueId = uniqueId;
            CreatedAt = createdAt;
            LegalName = legalName;
            IsActive = isActive;
            OfficialRef = officialRef;
            OfficialTaxRef = officialTaxRef;
            Localization = localization;
            Emails = emails;
            Urls = urls;
            Addresses = addresses;
            PhoneNumbers = phoneNumbers;
            SourceModifiedAt = sourceModifiedAt;
            Source = source;
            CompanySku = companySku;
            ParentId = parentId;
            Preferences = preferences;
            OtherIds = otherIds;
            IsTestClient = isTestClient;
        }

        [DataMember(Name="name", EmitDefaultValue=false)]
        public object Name { get; set; }

        [DataMember(Name="unique_id", EmitDefaultValue=false)]
        public object UniqueId { get; set; }

        [DataMember(Name="created_at", EmitDefaultValue=false)]
        public object CreatedAt { get; set; }

        [DataMember(Name="legal_name", EmitDefaultValue=false)]
        public object LegalName { get; set; }

        [DataMember(Name="is_active", EmitDefaultValue=false)]
        public object IsActive { get; set; }

        [DataMember(Name="official_ref", EmitDefaultValue=false)]
        public object OfficialRef { get; set; }

        [DataMember(Name="official_tax_ref", EmitDefaultValue=false)]
        public object OfficialTaxRef { get; set; }

        [DataMember(Name="localization", EmitDefaultValue=false)]
        public Localization Localization { get; set; }

        [DataMember(Name="emails", EmitDefaultValue=false)]
        public object Emails { get; set; }

        [DataMember(Name="urls", EmitDefaultValue=false)]
        public object Urls { get; set; }

        [DataMember(Name="addresses", EmitDefaultValue=false)]
        public object Addresses { get; set; }

        [DataMember(Name="phone_numbers", EmitDefaultValue=false)]
        public object PhoneNumbers { get; set; }

        [DataMember(Name="source_modified_at", EmitDefaultValue=false)]
        public object SourceModifiedAt { get; set; }

        [DataMember(Name="source", EmitDefaultValue=false)]
        public object Source { get; set; }

        [DataMember(Name="company_sku", EmitDefaultValue=false)]
        public object CompanySku { get; set; }

        [DataMember(Name="parent_id", EmitDefaultValue=false)]
        public object ParentId { get; set; }

        [DataMember(Name="preferences", EmitDefaultValue=false)]
        public CompanyPreferences Preferences { get; set; }

        [DataMember(Name="other_ids", EmitDefaultValue=false)]
        public object OtherIds { get; set; }

        [DataMember(Name="is_test_client", EmitDefaultValue=false)]
        public object IsTestClient { get; set; }
    }
}
