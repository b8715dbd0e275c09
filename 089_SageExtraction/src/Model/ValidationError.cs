using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace Sage.Extraction.Model
{
    /// <summary>
    /// One validation error returned by the service. All three fields must be non-null when the
    /// object is constructed.
    /// </summary>
    [DataContract]
    public class ValidationError : IEquatable<ValidationError>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationError" /> class.
        /// </summary>
        /// <param name="loc">loc (required).</param>
        /// <param name="msg">msg (required).</param>
        /// <param name="type">type (required).</param>
        public ValidationError(object loc = default, object msg = default, object type = default)
        {
            // to ensure "loc" is required (not null)
            if (loc == null)
            {
                // The checks run in parameter order: loc, then msg, then type. If several are
                // null, only the first one is reported.
                throw new InvalidDataException("loc is a required property for ValidationError and cannot be null");
            }
            else
            {
                // The required check holds only at construction. The setters accept null
                // afterwards.
                Loc = loc;
            }
            // to ensure "msg" is required (not null)
            if (msg == null)
            {
                throw new InvalidDataException("msg is a required property for ValidationError and cannot be null");
            }
            else
            {
                Msg = msg;
            }
            // to ensure "type" is required (not null)
            if (type == null)
            {
                // This throws InvalidDataException, from System.IO, not an argument exception.
                // Callers catching ArgumentException will not see it.
                throw new InvalidDataException("type is a required property for ValidationError and cannot be null");
            }
            else
            {
                Type = type;
            }
        }
        
        /// <summary>
        /// Gets or Sets Loc
        /// </summary>
        [DataMember(Name = "loc", EmitDefaultValue = false)]
        public object Loc { get; set; }

        /// <summary>
        /// Gets or Sets Msg
        /// </summary>
        [DataMember(Name = "msg", EmitDefaultValue = false)]
        public object Msg { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false)]
        public object Type { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ValidationError {\n");
            // If Loc is a collection, Append uses its ToString, which may print the type name
            // instead of the elements.
            sb.Append("  Loc: ").Append(Loc).Append("\n");
            sb.Append("  Msg: ").Append(Msg).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON keys are loc, msg and type, taken from the DataMember names. Null members
            // are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as ValidationError);
        }

        /// <summary>
        /// Returns true if ValidationError instances are equal
        /// </summary>
        /// <param name="input">Instance of ValidationError to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ValidationError input)
        {
            if (input == null)
                return false;

            // Equality is field by field, using each value's own Equals. Two separately built
            // collections match only if their type's Equals says so.
            return 
                (
                    Loc == input.Loc ||
                    (Loc != null &&
                    Loc.Equals(input.Loc))
                ) && 
                (
                    Msg == input.Msg ||
                    (Msg != null &&
                    Msg.Equals(input.Msg))
                ) && 
                (
                    Type == input.Type ||
                    (Type != null &&
                    Type.Equals(input.Type))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // This uses the same null-skipping scheme as the other models: start at 41, and for
            // each non-null field take hash * 59 + field hash. Any overflow wraps.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;

                if (Loc != null)
                    hashCode = hashCode * 59 + Loc.GetHashCode();
                if (Msg != null)
                    hashCode = hashCode * 59 + Msg.GetHashCode();
                if (Type != null)
                    hashCode = hashCode * 59 + Type.GetHashCode();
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
            // This adds no rules beyond the constructor's null checks.
            yield break;
        }
    }
}
