using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Sage.Extraction.Model {
  /// <summary>
  /// Tracking ids the service returns when it accepts a request for background processing. Both ids
  /// are typed as object, so they keep whatever the JSON held, and equality and hashing depend on
  /// that runtime type.
  /// </summary>
  [DataContract]
  public class BaseAsyncResponse : IEquatable<BaseAsyncResponse>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseAsyncResponse" /> class.
    /// </summary>
    /// <param name="requestUuid">A unique id representing this specific request. (required).</param>
    /// <param name="orchestrationId">A unique id for the background workflow corresponding with this instance of the request. (required).</param>
    public BaseAsyncResponse(object requestUuid = null, object orchestrationId = null)
    {
      // to ensure "requestUuid" is required (not null)
      if (requestUuid == null)
      {
        // Both parameters default to null but are required, so calling the constructor with no
        // arguments always throws. RequestUuid is checked first, so when both are missing the
        // message names it.
        throw new InvalidDataException("requestUuid is a required property for BaseAsyncResponse and cannot be null");
      }
      else
      {
        this.RequestUuid = requestUuid;
      }
      // to ensure "orchestrationId" is required (not null)
      if (orchestrationId == null)
      {
        throw new InvalidDataException("orchestrationId is a required property for BaseAsyncResponse and cannot be null");
      }
      else
      {
        // The setters are public, so either id can be set back to null later. This check only
        // covers construction.
        this.OrchestrationId = orchestrationId;
      }
    }
    
    /// <summary>
    /// A unique id representing this specific request.
    /// </summary>
    /// <value>A unique id representing this specific request.</value>
    [DataMember(Name="request_uuid", EmitDefaultValue=false)]
    public object RequestUuid { get; set; }

    /// <summary>
    /// A unique id for the background workflow corresponding with this instance of the request.
    /// </summary>
    /// <value>A unique id for the background workflow corresponding with this instance of the request.</value>
    [DataMember(Name="orchestration_id", EmitDefaultValue=false)]
    public object OrchestrationId { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class BaseAsyncResponse {\n");
      sb.Append("  RequestUuid: ").Append(RequestUuid).Append("\n");
      sb.Append("  OrchestrationId: ").Append(OrchestrationId).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Because of [DataContract], only the [DataMember] properties are written.
      // EmitDefaultValue=false drops a null id from the JSON instead of writing null.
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
      return this.Equals(input as BaseAsyncResponse);
    }

    /// <summary>
    /// Returns true if BaseAsyncResponse instances are equal
    /// </summary>
    /// <param name="input">Instance of BaseAsyncResponse to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(BaseAsyncResponse input)
    {
      if (input == null)
        return false;
      // Here == is reference equality on object, so it also matches two nulls. Otherwise the
      // stored values decide through their own Equals.
      return 
        (
          this.RequestUuid == input.RequestUuid ||
          (this.RequestUuid != null &&
          this.RequestUuid.Equals(input.RequestUuid))
        ) && 
        (
          this.OrchestrationId == input.OrchestrationId ||
          (this.OrchestrationId != null &&
          this.OrchestrationId.Equals(input.OrchestrationId))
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
        // Seed 41, then for each non-null id multiply by 59 and add its hash. With hashes a and b:
        // (41*59 + a)*59 + b = 142721 + 59a + b. A null id skips both the multiply and the add.
        var hashCode = 41;
        if (this.RequestUuid != null)
          hashCode = hashCode * 59 + this.RequestUuid.GetHashCode();
        if (this.OrchestrationId != null)
          hashCode = hashCode * 59 + this.OrchestrationId.GetHashCode();
        // The hash follows mutable properties. Changing an id after the instance is used as a
        // dictionary key or set entry leaves it under the old hash.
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
      // No checks run, so DataAnnotations validation always reports this object valid, even if a
      // required id was set to null after construction.
      yield break;
    }
  }
}
