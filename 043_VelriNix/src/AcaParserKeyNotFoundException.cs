using System;
using System.Runtime.Serialization;

namespace VelriNix {

    /// <summary>
    /// <para> This exception is thrown when the AcaParser encounters an Employee Matching Key that is not found in the employee list, and makes formulating a batch impossible. </para>
    /// </summary>
    public class AcaParserKeyNotFoundException : AcaParserException {

        internal const string _DEFAULT_MESSAGE = "The covered individual has an Employee Matching Key that does not match any keys on any employees in the employee list.";

        /// <summary>
        /// Shown in Message only when not null or empty.
        /// </summary>
        public string Key { get; set; }

        /// <summary> Create an instance of this exception. </summary>
        /// <param name="line"> The line where the parser died. </param>
        /// <param name="column"> The column where the parser died. </param>
        /// <param name="key"> The employee key that was used but invalid. </param>
        public AcaParserKeyNotFoundException(int line, int column, string key) : base(_DEFAULT_MESSAGE, line, column) {
            this.Key = key;
        }

        public AcaParserKeyNotFoundException(string message, int line, int column, string key) : base(message, line, column) {
            this.Key = key;
        }

        public AcaParserKeyNotFoundException(string message, Exception innerException, int line, int column, string key) : base(message, innerException, line, column) {
            this.Key = key;
        }

        protected AcaParserKeyNotFoundException(SerializationInfo info, StreamingContext context, int line, int column, string key) : base(info, context, line, column) {
            this.Key = key;
        }

        /// <summary>
        /// Returns the full text of the message -- this implementation of Message returns both the base message, the Key that caused the issue (if defined while throwing the exception), and (if readily available) the line and character that cause this exception to be thrown.
        /// </summary>
        public override string Message {
            get {
                // Calls base.Message, so the line/column suffix is included before the quoted key;
                // for example: ... At line 7, column 3. Key attempted: "123".
                return string.Format(
                    "{0}{1}{2}{3}{2}"
                    , base.Message
                    , string.IsNullOrEmpty(this.Key) ? "" : " Key attempted: "
                    , string.IsNullOrEmpty(this.Key) ? "" : "\""
                    , this.Key
                );
            }
        }

        /// <summary>
        /// Returns the base message of this exception, that is, the message as defined initially by message parameter; but without the 'Key: ' message or the appended line:character line response.
        /// </summary>
        /// <returns>The base message as defined initially by message parameter; but without the 'Key: ' message or the appended line:character line response.</returns>
        public override string GetBaseMessage() {
            // Defers to the base, which returns the raw message without the key or position.
            return base.GetBaseMessage();
        }

    }

}
