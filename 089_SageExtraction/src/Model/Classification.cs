/*
 * Holds one classified document result: five required predictions, one an RTTPrediction and four
 * DocumentLevelPrediction values, plus fifteen optional fields typed as object. The constructor is
 * the only place that rejects nulls. After it returns, every property has a public setter and can
 * be set to null. Serialization follows the DataContract attributes, so only members marked
 * DataMember are written, under the names given there. Equals and GetHashCode walk the same twenty
 * properties, so two instances that compare equal also produce the same hash, provided the stored
 * values' own Equals and GetHashCode agree.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// Classification
    /// </summary>
    [DataContract]
    public class Classification :  IEquatable<Classification>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Classification" /> class.
        /// </summary>
        /// <param name="lineItems">lineItems.</param>
        /// <param name="mainFieldsPerfectPredictions">mainFieldsPerfectPredictions (required).</param>
        /// <param name="docType">docType (required).</param>
        /// <param name="docCountry">docCountry (required).</param>
        /// <param name="docCurrency">docCurrency (required).</param>
        /// <param name="docLanguage">docLanguage (required).</param>
        /// <param name="vendorNamePredictions">vendorNamePredictions.</param>
        /// <param name="customerNamePredictions">customerNamePredictions.</param>
        /// <param name="docId">docId.</param>
        /// <param name="docDate">docDate.</param>
        /// <param name="vendorBankAccount">vendorBankAccount.</param>
        /// <param name="vendorTaxNumber">vendorTaxNumber.</param>
        /// <param name="vendorTelephone">vendorTelephone.</param>
        /// <param name="vendorFax">vendorFax.</param>
        /// <param name="vendorEmail">vendorEmail.</param>
        /// <param name="vendorWebsite">vendorWebsite.</param>
        /// <param name="vendorZipCode">vendorZipCode.</param>
        /// <param name="totalNetAmount">totalNetAmount.</param>
        /// <param name="totalTaxAmount">totalTaxAmount.</param>
        /// <param name="totalAmount">totalAmount.</param>
        public Classification(object lineItems = default(object), RTTPrediction mainFieldsPerfectPredictions = default(RTTPrediction), DocumentLevelPrediction docType = default(DocumentLevelPrediction), DocumentLevelPrediction docCountry = default(DocumentLevelPrediction), DocumentLevelPrediction docCurrency = default(DocumentLevelPrediction), DocumentLevelPrediction docLanguage = default(DocumentLevelPrediction), object vendorNamePredictions = default(object), object customerNamePredictions = default(object), object docId = default(object), object docDate = default(object), object vendorBankAccount = default(object), object vendorTaxNumber = default(object), object vendorTelephone = default(object), object vendorFax = default(object), object vendorEmail = default(object), object vendorWebsite = default(object), object vendorZipCode = default(object), object totalNetAmount = default(object), object totalTaxAmount = default(object), object totalAmount = default(object))
        {
             // to ensure "mainFieldsPerfectPredictions" is required (not null)
            if (mainFieldsPerfectPredictions == null)
            {
                // Checks run in parameter order and stop at the first null, so if both docType and
                // docCountry are null, only docType is named in the message. InvalidDataException
                // comes from System.IO. Because every parameter defaults to null, calling the
                // constructor with no arguments always throws here.
                throw new InvalidDataException("mainFieldsPerfectPredictions is a required property for Classification and cannot be null");
            }
            else
            {
                // Stored as given, with no copy and no inspection of its contents. A later throw
                // for another required argument abandons the half-built object, so these
                // assignments never escape.
                this.MainFieldsPerfectPredictions = mainFieldsPerfectPredictions;
            }
             // to ensure "docType" is required (not null)
            if (docType == null)
            {
                // Same non-null rule as above, applied to the document type prediction, the first
                // of four values of the shared DocumentLevelPrediction type.
                throw new InvalidDataException("docType is a required property for Classification and cannot be null");
            }
            else
            {
                this.DocType = docType;
            }
             // to ensure "docCountry" is required (not null)
            if (docCountry == null)
            {
                // The country, currency and language checks below use the same pattern. Each one
                // guards one of the four DocumentLevelPrediction properties that ToString, Equals
                // and GetHashCode read.
                throw new InvalidDataException("docCountry is a required property for Classification and cannot be null");
            }
            else
            {
                this.DocCountry = docCountry;
            }
             // to ensure "docCurrency" is required (not null)
            if (docCurrency == null)
            {
                throw new InvalidDataException("docCurrency is a required property for Classification and cannot be null");
            }
            else
            {
                this.DocCurrency = docCurrency;
            }
             // to ensure "docLanguage" is required (not null)
            if (docLanguage == null)
            {
                // This is the last required check. Reaching the assignments after it means all
                // five required properties are non-null at the end of construction.
                throw new InvalidDataException("docLanguage is a required property for Classification and cannot be null");
            }
            else
            {
                this.DocLanguage = docLanguage;
            }
            // The optional values are assigned without checks, so null is accepted for any of
            // them. Passing nothing leaves these properties null, and such nulls are left out of
            // the JSON because of EmitDefaultValue=false.
            this.LineItems = lineItems;
            this.VendorNamePredictions = vendorNamePredictions;
            this.CustomerNamePredictions = customerNamePredictions;
            // DocId, DocDate and the vendor fields are typed as object. Any value type passed in
            // is boxed, and later equality depends on the runtime type's Equals override.
            this.DocId = docId;
            this.DocDate = docDate;
            this.VendorBankAccount = vendorBankAccount;
            this.VendorTaxNumber = vendorTaxNumber;
            this.VendorTelephone = vendorTelephone;
            this.VendorFax = vendorFax;
            this.VendorEmail = vendorEmail;
            this.VendorWebsite = vendorWebsite;
            this.VendorZipCode = vendorZipCode;
            // The three totals are kept as plain objects, so nothing here parses or compares them
            // numerically. For example, a boxed 10.5 double and a boxed 10.5 decimal are different
            // types and will not compare equal in Equals.
            this.TotalNetAmount = totalNetAmount;
            this.TotalTaxAmount = totalTaxAmount;
            this.TotalAmount = totalAmount;
        }
        
        /// <summary>
        /// Gets or Sets LineItems
        /// </summary>
        [DataMember(Name="lineItems", EmitDefaultValue=false)]
        public object LineItems { get; set; }

        /// <summary>
        /// Gets or Sets MainFieldsPerfectPredictions
        /// </summary>
        [DataMember(Name="mainFieldsPerfectPredictions", EmitDefaultValue=false)]
        public RTTPrediction MainFieldsPerfectPredictions { get; set; }

        /// <summary>
        /// Gets or Sets DocType
        /// </summary>
        [DataMember(Name="doc_type", EmitDefaultValue=false)]
        public DocumentLevelPrediction DocType { get; set; }

        /// <summary>
        /// Gets or Sets DocCountry
        /// </summary>
        [DataMember(Name="doc_country", EmitDefaultValue=false)]
        public DocumentLevelPrediction DocCountry { get; set; }

        /// <summary>
        /// Gets or Sets DocCurrency
        /// </summary>
        [DataMember(Name="doc_currency", EmitDefaultValue=false)]
        public DocumentLevelPrediction DocCurrency { get; set; }

        /// <summary>
        /// Gets or Sets DocLanguage
        /// </summary>
        [DataMember(Name="doc_language", EmitDefaultValue=false)]
        public DocumentLevelPrediction DocLanguage { get; set; }

        /// <summary>
        /// Gets or Sets VendorNamePredictions
        /// </summary>
        [DataMember(Name="vendorNamePredictions", EmitDefaultValue=false)]
        public object VendorNamePredictions { get; set; }

        /// <summary>
        /// Gets or Sets CustomerNamePredictions
        /// </summary>
        [DataMember(Name="customerNamePredictions", EmitDefaultValue=false)]
        public object CustomerNamePredictions { get; set; }

        /// <summary>
        /// Gets or Sets DocId
        /// </summary>
        [DataMember(Name="doc_id", EmitDefaultValue=false)]
        public object DocId { get; set; }

        /// <summary>
        /// Gets or Sets DocDate
        /// </summary>
        [DataMember(Name="doc_date", EmitDefaultValue=false)]
        public object DocDate { get; set; }

        /// <summary>
        /// Gets or Sets VendorBankAccount
        /// </summary>
        [DataMember(Name="vendor_bank_account", EmitDefaultValue=false)]
        public object VendorBankAccount { get; set; }

        /// <summary>
        /// Gets or Sets VendorTaxNumber
        /// </summary>
        [DataMember(Name="vendor_tax_number", EmitDefaultValue=false)]
        public object VendorTaxNumber { get; set; }

        /// <summary>
        /// Gets or Sets VendorTelephone
        /// </summary>
        [DataMember(Name="vendor_telephone", EmitDefaultValue=false)]
        public object VendorTelephone { get; set; }

        /// <summary>
        /// Gets or Sets VendorFax
        /// </summary>
        [DataMember(Name="vendor_fax", EmitDefaultValue=false)]
        public object VendorFax { get; set; }

        /// <summary>
        /// Gets or Sets VendorEmail
        /// </summary>
        [DataMember(Name="vendor_email", EmitDefaultValue=false)]
        public object VendorEmail { get; set; }

        /// <summary>
        /// Gets or Sets VendorWebsite
        /// </summary>
        [DataMember(Name="vendor_website", EmitDefaultValue=false)]
        public object VendorWebsite { get; set; }

        /// <summary>
        /// Gets or Sets VendorZipCode
        /// </summary>
        [DataMember(Name="vendor_zip_code", EmitDefaultValue=false)]
        public object VendorZipCode { get; set; }

        /// <summary>
        /// Gets or Sets TotalNetAmount
        /// </summary>
        [DataMember(Name="total_net_amount", EmitDefaultValue=false)]
        public object TotalNetAmount { get; set; }

        /// <summary>
        /// Gets or Sets TotalTaxAmount
        /// </summary>
        [DataMember(Name="total_tax_amount", EmitDefaultValue=false)]
        public object TotalTaxAmount { get; set; }

        /// <summary>
        /// Gets or Sets TotalAmount
        /// </summary>
        [DataMember(Name="total_amount", EmitDefaultValue=false)]
        public object TotalAmount { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line text dump with one "  Name: value" line per property, in
            // declaration order.
            var sb = new StringBuilder();
            sb.Append("class Classification {\n");
            // StringBuilder.Append(object) writes the value's own ToString result, or nothing when
            // the value is null. A missing LineItems therefore shows as "  LineItems: " followed
            // directly by the newline.
            sb.Append("  LineItems: ").Append(LineItems).Append("\n");
            // The nested prediction objects are rendered through their own ToString, so their text
            // is embedded as-is inside this block, including any newlines it contains.
            sb.Append("  MainFieldsPerfectPredictions: ").Append(MainFieldsPerfectPredictions).Append("\n");
            sb.Append("  DocType: ").Append(DocType).Append("\n");
            sb.Append("  DocCountry: ").Append(DocCountry).Append("\n");
            sb.Append("  DocCurrency: ").Append(DocCurrency).Append("\n");
            sb.Append("  DocLanguage: ").Append(DocLanguage).Append("\n");
            sb.Append("  VendorNamePredictions: ").Append(VendorNamePredictions).Append("\n");
            sb.Append("  CustomerNamePredictions: ").Append(CustomerNamePredictions).Append("\n");
            sb.Append("  DocId: ").Append(DocId).Append("\n");
            sb.Append("  DocDate: ").Append(DocDate).Append("\n");
            sb.Append("  VendorBankAccount: ").Append(VendorBankAccount).Append("\n");
            sb.Append("  VendorTaxNumber: ").Append(VendorTaxNumber).Append("\n");
            sb.Append("  VendorTelephone: ").Append(VendorTelephone).Append("\n");
            sb.Append("  VendorFax: ").Append(VendorFax).Append("\n");
            sb.Append("  VendorEmail: ").Append(VendorEmail).Append("\n");
            sb.Append("  VendorWebsite: ").Append(VendorWebsite).Append("\n");
            sb.Append("  VendorZipCode: ").Append(VendorZipCode).Append("\n");
            sb.Append("  TotalNetAmount: ").Append(TotalNetAmount).Append("\n");
            sb.Append("  TotalTaxAmount: ").Append(TotalTaxAmount).Append("\n");
            sb.Append("  TotalAmount: ").Append(TotalAmount).Append("\n");
            // The closing brace line ends with a newline too, so dumps of several instances can be
            // concatenated without extra separators.
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract and DataMember attributes. The JSON keys are the
            // declared names, for example DocType becomes "doc_type" while LineItems stays
            // "lineItems". Null properties are left out entirely rather than written as null. The
            // method is virtual, so a subclass can replace the serialization.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast yields null for any argument that isn't a Classification, including null
            // itself. The typed overload then returns false for it.
            return this.Equals(input as Classification);
        }

        /// <summary>
        /// Returns true if Classification instances are equal
        /// </summary>
        /// <param name="input">Instance of Classification to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Classification input)
        {
            // A null argument is never equal. Calling Equals on a null reference instead throws
            // before reaching this method.
            if (input == null)
                return false;

            // Each property is compared by a same-reference test first, which also makes two nulls
            // equal. Otherwise the left side's Equals decides, which is false when only the left
            // is null. The && chain stops at the first mismatching property. For object-typed
            // properties, == is a reference comparison. So two separately built values of a type
            // that doesn't override Equals, for example two identical but distinct collections in
            // LineItems, make the whole result false.
            return 
                (
                    this.LineItems == input.LineItems ||
                    (this.LineItems != null &&
                    this.LineItems.Equals(input.LineItems))
                ) && 
                (
                    this.MainFieldsPerfectPredictions == input.MainFieldsPerfectPredictions ||
                    (this.MainFieldsPerfectPredictions != null &&
                    this.MainFieldsPerfectPredictions.Equals(input.MainFieldsPerfectPredictions))
                ) && 
                (
                    this.DocType == input.DocType ||
                    (this.DocType != null &&
                    this.DocType.Equals(input.DocType))
                ) && 
                (
                    this.DocCountry == input.DocCountry ||
                    (this.DocCountry != null &&
                    this.DocCountry.Equals(input.DocCountry))
                ) && 
                (
                    this.DocCurrency == input.DocCurrency ||
                    (this.DocCurrency != null &&
                    this.DocCurrency.Equals(input.DocCurrency))
                ) && 
                (
                    this.DocLanguage == input.DocLanguage ||
                    (this.DocLanguage != null &&
                    this.DocLanguage.Equals(input.DocLanguage))
                ) && 
                (
                    this.VendorNamePredictions == input.VendorNamePredictions ||
                    (this.VendorNamePredictions != null &&
                    this.VendorNamePredictions.Equals(input.VendorNamePredictions))
                ) && 
                (
                    this.CustomerNamePredictions == input.CustomerNamePredictions ||
                    (this.CustomerNamePredictions != null &&
                    this.CustomerNamePredictions.Equals(input.CustomerNamePredictions))
                ) && 
                (
                    this.DocId == input.DocId ||
                    (this.DocId != null &&
                    this.DocId.Equals(input.DocId))
                ) && 
                (
                    this.DocDate == input.DocDate ||
                    (this.DocDate != null &&
                    this.DocDate.Equals(input.DocDate))
                ) && 
                (
                    this.VendorBankAccount == input.VendorBankAccount ||
                    (this.VendorBankAccount != null &&
                    this.VendorBankAccount.Equals(input.VendorBankAccount))
                ) && 
                (
                    this.VendorTaxNumber == input.VendorTaxNumber ||
                    (this.VendorTaxNumber != null &&
                    this.VendorTaxNumber.Equals(input.VendorTaxNumber))
                ) && 
                (
                    this.VendorTelephone == input.VendorTelephone ||
                    (this.VendorTelephone != null &&
                    this.VendorTelephone.Equals(input.VendorTelephone))
                ) && 
                (
                    this.VendorFax == input.VendorFax ||
                    (this.VendorFax != null &&
                    this.VendorFax.Equals(input.VendorFax))
                ) && 
                (
                    this.VendorEmail == input.VendorEmail ||
                    (this.VendorEmail != null &&
                    this.VendorEmail.Equals(input.VendorEmail))
                ) && 
                (
                    this.VendorWebsite == input.VendorWebsite ||
                    (this.VendorWebsite != null &&
                    this.VendorWebsite.Equals(input.VendorWebsite))
                ) && 
                (
                    this.VendorZipCode == input.VendorZipCode ||
                    (this.VendorZipCode != null &&
                    this.VendorZipCode.Equals(input.VendorZipCode))
                ) && 
                (
                    this.TotalNetAmount == input.TotalNetAmount ||
                    (this.TotalNetAmount != null &&
                    this.TotalNetAmount.Equals(input.TotalNetAmount))
                ) && 
                (
                    this.TotalTaxAmount == input.TotalTaxAmount ||
                    (this.TotalTaxAmount != null &&
                    this.TotalTaxAmount.Equals(input.TotalTaxAmount))
                ) && 
                (
                    this.TotalAmount == input.TotalAmount ||
                    (this.TotalAmount != null &&
                    this.TotalAmount.Equals(input.TotalAmount))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Multiplying by 59 on every non-null property overflows int after a few steps, and
            // unchecked makes that wrap silently instead of throwing when the build enables
            // overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // The seed 41 is returned unchanged when every property is null. An instance
                // holding only DocType with hash h gives 41 * 59 + h = 2419 + h.
                int hashCode = 41;
                // Null properties are skipped rather than mixed in as zero. Multiplying the
                // running value before adding keeps the result order-sensitive, so swapping two
                // values between properties usually changes the hash.
                if (this.LineItems != null)
                    hashCode = hashCode * 59 + this.LineItems.GetHashCode();
                // The nested prediction objects contribute through their own GetHashCode. If their
                // type doesn't override it, two instances that Equals treats as equal through an
                // overridden Equals can still hash apart.
                if (this.MainFieldsPerfectPredictions != null)
                    hashCode = hashCode * 59 + this.MainFieldsPerfectPredictions.GetHashCode();
                if (this.DocType != null)
                    hashCode = hashCode * 59 + this.DocType.GetHashCode();
                if (this.DocCountry != null)
                    hashCode = hashCode * 59 + this.DocCountry.GetHashCode();
                if (this.DocCurrency != null)
                    hashCode = hashCode * 59 + this.DocCurrency.GetHashCode();
                if (this.DocLanguage != null)
                    hashCode = hashCode * 59 + this.DocLanguage.GetHashCode();
                // Optional properties feed the hash in the same order that Equals checks them. Any
                // property added to Equals must also be added here, or equal instances could land
                // in different hash buckets.
                if (this.VendorNamePredictions != null)
                    hashCode = hashCode * 59 + this.VendorNamePredictions.GetHashCode();
                if (this.CustomerNamePredictions != null)
                    hashCode = hashCode * 59 + this.CustomerNamePredictions.GetHashCode();
                if (this.DocId != null)
                    hashCode = hashCode * 59 + this.DocId.GetHashCode();
                if (this.DocDate != null)
                    hashCode = hashCode * 59 + this.DocDate.GetHashCode();
                if (this.VendorBankAccount != null)
                    hashCode = hashCode * 59 + this.VendorBankAccount.GetHashCode();
                if (this.VendorTaxNumber != null)
                    hashCode = hashCode * 59 + this.VendorTaxNumber.GetHashCode();
                if (this.VendorTelephone != null)
                    hashCode = hashCode * 59 + this.VendorTelephone.GetHashCode();
                if (this.VendorFax != null)
                    hashCode = hashCode * 59 + this.VendorFax.GetHashCode();
                if (this.VendorEmail != null)
                    hashCode = hashCode * 59 + this.VendorEmail.GetHashCode();
                if (this.VendorWebsite != null)
                    hashCode = hashCode * 59 + this.VendorWebsite.GetHashCode();
                if (this.VendorZipCode != null)
                    hashCode = hashCode * 59 + this.VendorZipCode.GetHashCode();
                if (this.TotalNetAmount != null)
                    hashCode = hashCode * 59 + this.TotalNetAmount.GetHashCode();
                if (this.TotalTaxAmount != null)
                    hashCode = hashCode * 59 + this.TotalTaxAmount.GetHashCode();
                // TotalAmount is the last and twentieth property folded in. After four non-null
                // steps the running value is already 41 * 59^4 plus the added hashes, past int's
                // range, so wrapping is the normal case.
                if (this.TotalAmount != null)
                    hashCode = hashCode * 59 + this.TotalAmount.GetHashCode();
                // The value depends on the current, mutable properties. Changing a property after
                // the instance is placed in a HashSet or used as a Dictionary key makes it
                // unreachable there.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Returns an empty sequence, so DataAnnotations validation reports no errors for this
            // type. The only non-null enforcement is the throwing checks in the constructor, and
            // setting a required property to null later passes this validation.
            yield break;
        }
    }
}
