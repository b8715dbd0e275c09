using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Sage.Extraction.Model {
  /// <summary>
  /// Feedback for one customer, sent in a batch feedback request for payables. Both values are
  /// typed as object and are serialized as whatever they hold at runtime.
  /// </summary>
  [DataContract]
  public class BaseBatchFeedbackRequestAccountsPayableFeedback_ : IEquatable<BaseBatchFeedbackRequestAccountsPayableFeedback_>, IValidatableObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BaseBatchFeedbackRequestAccountsPayableFeedback_" /> class.
    /// </summary>
    /// <param name="customerUniqueId">A unique identifier which the customer uses to refer to the customer. It need not be a number but by default should contain only ASCII characters. (required).</param>
    /// <param name="feedback">feedback (required).</param>
    public BaseBatchFeedbackRequestAccountsPayableFeedback_(object customerUniqueId = null, object feedback = null)
    {
      // to ensure "customerUniqueId" is required (not null)
      if (customerUniqueId == null)
      {
        // Both parameters default to null but are required, so a call with no arguments always
        // throws. customerUniqueId is checked first, so when both are missing the message names
        // it.
        throw new InvalidDataException("customerUniqueId is a required property for BaseBatchFeedbackRequestAccountsPayableFeedback_ and cannot be null");
      }
      else
      {
        this.CustomerUniqueId = customerUniqueId;
      }
      // to ensure "feedback" is required (not null)
      if (feedback == null)
      {
        throw new InvalidDataException("feedback is a required property for BaseBatchFeedbackRequestAccountsPayableFeedback_ and cannot be null");
      }
      else
      {
        // The setters are public, so either value can be set back to null later. Only the
        // constructor enforces the requirement.
        this.Feedback = feedback;
      }
    }
    
    /// <summary>
    /// A unique identifier which the customer uses to refer to the customer. It need not be a number but by default should contain only ASCII characters.
    /// </summary>
    /// <value>A unique identifier which the customer uses to refer to the customer. It need not be a number but by default should contain only ASCII characters.</value>
    [DataMember(Name="customer_unique_id", EmitDefaultValue=false)]
    public object CustomerUniqueId { get; set; }

    /// <summary>
    /// Gets or Sets Feedback
    /// </summary>
    [DataMember(Name="feedback", EmitDefaultValue=false)]
    public object Feedback { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
      var sb = new StringBuilder();
      sb.Append("class BaseBatchFeedbackRequestAccountsPayableFeedback_ {\n");
      sb.Append("  CustomerUniqueId: ").Append(CustomerUniqueId).Append("\n");
      sb.Append("  Feedback: ").Append(Feedback).Append("\n");
      sb.Append("}\n");
      return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public virtual string ToJson()
    {
      // Only [DataMember] properties are written, because the class has [DataContract]. A null
      // value is omitted from the JSON rather than written as null.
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
      return this.Equals(input as BaseBatchFeedbackRequestAccountsPayableFeedback_);
    }

    /// <summary>
    /// Returns true if BaseBatchFeedbackRequestAccountsPayableFeedback_ instances are equal
    /// </summary>
    /// <param name="input">Instance of BaseBatchFeedbackRequestAccountsPayableFeedback_ to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(BaseBatchFeedbackRequestAccountsPayableFeedback_ input)
    {
      if (input == null)
        return false;
      // Reference equality first, which also matches two nulls. Otherwise each side's own Equals
      // decides, so two separate objects with equal content match only if their type overrides
      // Equals.
      return 
        (
          this.CustomerUniqueId == input.CustomerUniqueId ||
          (this.CustomerUniqueId != null &&
          this.CustomerUniqueId.Equals(input.CustomerUniqueId))
        ) && 
        (
          this.Feedback == input.Feedback ||
          (this.Feedback != null &&
          this.Feedback.Equals(input.Feedback))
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
        // b: (41*59 + a)*59 + b = 142721 + 59a + b. A null value is skipped entirely.
        var hashCode = 41;
        if (this.CustomerUniqueId != null)
          hashCode = hashCode * 59 + this.CustomerUniqueId.GetHashCode();
        if (this.Feedback != null)
          hashCode = hashCode * 59 + this.Feedback.GetHashCode();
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
      // Yields no results, so DataAnnotations validation always passes, even when a required value
      // was nulled after construction.
      yield break;
    }
  }
}
