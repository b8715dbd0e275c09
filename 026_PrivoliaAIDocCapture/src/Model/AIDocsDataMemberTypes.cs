using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Privolia.AIDocCapture.Model
{
    /// <summary>
    /// Defines default payment terms in AIDoc Model.
    /// </summary>
    public class AIDoc_DefaultPaymentTerm
    {
        /// <summary>
        /// Payment term type
        /// </summary>
        [JsonProperty("term_type")]
        [DataMember(Name = "term_type", EmitDefaultValue = false)]
        public string TermType { get; set; }

        /// <summary>
        /// Payment term value
        /// </summary>
        [JsonProperty("term_value")]
        [DataMember(Name = "term_value", EmitDefaultValue = false)]
        public string TermValue { get; set; }
    }

    /// <summary>
    /// Defines company's localization data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Localization
    {
        /// <summary>
        /// Country in which company is located
        /// </summary>
        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        /// <summary>
        /// Province in which company is located
        /// </summary>
        [JsonProperty("province_code")]
        [DataMember(Name = "province_code", EmitDefaultValue = false)]
        public string ProvinceCode { get; set; }

        /// <summary>
        /// Local language
        /// </summary>
        [JsonProperty("locale")]
        [DataMember(Name = "locale", EmitDefaultValue = false)]
        public string Locale { get; set; }
    }

    /// <summary>
    /// Defines company's other identifiers fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_OtherIdentifiers
    {
        /// <summary>
        /// Salesforce Organization Id
        /// </summary>
        [JsonProperty("sf_org_id")]
        [DataMember(Name = "sf_org_id", EmitDefaultValue = false)]
        public string SFOrgId { get; set; }

        /// <summary>
        /// Organization Id
        /// </summary>
        [JsonProperty("org_id")]
        [DataMember(Name = "org_id", EmitDefaultValue = false)]
        public string OrgId { get; set; }

        /// <summary>
        /// Organization Tenant Id
        /// </summary>
        [JsonProperty("org_id_tenant_id")]
        [DataMember(Name = "org_id_tenant_id", EmitDefaultValue = false)]
        public string OrgTenantId { get; set; }

        /// <summary>
        /// Network Id
        /// </summary>
        [JsonProperty("sage_network_id")]
        [DataMember(Name = "sage_network_id", EmitDefaultValue = false)]
        public string SageNetworkId { get; set; }
    }

    /// <summary>
    /// Defines company's preferences data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Preferences
    {
        /// <summary>
        /// Default currency
        /// </summary>
        [JsonProperty("base_currency")]
        [DataMember(Name = "base_currency", EmitDefaultValue = false)]
        public string BaseCurrency { get; set; }

        /// <summary>
        /// VAT period frequency
        /// </summary>
        [JsonProperty("vat_period_frequency")]
        [DataMember(Name = "vat_period_frequency", EmitDefaultValue = false)]
        public string VatPeriodFrequency { get; set; }

        /// <summary>
        /// Default date format
        /// </summary>
        [JsonProperty("date_format")]
        [DataMember(Name = "date_format", EmitDefaultValue = false)]
        public string DateFormat { get; set; }

        /// <summary>
        /// Default payment terms
        /// </summary>
        [JsonProperty("default_payment_term")]
        [DataMember(Name = "default_payment_term", EmitDefaultValue = false)]
        public AIDoc_DefaultPaymentTerm DefaultPaymentTerm { get; set; }

    }

    /// <summary>
    /// Defines company's address data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Address
    {
        /// <summary>
        /// Address lines
        /// </summary>
        [JsonProperty("lines")]
        [DataMember(Name = "lines", EmitDefaultValue = false)]
        public List<string> Lines { get; set; }

        /// <summary>
        /// Contact name
        /// </summary>
        [JsonProperty("contact_name")]
        [DataMember(Name = "contact_name", EmitDefaultValue = false)]
        public string ContactName { get; set; }

        /// <summary>
        /// Postal code
        /// </summary>
        [JsonProperty("postal_code")]
        [DataMember(Name = "postal_code", EmitDefaultValue = false)]
        public string PostalCode { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        /// <summary>
        /// Country code
        /// </summary>
        [JsonProperty("country_code")]
        [DataMember(Name = "country_code", EmitDefaultValue = false)]
        public string CountryCode { get; set; }

        /// <summary>
        /// City
        /// </summary>
        [JsonProperty("city")]
        [DataMember(Name = "city", EmitDefaultValue = false)]
        public string City { get; set; }

        /// <summary>
        /// Province
        /// </summary>
        [JsonProperty("province")]
        [DataMember(Name = "province", EmitDefaultValue = false)]
        public string Province { get; set; }

        /// <summary>
        /// Province code
        /// </summary>
        [JsonProperty("province_code")]
        [DataMember(Name = "province_code", EmitDefaultValue = false)]
        public string ProvinceCode { get; set; }
    }

    /// <summary>
    /// Defines company data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Company
    {
        /// <summary>
        /// Company name
        /// </summary>
        [JsonProperty("name")]
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Company unique Id
        /// </summary>
        [JsonProperty("unique_id")]
        [DataMember(Name = "unique_id", EmitDefaultValue = false)]
        public string UniqueId { get; set; }

        /// <summary>
        /// Creation date of company.
        /// </summary>
        [JsonProperty("created_at")]
        [DataMember(Name = "created_at", EmitDefaultValue = false)]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Company legal name
        /// </summary>
        [JsonProperty("legal_name")]
        [DataMember(Name = "legal_name", EmitDefaultValue = false)]
        public string LegalName { get; set; }

        /// <summary>
        /// Is company currently active
        /// </summary>
        [JsonProperty("is_active")]
        [DataMember(Name = "is_active", EmitDefaultValue = false)]
        public bool IsActive { get; set; }
        
        /// <summary>
        /// Official business number for the company
        /// </summary>
        [JsonProperty("official_ref")]
        [DataMember(Name = "official_ref", EmitDefaultValue = false)]
        public string OfficialRef { get; set; }
        /// <summary>
        /// Official tax number for the company
        /// </summary>
        [JsonProperty("official_tax_ref")]
        [DataMember(Name = "official_tax_ref", EmitDefaultValue = false)]
        public string OfficialTaxRef { get; set; }

        /// <summary>
        /// Company's location by country and province
        /// </summary>
        [JsonProperty("localization")]
        [DataMember(Name = "localization", EmitDefaultValue = false)]
        public AIDoc_Localization Localization { get; set; }

        /// <summary>
        /// Hold list of emails.
        /// </summary>
        [JsonProperty("emails")]
        [DataMember(Name = "emails", EmitDefaultValue = false)]
        public List<string> Emails { get; set; }

        /// <summary>
        /// Hold list of different url links of company
        /// </summary>
        [JsonProperty("urls")]
        [DataMember(Name = "urls", EmitDefaultValue = false)]
        public List<string> Urls { get; set; }

        /// <summary>
        /// Hold list of different address.
        /// </summary>
        [JsonProperty("addresses")]
        [DataMember(Name = "addresses", EmitDefaultValue = false)]
        public List<AIDoc_Address> Addresses { get; set; }

        /// <summary>
        /// Hold list of company phone numbers.
        /// </summary>
        [JsonProperty("phone_numbers")]
        [DataMember(Name = "phone_numbers", EmitDefaultValue = false)]
        public List<string> PhoneNum { get; set; }

        /// <summary>
        /// Last modified time.
        /// </summary>
        [JsonProperty("source_modified_at")]
        [DataMember(Name = "source_modified_at", EmitDefaultValue = false)]
        public string SourceModifiedAt { get; set; }
        
        /// <summary>
        /// Source from where company is mapped from.
        /// </summary>
        [JsonProperty("source")]
        [DataMember(Name = "source", EmitDefaultValue = false)]
        public string Source { get; set; }

        /// <summary>
        /// Company SKU like "internal"
        /// </summary>
        [JsonProperty("company_sku")]
        [DataMember(Name = "company_sku", EmitDefaultValue = false)]
        public string CompanySku { get; set; }

        /// <summary>
        /// Hold Id for company's Parent company.
        /// </summary>
        [JsonProperty("parent_id")]
        [DataMember(Name = "parent_id", EmitDefaultValue = false)]
        public string ParentId { get; set; }

        /// <summary>
        /// Hold different preferences set for company.
        /// </summary>
        [JsonProperty("preferences")]
        [DataMember(Name = "preferences", EmitDefaultValue = false)]
        public AIDoc_Preferences Preferences { get; set; }

        /// <summary>
        /// Hold other identifiers for a company
        /// </summary>
        [JsonProperty("other_identifiers")]
        [DataMember(Name = "other_identifiers", EmitDefaultValue = false)]
        public AIDoc_OtherIdentifiers OtherIds { get; set; }

        /// <summary>
        /// Hold true if this is a test client.
        /// </summary>
        [JsonProperty("is_test_client")]
        [DataMember(Name = "is_test_client", EmitDefaultValue = false)]
        public bool IsTestClient { get; set; }
    }

    /// <summary>
    /// Defines coordinates data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Coordinates
    {
        /// <summary>
        /// Page number
        /// </summary>
        [JsonProperty("page")]
        [DataMember(Name = "page", EmitDefaultValue = false)]
        public int Page { get; set; }
        
        /// <summary>
        /// Polygon data
        /// </summary>
        [JsonProperty("polygon")]
        [DataMember(Name = "polygon", EmitDefaultValue = false)]
        public dynamic Polygon { get; set; }
    }

    /// <summary>
    /// Defines an extraction item data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_ExtractionItem
    {
        /// <summary>
        /// Value
        /// </summary>
        [JsonProperty("value")]
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
        
        /// <summary>
        /// Confidence
        /// </summary>
        [JsonProperty("confidence")]
        [DataMember(Name = "confidence", EmitDefaultValue = false)]
        public double Confidence { get; set; }

        /// <summary>
        /// True if, a known value either received from AIDoc or set by the integration
        /// </summary>
        [JsonProperty("tagged")]
        [DataMember(Name = "tagged", EmitDefaultValue = false)]
        public bool Tagged { get; set; }
        
        /// <summary>
        /// Coordinates
        /// </summary>
        [JsonProperty("coordinates")]
        [DataMember(Name = "coordinates", EmitDefaultValue = false)]
        public AIDoc_Coordinates Coordinates { get; set; }
    }

    /// <summary>
    /// Defines extraction data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Extraction
    {
        /// <summary>
        /// AIDoc extracted header data.
        /// </summary>
        [JsonProperty("header")]
        [DataMember(Name = "header", EmitDefaultValue = false)]
        public AIDoc_Header Header { get; set; }
       
        /// <summary>
        /// AIDoc extracted payment data.
        /// </summary>
        [JsonProperty("payment")]
        [DataMember(Name = "payment", EmitDefaultValue = false)]
        public AIDoc_Payment Payment { get; set; }
       
        /// <summary>
        /// AIDoc extracted recipient data.
        /// </summary>
        [JsonProperty("recipient")]
        [DataMember(Name = "recipient", EmitDefaultValue = false)]
        public AIDoc_Recipient Recipient { get; set; }
       
        /// <summary>
        /// AIDoc extracted vendor data.
        /// </summary>
        [JsonProperty("vendor")]
        [DataMember(Name = "vendor", EmitDefaultValue = false)]
        public AIDoc_Vendor Vendor { get; set; }
       
        /// <summary>
        /// AIDoc extracted vendor data from the Directory Service.
        /// </summary>
        [JsonProperty("vendor_from_directory")]
        [DataMember(Name = "vendor_from_directory", EmitDefaultValue = false)]
        public AIDoc_Vendor VendorFromDir { get; set; }
       
        /// <summary>
        /// AIDoc extracted tax table data.
        /// </summary>
        [JsonProperty("tax_table")]
        [DataMember(Name = "tax_table", EmitDefaultValue = false)]
        public List<AIDoc_TaxTable> TaxTables { get; set; }
       
        /// <summary>
        /// AIDoc extracted line item data.
        /// </summary>
        [JsonProperty("line_items")]
        [DataMember(Name = "line_items", EmitDefaultValue = false)]
        public List<AIDoc_LineItem> LineItems { get; set; }
    }

    /// <summary>
    /// Defines header extraction data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Header
    {
        /// <summary>
        /// Billing Address extracted from the document.
        /// </summary>
        [JsonProperty("billing_address")]
        [DataMember(Name = "billing_address", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem BillingAddress { get; set; }
       
        /// <summary>
        /// Currency extracted from the document.
        /// </summary>
        [JsonProperty("currency")]
        [DataMember(Name = "currency", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Currency { get; set; }
       
        /// <summary>
        /// Invoice number extracted from the document.
        /// </summary>
        [JsonProperty("document_id")]
        [DataMember(Name = "document_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem DocumentId { get; set; }
       
        /// <summary>
        /// Document language extracted from the document.
        /// </summary>
        [JsonProperty("document_language")]
        [DataMember(Name = "document_language", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem DocumentLanguage { get; set; }
       
        /// <summary>
        /// Document type extracted from the document.
        /// </summary>
        [JsonProperty("document_type")]
        [DataMember(Name = "document_type", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem DocumentType { get; set; }
       
        /// <summary>
        /// Document description extracted from the document.
        /// </summary>
        [JsonProperty("document_description")]
        [DataMember(Name = "document_description", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem DocumentDescription { get; set; }
        
        /// <summary>
        /// Invoice type extracted from the document.
        /// </summary>
        [JsonProperty("invoice_type")]
        [DataMember(Name = "invoice_type", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem InvoiceType { get; set; }
       
        /// <summary>
        /// Invoice type code extracted from the document.
        /// </summary>
        [JsonProperty("invoice_type_code")]
        [DataMember(Name = "invoice_type_code", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem InvoiceTypeCode { get; set; }
       
        /// <summary>
        /// Issue date extracted from the document.
        /// </summary>
        [JsonProperty("issue_date")]
        [DataMember(Name = "issue_date", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem IssueDate { get; set; }
        
        /// <summary>
        /// Due date extracted from the document.
        /// </summary>
        [JsonProperty("due_date")]
        [DataMember(Name = "due_date", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem DueDate { get; set; }
        
        /// <summary>
        /// PO number extracted from the document.
        /// </summary>
        [JsonProperty("po_number")]
        [DataMember(Name = "po_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem poNumber { get; set; }
        
        /// <summary>
        /// Shipping amount extracted from the document.
        /// </summary>
        [JsonProperty("shipping_amount")]
        [DataMember(Name = "shipping_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem ShippingAmount { get; set; }
       
        /// <summary>
        /// Reference no. extracted from the document.
        /// </summary>
        [JsonProperty("reference_number")]
        [DataMember(Name = "reference_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem ReferenceNumber { get; set; }
       
        /// <summary>
        /// Tax amount extracted from the document.
        /// </summary>
        [JsonProperty("tax_amount")]
        [DataMember(Name = "tax_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxAmount { get; set; }
       
        /// <summary>
        /// Total amount extracted from the document.
        /// </summary>
        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TotalAmount { get; set; }
       
        /// <summary>
        /// Total without tax extracted from the document.
        /// </summary>
        [JsonProperty("total_without_tax")]
        [DataMember(Name = "total_without_tax", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TotalWithoutTax { get; set; }

        /// <summary>
        /// BOL number extracted from the document.
        /// </summary>
        [JsonProperty("bill_of_lading_number")]
        [DataMember(Name = "bill_of_lading_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem BillOfLadingNum { get; set; }
       
        /// <summary>
        /// RC Number from carrier sheet extracted from the document.
        /// </summary>
        [JsonProperty("rate_confirmation_number")]
        [DataMember(Name = "rate_confirmation_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem RateConfirmationNum { get; set; }
       
        /// <summary>
        /// Load number from carrier sheet extracted from the document.
        /// </summary>
        [JsonProperty("shipping_load_number")]
        [DataMember(Name = "shipping_load_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem ShippingLoadNum { get; set; }
       
        /// <summary>
        /// Indicates whether the core header, such as different number, amounts and currency, extracted by AIDoc is correct
        /// </summary>
        [JsonProperty("core_headers_correct")]
        [DataMember(Name = "core_headers_correct", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem CoreHeadersCorrect { get; set; }
    }

    /// <summary>
    /// Defines line item extraction data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_LineItem
    {
        /// <summary>
        /// Line id of extracted line item.
        /// </summary>
        [JsonProperty("line_id")]
        [DataMember(Name = "line_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem LineId { get; set; }
       
        /// <summary>
        /// Description of extracted line item.
        /// </summary>
        [JsonProperty("description")]
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Description { get; set; }
       
        /// <summary>
        /// Quantity of extracted line item.
        /// </summary>
        [JsonProperty("quantity")]
        [DataMember(Name = "quantity", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Quantity { get; set; }
       
        /// <summary>
        /// Tax percentage of extracted line item.
        /// </summary>
        [JsonProperty("tax_percentage")]
        [DataMember(Name = "tax_percentage", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxPercentage { get; set; }
       
        /// <summary>
        /// Total amount of extracted line item with tax amount.
        /// </summary>
        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TotalAmount { get; set; }

        /// <summary>
        /// Total amount of extracted line item without tax amount.
        /// </summary>
        [JsonProperty("total_without_tax")]
        [DataMember(Name = "total_without_tax", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TotalWithoutTax { get; set; }
        
        /// <summary>
        /// Unit price of extracted line item.
        /// </summary>
        [JsonProperty("unit_price")]
        [DataMember(Name = "unit_price", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem UnitPrice { get; set; }
    }

    /// <summary>
    /// Defines extracted payment data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Payment
    {
        /// <summary>
        /// Paid amount extracted from the document.
        /// </summary>
        [JsonProperty("paid_amount")]
        [DataMember(Name = "paid_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PaidAmount { get; set; }
      
        /// <summary>
        /// Payment method extracted from the document.
        /// </summary>
        [JsonProperty("payment_method")]
        [DataMember(Name = "payment_method", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PaymentMethod { get; set; }
      
        /// <summary>
        /// Payment status extracted from the document.
        /// </summary>
        [JsonProperty("payment_status")]
        [DataMember(Name = "payment_status", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PaymentStatus { get; set; }
      
        /// <summary>
        /// Payment term extracted from the document.
        /// </summary>
        [JsonProperty("payment_term")]
        [DataMember(Name = "payment_term", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PaymentTerm { get; set; }
      
        /// <summary>
        /// Payment term string extracted from the document.
        /// </summary>
        [JsonProperty("payment_term_string")]
        [DataMember(Name = "payment_term_string", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PaymentTermString { get; set; }
        
        /// <summary>
        /// Payable amount extracted from the document.
        /// </summary>
        [JsonProperty("payable_amount")]
        [DataMember(Name = "payable_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PayableAmount { get; set; }
    }

    /// <summary>
    /// Defines extracted recipient data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Recipient
    {
        /// <summary>
        /// Name extracted from the document.
        /// </summary>
        [JsonProperty("name")]
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Name { get; set; }
       
        /// <summary>
        /// Address extracted from the document.
        /// </summary>
        [JsonProperty("address")]
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Address { get; set; }
       
        /// <summary>
        /// Company Id extracted from the document.
        /// </summary>
        [JsonProperty("company_id")]
        [DataMember(Name = "company_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem CompanyId { get; set; }
      
        /// <summary>
        /// Country extracted from the document.
        /// </summary>
        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Country { get; set; }

        /// <summary>
        /// Email extracted from the document.
        /// </summary>
        [JsonProperty("email")]
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Email { get; set; }

        /// <summary>
        /// Phone Number extracted from the document.
        /// </summary>
        [JsonProperty("phone_number")]
        [DataMember(Name = "phone_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem PhoneNum { get; set; }

        /// <summary>
        /// Tax Id extracted from the document.
        /// </summary>
        [JsonProperty("tax_id")]
        [DataMember(Name = "tax_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxId { get; set; }

        /// <summary>
        /// Website extracted from the document.
        /// </summary>
        [JsonProperty("website")]
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Website { get; set; }
       
        /// <summary>
        /// Zipcode extracted from the document.
        /// </summary>
        [JsonProperty("zipcode")]
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Zipcode { get; set; }
    }

    /// <summary>
    /// Defines extracted vendor data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_Vendor
    {
        /// <summary>
        /// Address extracted from the document.
        /// </summary>
        [JsonProperty("address")]
        [DataMember(Name = "address", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Address { get; set; }
       
        /// <summary>
        /// Name extracted from the document.
        /// </summary>
        [JsonProperty("name")]
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Name { get; set; }
       
        /// <summary>
        /// Country extracted from the document.
        /// </summary>
        [JsonProperty("country")]
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Country { get; set; }
       
        /// <summary>
        /// Region extracted from the document.
        /// </summary>
        [JsonProperty("region")]
        [DataMember(Name = "region", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Region { get; set; }
       
        /// <summary>
        /// Business Identification Code extracted from the document.
        /// </summary>
        [JsonProperty("bic")]
        [DataMember(Name = "bic", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Bic { get; set; }
       
        /// <summary>
        /// Company Id extracted from the document.
        /// </summary>
        [JsonProperty("company_id")]
        [DataMember(Name = "company_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem CompanyId { get; set; }
       
        /// <summary>
        /// Email extracted from the document.
        /// </summary>
        [JsonProperty("email")]
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Email { get; set; }

        /// <summary>
        /// Business IBAN extracted from the document.
        /// </summary>
        [JsonProperty("iban")]
        [DataMember(Name = "iban", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Iban { get; set; }
        
        /// <summary>
        /// Remittance address extracted from the document.
        /// </summary>
        [JsonProperty("remittance_address")]
        [DataMember(Name = "remittance_address", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem RemittanceAddress { get; set; }
       
        /// <summary>
        /// Tax Id extracted from the document.
        /// </summary>
        [JsonProperty("tax_id")]
        [DataMember(Name = "tax_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxId { get; set; }
       
        /// <summary>
        /// Website extracted from the document.
        /// </summary>
        [JsonProperty("website")]
        [DataMember(Name = "website", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Website { get; set; }
       
        /// <summary>
        /// Zipcode extracted from the document.
        /// </summary>
        [JsonProperty("zipcode")]
        [DataMember(Name = "zipcode", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Zipcode { get; set; }
       
        /// <summary>
        /// External Id extracted from the directory.
        /// </summary>
        [JsonProperty("external_id")]
        [DataMember(Name = "external_id", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem ExternalId { get; set; }
       
        /// <summary>
        /// Vendor Phone Num extracted from the document.
        /// </summary>
        [JsonProperty("vendor_phone_number")]
        [DataMember(Name = "vendor_phone_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem VendorPhoneNumber { get; set; }
       
        /// <summary>
        /// Phone No. extracted from the directory.
        /// </summary>
        [JsonProperty("directory_vendor_phone_number")]
        [DataMember(Name = "directory_vendor_phone_number", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem DirectoryVendorPhoneNumber { get; set; }
    }

    /// <summary>
    /// Defines extracted tax table data fetched as JSON by AIDoc.
    /// </summary>
    public class AIDoc_TaxTable
    {
        /// <summary>
        /// Description extracted from the document.
        /// </summary>
        [JsonProperty("description")]
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem Description { get; set; }

        /// <summary>
        /// Tax amount extracted from the document.
        /// </summary>
        [JsonProperty("tax")]
        [DataMember(Name = "tax", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxAmount { get; set; }

        /// <summary>
        /// Tax percentage extracted from the document.
        /// </summary>
        [JsonProperty("tax_percentage")]
        [DataMember(Name = "tax_percentage", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxPercentage { get; set; }

        /// <summary>
        /// Tax name extracted from the document.
        /// </summary>
        [JsonProperty("tax_rate_name")]
        [DataMember(Name = "tax_rate_name", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxName { get; set; }
       
        /// <summary>
        /// Tax code extracted from the document.
        /// </summary>
        [JsonProperty("tax_rate_code")]
        [DataMember(Name = "tax_rate_code", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxRateCode { get; set; }
        
        /// <summary>
        /// Taxable amount extracted from the document.
        /// </summary>
        [JsonProperty("taxable_amount")]
        [DataMember(Name = "taxable_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TaxableAmount { get; set; }
       
        /// <summary>
        /// Total amount extracted from the document.
        /// </summary>
        [JsonProperty("total_amount")]
        [DataMember(Name = "total_amount", EmitDefaultValue = false)]
        public AIDoc_ExtractionItem TotalAmount { get; set; }
    }
}
