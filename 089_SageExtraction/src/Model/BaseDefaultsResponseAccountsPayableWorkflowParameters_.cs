using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Sage.Extraction.Model {
  /// <summary>
  /// Response carrying the payables workflow defaults. Unlike the request models, the value is
  /// strongly typed as AccountsPayableWorkflowParameters rather than object.
  /// </summary>
  [DataContract]
  public class BaseDefaultsResponseAccountsPayableWorkflowParameters_ : IEquatable<BaseDefaultsResponseAccountsPayableWorkflowParameters_>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseDefaultsResponseAccountsPayableWorkflowParameters_" /> class.
    /// </summary>
    /// <param name="defaults">defaults (required).</param>
    public BaseDefaultsResponseAccountsPayableWorkflowParameters_(AccountsPayableWorkflowParameters defaults = null)
    {
      // to ensure "defaults" is required (not null)
      if (defaults == null)
      {
        // The parameter defaults to null but is required, so a call with no arguments always
        // throws.
        throw new InvalidDataException("defaults is a required property for BaseDefaultsResponseAccountsPayableWorkflowParameters_ and cannot be null");
      }
      else
      {
        this.Defaults = defaults;
      }
    }
    
    /// <summary>
    /// Gets or Sets Defaults
    /// </summary>
    [DataMember(Name="defaults", EmitDefaultValue=false)]
    public AccountsPayableWorkflowParameters Defaults { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class BaseDefaultsResponseAccountsPayableWorkflowParameters_ {\n");
      // Appends the nested object's own ToString, so its layout sits inside this one's.
      sb.Append("  Defaults: ").Append(Defaults).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Defaults is written as a nested JSON object under "defaults". If it was set to null after
      // construction, the key is omitted.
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
      return this.Equals(input as BaseDefaultsResponseAccountsPayableWorkflowParameters_);
    }

    /// <summary>
    /// Returns true if BaseDefaultsResponseAccountsPayableWorkflowParameters_ instances are equal
    /// </summary>
    /// <param name="input">Instance of BaseDefaultsResponseAccountsPayableWorkflowParameters_ to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(BaseDefaultsResponseAccountsPayableWorkflowParameters_ input)
    {
      if (input == null)
        return false;
      // Reference equality covers two nulls. Otherwise AccountsPayableWorkflowParameters.Equals
      // decides.
      return 
        (
          this.Defaults == input.Defaults ||
          (this.Defaults != null &&
          this.Defaults.Equals(input.Defaults))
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
        // With one property the hash is 41*59 + h = 2419 + h, where h comes from the nested
        // object, or just 41 when Defaults is null.
        var hashCode = 41;
        if (this.Defaults != null)
          hashCode = hashCode * 59 + this.Defaults.GetHashCode();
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
