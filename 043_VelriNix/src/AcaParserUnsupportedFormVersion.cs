using System;
using System.Runtime.Serialization;

namespace VelriNix {

    /// <summary>
    /// <para> This exception is thrown when the AcaParser encounters a FilingVersion that is not in the supported versions enumeration. </para>
    /// </summary>
    public class AcaParserUnsupportedFormVersion : AcaParserException {

        /// <summary>
        /// Version errors use line 0, so no position suffix is added.
        /// </summary>
        internal const string _DEFAULT_MESSAGE = "The specified form version cannot be parsed because it is not currently supported.";

        /// <summary>
        /// Stored as the enum name for enum overloads, such as "F1094B".
        /// </summary>
        public string FormVersion { get; set; }

        /// <summary> Create an instance of this exception. </summary>
        /// <param name="formVersion"> The form version that was attempted. </param>
        public AcaParserUnsupportedFormVersion(string formVersion) : base(_DEFAULT_MESSAGE, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion;
        }

        /// <summary>
        /// A null enum throws ArgumentNullException through GetEnumName.
        /// </summary>
        public AcaParserUnsupportedFormVersion(Enum formVersion) : base(_DEFAULT_MESSAGE, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion.GetEnumName();
        }

        public AcaParserUnsupportedFormVersion(string message, string formVersion) : base(message, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion;
        }

        public AcaParserUnsupportedFormVersion(string message, Enum formVersion) : base(message, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion.GetEnumName();
        }

        public AcaParserUnsupportedFormVersion(string message, Exception innerException, string formVersion) : base(message, innerException, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion;
        }

        public AcaParserUnsupportedFormVersion(string message, Exception innerException, Enum formVersion) : base(message, innerException, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion.GetEnumName();
        }

        /// <summary>
        /// Serialization info does not restore FormVersion; the caller passes it in.
        /// </summary>
        protected AcaParserUnsupportedFormVersion(SerializationInfo info, StreamingContext context, string formVersion) : base(info, context, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion;
        }

        protected AcaParserUnsupportedFormVersion(SerializationInfo info, StreamingContext context, Enum formVersion) : base(info, context, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormVersion = formVersion.GetEnumName();
        }

        /// <summary>
        /// Returns the full text of the message -- this implementation of Message returns both the base message and the FormVersion that caused the issue (if defined while throwing the exception).
        /// </summary>
        public override string Message {
            get {
                // Adds the version in quotes only when it is set; for example: ... Form version
                // attempted: "F1094C".
                return string.Format(
                    "{0}{1}{2}{3}{2}"
                    , base.Message
                    , string.IsNullOrEmpty(this.FormVersion) ? "" : " Form version attempted: "
                    , string.IsNullOrEmpty(this.FormVersion) ? "" : "\""
                    , this.FormVersion
                );
            }
        }

        /// <summary>
        /// Returns the base message of this exception, that is, the message as defined initially by message parameter; but without the 'FormVersion: ' message.
        /// </summary>
        /// <returns>The base message as defined initially by message parameter; but without the 'FormVersion: ' message.</returns>
        public override string GetBaseMessage() {
            // Returns the message without the form-version suffix.
            return base.GetBaseMessage();
        }

    }

}
