using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{ 
    /// <summary>
    /// Orchestration workflow parameters
    /// </summary>
    [DataContract]
    public class AccountsPayableWorkflowParameters : IEquatable<AccountsPayableWorkflowParameters>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsPayableWorkflowParameters" /> class.
        /// </summary>
        /// <param name="platform">platform.</param>
        /// <param name="checkDuplicates">checkDuplicates (default to true).</param>
        /// <param name="includeOcr">includeOcr (default to false).</param>
        /// <param name="glcoding">glcoding.</param>
        /// <param name="emailFraud">emailFraud.</param>
        /// <param name="poMatching">poMatching.</param>
        /// <param name="rtt">rtt.</param>
        /// <param name="vms">vms.</param>
        /// <param name="extraction">extraction.</param>
        public AccountsPayableWorkflowParameters(object platform = default(object), bool? checkDuplicates = true, bool? includeOcr = false, object glcoding = default(object), object emailFraud = default(object), object poMatching = default(object), object rtt = default(object), object vms = default(object), object extraction = default(object))
        {
            // Platform has no default and stays null unless supplied.
            this.Platform = platform;
            // use default value if no "checkDuplicates" provided
            if (checkDuplicates == null)
            {
                // Passing an explicit null gets the same default as omitting the argument, so
                // CheckDuplicates is never null right after construction.
                this.CheckDuplicates = true;
            }
            else
            {
                // The bool? is boxed into an object property, so a later setter may store any
                // type.
                this.CheckDuplicates = checkDuplicates;
            }
            
            // use default value if no "includeOcr" provided
            if (includeOcr == null)
            {
                // An explicit null for includeOcr falls back to false, the same as the parameter
                // default.
                this.IncludeOcr = false;
            }
            else
            {
                this.IncludeOcr = includeOcr;
            }
            
            // The remaining feature sections have no defaults and stay null unless supplied.
            this.Glcoding = glcoding;
            this.EmailFraud = emailFraud;
            this.PoMatching = poMatching;
            this.Rtt = rtt;
            this.Vms = vms;
            this.Extraction = extraction;
        }
        
        /// <summary>
        /// Gets or Sets Platform
        /// </summary>
        [DataMember(Name="platform", EmitDefaultValue=false)]
        public object Platform { get; set; }

        /// <summary>
        /// Gets or Sets CheckDuplicates
        /// </summary>
        [DataMember(Name="check_duplicates", EmitDefaultValue=false)]
        public object CheckDuplicates { get; set; }

        /// <summary>
        /// Gets or Sets IncludeOcr
        /// </summary>
        [DataMember(Name="include_ocr", EmitDefaultValue=false)]
        public object IncludeOcr { get; set; }

        /// <summary>
        /// Gets or Sets Glcoding
        /// </summary>
        [DataMember(Name="glcoding", EmitDefaultValue=false)]
        public object Glcoding { get; set; }

        /// <summary>
        /// Gets or Sets EmailFraud
        /// </summary>
        [DataMember(Name="email_fraud", EmitDefaultValue=false)]
        public object EmailFraud { get; set; }

        /// <summary>
        /// Gets or Sets PoMatching
        /// </summary>
        [DataMember(Name="po_matching", EmitDefaultValue=false)]
        public object PoMatching { get; set; }

        /// <summary>
        /// Gets or Sets Rtt
        /// </summary>
        [DataMember(Name="rtt", EmitDefaultValue=false)]
        public object Rtt { get; set; }

        /// <summary>
        /// Gets or Sets Vms
        /// </summary>
        [DataMember(Name="vms", EmitDefaultValue=false)]
        public object Vms { get; set; }

        /// <summary>
        /// Gets or Sets Extraction
        /// </summary>
        [DataMember(Name="extraction", EmitDefaultValue=false)]
        public object Extraction { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AccountsPayableWorkflowParameters {\n");
            sb.Append("  Platform: ").Append(Platform).Append("\n");
            // A boxed bool prints as "True" or "False".
            sb.Append("  CheckDuplicates: ").Append(CheckDuplicates).Append("\n");
            sb.Append("  IncludeOcr: ").Append(IncludeOcr).Append("\n");
            sb.Append("  Glcoding: ").Append(Glcoding).Append("\n");
            sb.Append("  EmailFraud: ").Append(EmailFraud).Append("\n");
            sb.Append("  PoMatching: ").Append(PoMatching).Append("\n");
            sb.Append("  Rtt: ").Append(Rtt).Append("\n");
            sb.Append("  Vms: ").Append(Vms).Append("\n");
            sb.Append("  Extraction: ").Append(Extraction).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // EmitDefaultValue=false drops only nulls here. A stored false is still written, so
            // "include_ocr": false appears in the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AccountsPayableWorkflowParameters);
        }

        /// <summary>
        /// Returns true if AccountsPayableWorkflowParameters instances are equal
        /// </summary>
        /// <param name="input">Instance of AccountsPayableWorkflowParameters to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AccountsPayableWorkflowParameters input)
        {
            if (input == null)
                return false;

            // Boxed bool fields compare by value, so a default-constructed pair of instances is
            // equal.
            return 
                (
                    Platform == input.Platform ||
                    (Platform != null &&
                    Platform.Equals(input.Platform))
                ) && 
                (
                    CheckDuplicates == input.CheckDuplicates ||
                    (CheckDuplicates != null &&
                    CheckDuplicates.Equals(input.CheckDuplicates))
                ) && 
                (
                    IncludeOcr == input.IncludeOcr ||
                    (IncludeOcr != null &&
                    IncludeOcr.Equals(input.IncludeOcr))
                ) && 
                (
                    Glcoding == input.Glcoding ||
                    (Glcoding != null &&
                    Glcoding.Equals(input.Glcoding))
                ) && 
                (
                    EmailFraud == input.EmailFraud ||
                    (EmailFraud != null &&
                    EmailFraud.Equals(input.EmailFraud))
                ) && 
                (
                    PoMatching == input.PoMatching ||
                    (PoMatching != null &&
                    PoMatching.Equals(input.PoMatching))
                ) && 
                (
                    Rtt == input.Rtt ||
                    (Rtt != null &&
                    Rtt.Equals(input.Rtt))
                ) && 
                (
                    Vms == input.Vms ||
                    (Vms != null &&
                    Vms.Equals(input.Vms))
                ) && 
                (
                    Extraction == input.Extraction ||
                    (Extraction != null &&
                    Extraction.Equals(input.Extraction))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Default construction example: 41*59 + true's hash (1) = 2420, then 2420*59 +
                // false's hash (0) = 142780. All other fields are null and skipped.
                int hashCode = 41;
                if (Platform != null)
                    hashCode = hashCode * 59 + Platform.GetHashCode();
                if (CheckDuplicates != null)
                    hashCode = hashCode * 59 + CheckDuplicates.GetHashCode();
                if (IncludeOcr != null)
                    hashCode = hashCode * 59 + IncludeOcr.GetHashCode();
                if (Glcoding != null)
                    hashCode = hashCode * 59 + Glcoding.GetHashCode();
                if (EmailFraud != null)
                    hashCode = hashCode * 59 + EmailFraud.GetHashCode();
                if (PoMatching != null)
                    hashCode = hashCode * 59 + PoMatching.GetHashCode();
                if (Rtt != null)
                    hashCode = hashCode * 59 + Rtt.GetHashCode();
                if (Vms != null)
                    hashCode = hashCode * 59 + Vms.GetHashCode();
                if (Extraction != null)
                    hashCode = hashCode * 59 + Extraction.GetHashCode();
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
            // No validation rules are enforced for these parameters.
            yield break;
        }
    }
}
