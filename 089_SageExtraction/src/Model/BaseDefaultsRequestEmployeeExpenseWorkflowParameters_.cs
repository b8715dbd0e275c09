using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Sage.Extraction.Model {
  /// <summary>
  /// Request to replace the stored employee expense workflow defaults for one customer. Only the
  /// customer id is required. Both values are typed as object.
  /// </summary>
  [DataContract]
  public class BaseDefaultsRequestEmployeeExpenseWorkflowParameters_ : IEquatable<BaseDefaultsRequestEmployeeExpenseWorkflowParameters_>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseDefaultsRequestEmployeeExpenseWorkflowParameters_" /> class.
    /// </summary>
    /// <param name="customerUniqueId">A unique identifier which the customer uses to refer to the customer. It need not be a number but by default should contain only ASCII characters. (required).</param>
    /// <param name="newDefaults">newDefaults.</param>
    public BaseDefaultsRequestEmployeeExpenseWorkflowParameters_(object customerUniqueId = null, object newDefaults = null)
    {
      // to ensure "customerUniqueId" is required (not null)
      if (customerUniqueId == null)
      {
        // customerUniqueId defaults to null but is required, so a call with no arguments always
        // throws.
        throw new InvalidDataException("customerUniqueId is a required property for BaseDefaultsRequestEmployeeExpenseWorkflowParameters_ and cannot be null");
      }
      else
      {
        this.CustomerUniqueId = customerUniqueId;
      }
      // newDefaults is optional and stored without a check. When it is null, the JSON omits
      // new_defaults because EmitDefaultValue is false.
      this.NewDefaults = newDefaults;
    }
    
    /// <summary>
    /// A unique identifier which the customer uses to refer to the customer. It need not be a number but by default should contain only ASCII characters.
    /// </summary>
    /// <value>A unique identifier which the customer uses to refer to the customer. It need not be a number but by default should contain only ASCII characters.</value>
    [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
    public object CustomerUniqueId { get; set; }

    /// <summary>
    /// Gets or Sets NewDefaults
    /// </summary>
    [DataMember(Name="new_defaults", EmitDefaultValue=false)]
    public object NewDefaults { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class BaseDefaultsRequestEmployeeExpenseWorkflowParameters_ {\n");
      sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
      sb.Append("  NewDefaults: ").Append(NewDefaults).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Only [DataMember] properties are written, because the class has [DataContract]. Null
      // values are left out rather than written as null.
      return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input)
    {
      // Another type, or null, fails the cast and compares unequal.
      return this.Equals(input as BaseDefaultsRequestEmployeeExpenseWorkflowParameters_);
    }

    /// <summary>
    /// Returns true if BaseDefaultsRequestEmployeeExpenseWorkflowParameters_ instances are equal
    /// </summary>
    /// <param name="input">Instance of BaseDefaultsRequestEmployeeExpenseWorkflowParameters_ to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(BaseDefaultsRequestEmployeeExpenseWorkflowParameters_ input)
    {
      if (input == null)
        return false;
      // Reference equality first, which matches two nulls, such as two requests with no new
      // defaults. Otherwise the stored values' own Equals decides.
      return 
        (
          this.CustomerUniqueId == input.CustomerUniqueId ||
          (this.CustomerUniqueId != null &&
          this.CustomerUniqueId.Equals(input.CustomerUniqueId))
        ) && 
        (
          this.NewDefaults == input.NewDefaults ||
          (this.NewDefaults != null &&
          this.NewDefaults.Equals(input.NewDefaults))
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
        // Seed 41, then for each non-null value multiply by 59 and add its hash. With hashes a and
        // b: 142721 + 59a + b. With NewDefaults null: 2419 + a.
        var hashCode = 41;
        if (this.CustomerUniqueId != null)
          hashCode = hashCode * 59 + this.CustomerUniqueId.GetHashCode();
        if (this.NewDefaults != null)
          hashCode = hashCode * 59 + this.NewDefaults.GetHashCode();
        // The hash reads mutable properties. Changing one after the instance is a dictionary key
        // or set entry leaves it under the old hash.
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
      // Yields no results, so DataAnnotations validation always passes.
      yield break;
    }
  }
}
