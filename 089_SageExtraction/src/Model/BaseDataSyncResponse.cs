using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Sage.Extraction.Model {
  /// <summary>
  /// Result of a data sync call. Results is typed as object, so it holds whatever shape the JSON
  /// had.
  /// </summary>
  [DataContract]
  public class BaseDataSyncResponse : IEquatable<BaseDataSyncResponse>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseDataSyncResponse" /> class.
    /// </summary>
    /// <param name="results">results (required).</param>
    public BaseDataSyncResponse(object results = null)
    {
      // to ensure "results" is required (not null)
      if (results == null)
      {
        // The parameter defaults to null but is required, so a call with no arguments always
        // throws.
        throw new InvalidDataException("results is a required property for BaseDataSyncResponse and cannot be null");
      }
      else
      {
        this.Results = results;
      }
    }
    
    /// <summary>
    /// Gets or Sets Results
    /// </summary>
    [DataMember(Name="results", EmitDefaultValue=false)]
    public object Results { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class BaseDataSyncResponse {\n");
      sb.Append("  Results: ").Append(Results).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Only the [DataMember] property is written. If Results was set to null after construction,
      // the JSON is an empty object.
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
      return this.Equals(input as BaseDataSyncResponse);
    }

    /// <summary>
    /// Returns true if BaseDataSyncResponse instances are equal
    /// </summary>
    /// <param name="input">Instance of BaseDataSyncResponse to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(BaseDataSyncResponse input)
    {
      if (input == null)
        return false;
      // Reference equality covers two nulls. Otherwise the stored value's own Equals decides.
      return 
        (
          this.Results == input.Results ||
          (this.Results != null &&
          this.Results.Equals(input.Results))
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
        // With one property the hash is 41*59 + h = 2419 + h, or just 41 when Results is null.
        var hashCode = 41;
        if (this.Results != null)
          hashCode = hashCode * 59 + this.Results.GetHashCode();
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
