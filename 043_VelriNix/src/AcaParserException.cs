using System;
using System.Linq;
using System.Runtime.Serialization;

namespace VelriNix {

    /// <summary>
    /// <para> This exception is thrown when the AcaParser needs to die, or when some sub-parser wants the AcaParser to die. </para>
    /// </summary>
    public class AcaParserException : Exception {

        /// <summary>
        /// Line 0 as a default means Message omits the position suffix, since lines below 1 are
        /// treated as unknown.
        /// </summary>
        internal const int _DEFAULT_COLUMN = 1;
        internal const int _DEFAULT_LINE = 0;

        /// <summary>
        /// 1-based line number; values below 1 mean no position is reported.
        /// </summary>
        public int Line { get; set; }
        public int Column { get; set; }

        /// <summary> Create an instance of this exception. </summary>
        /// <param name="line"> The line where the parser died. </param>
        /// <param name="column"> The column where the parser died. </param>
        public AcaParserException(int line, int column) : base() {
            this.Line = line;
            this.Column = column;
        }

        public AcaParserException(string message, int line, int column) : base(message) {
            this.Line = line;
            this.Column = column;
        }

        public AcaParserException(string message, Exception innerException, int line, int column) : base(message, innerException) {
            this.Line = line;
            this.Column = column;
        }

        /// <summary>
        /// Line and column come from the caller, not from the serialization info.
        /// </summary>
        protected AcaParserException(SerializationInfo info, StreamingContext context, int line, int column) : base(info, context) {
            this.Line = line;
            this.Column = column;
        }

        /// <summary>
        /// Returns the full text of the message -- this implementation of Message returns both the base message and (if readily available) the line and character that cause this exception to be thrown.
        /// </summary>
        public override string Message {
            get {
                // Lines are 1-based, so 0 or below means "no position" and only the base text is
                // returned.
                if (this.Line < 1) {
                    return this.GetBaseMessage();
                }

                // Adds a period only when the message does not already end in punctuation, so "Bad
                // key" gives "Bad key. At line 4, column 3." An empty base message would throw on
                // Last().
                return string.Format("{0}{1} At line {2}, column {3}.", base.Message, char.IsPunctuation(base.Message.Last()) ? "" : ".", this.Line, this.Column);
            }
        }

        /// <summary>
        /// Returns the base message of this exception, that is, the message as defined initially by message parameter; but without the appended line:character line response.
        /// </summary>
        /// <returns>The base message as defined initially by message parameter; but without the appended line:character line response.</returns>
        public virtual string GetBaseMessage() {
            return base.Message;
        }

    }

}
