using System;
using System.Runtime.Serialization;

namespace VelriNix {

    /// <summary>
    /// <para> This exception is thrown when the AcaParser encounters a FilingYear that is not in the supported years enumeration. </para>
    /// </summary>
    public class AcaParserUnsupportedFormYear : AcaParserException {

        /// <summary>
        /// Year errors use line 0, so the base Message never adds a position suffix.
        /// </summary>
        internal const string _DEFAULT_MESSAGE = "The specified form year cannot be parsed because it is not currently supported.";

        /// <summary>
        /// Stored as the enum name for enum overloads, so Y2022 is shown as "Y2022" rather than
        /// 2022.
        /// </summary>
        public string FormYear { get; set; }

        /// <summary> Create an instance of this exception. </summary>
        /// <param name="formYear"> The form year that was attempted. </param>
        public AcaParserUnsupportedFormYear(string formYear) : base(_DEFAULT_MESSAGE, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear;
        }

        /// <summary>
        /// Throws ArgumentNullException through GetEnumName when formYear is null.
        /// </summary>
        public AcaParserUnsupportedFormYear(Enum formYear) : base(_DEFAULT_MESSAGE, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear.GetEnumName();
        }

        public AcaParserUnsupportedFormYear(string message, string formYear) : base(message, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear;
        }

        public AcaParserUnsupportedFormYear(string message, Enum formYear) : base(message, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear.GetEnumName();
        }

        public AcaParserUnsupportedFormYear(string message, Exception innerException, string formYear) : base(message, innerException, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear;
        }

        public AcaParserUnsupportedFormYear(string message, Exception innerException, Enum formYear) : base(message, innerException, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear.GetEnumName();
        }

        /// <summary>
        /// Serialization info does not restore FormYear; the caller passes it in.
        /// </summary>
        protected AcaParserUnsupportedFormYear(SerializationInfo info, StreamingContext context, string formYear) : base(info, context, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear;
        }

        protected AcaParserUnsupportedFormYear(SerializationInfo info, StreamingContext context, Enum formYear) : base(info, context, _DEFAULT_LINE, _DEFAULT_COLUMN) {
            this.FormYear = formYear.GetEnumName();
        }

        /// <summary>
        /// Returns the full text of the message -- this implementation of Message returns both the base message and the FormYear that caused the issue (if defined while throwing the exception).
        /// </summary>
        public override string Message {
            get {
                // Appends the year in quotes only when it is set; for example: ... Form year
                // attempted: "Y2022".
                return string.Format(
                    "{0}{1}{2}{3}{2}"
                    , base.Message
                    , string.IsNullOrEmpty(this.FormYear) ? "" : " Form year attempted: "
                    , string.IsNullOrEmpty(this.FormYear) ? "" : "\""
                    , this.FormYear
                );
            }
        }

        /// <summary>
        /// Returns the base message of this exception, that is, the message as defined initially by message parameter; but without the 'FormYear: ' message.
        /// </summary>
        /// <returns>The base message as defined initially by message parameter; but without the 'FormYear: ' message.</returns>
        public override string GetBaseMessage() {
            // Returns the message without the form-year suffix.
            return base.GetBaseMessage();
        }

    }

}
