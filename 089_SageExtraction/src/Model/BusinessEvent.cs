using System.Runtime.Serialization;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// A business (vendor) of a customer, as created or updated.
    /// </summary>
    [DataContract]
    public class BusinessEvent
    {
        public BusinessEvent(object name = default(object), object uniqueId = default(object), object createdAt = default(object), object legalName = default(object), object isActive = default(object), object officialRef = default(object), object officialTaxRef = default(object), object localization = default(object), object emails = default(object), object urls = default(object), object addresses = default(object), object phoneNumbers = default(object), object updatedAt = default(object), object parentId = default(object), BusinessType? type = default(BusinessType?), object filePath = default(object), object preferences = default(object))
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
            UpdatedAt = updatedAt;
            ParentId = parentId;
            Type = type;
            FilePath = filePath;
            Preferences = preferences;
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
        public object Localization { get; set; }

        [DataMember(Name="emails", EmitDefaultValue=false)]
        public object Emails { get; set; }

        [DataMember(Name="urls", EmitDefaultValue=false)]
        public object Urls { get; set; }

        [DataMember(Name="addresses", EmitDefaultValue=false)]
        public object Addresses { get; set; }

        [DataMember(Name="phone_numbers", EmitDefaultValue=false)]
        public object PhoneNumbers { get; set; }

        [DataMember(Name="updated_at", EmitDefaultValue=false)]
        public object UpdatedAt { get; set; }

        [DataMember(Name="parent_id", EmitDefaultValue=false)]
        public object ParentId { get; set; }

        [DataMember(Name="type", EmitDefaultValue=false)]
        public BusinessType? Type { get; set; }

        [DataMember(Name="file_path", EmitDefaultValue=false)]
        public object FilePath { get; set; }

        [DataMember(Name="preferences", EmitDefaultValue=false)]
        public object Preferences { get; set; }
    }
}
