using System;
using System.Runtime.Serialization;

namespace VelriNix {

    /// <summary>
    /// <para> This exception is thrown when the AcaParser encounters a line type variation that it is not prepared to deal with. </para>
    /// </summary>
    public class AcaParserUnknownLineTypeException : AcaParserException {

        /// <summary>
        /// The parser also accepts "C" and "D" lines, whatever this text says.
        /// </summary>
        internal const string _DEFAULT_MESSAGE = "The line starts with an unknown line-type value. Valid values are \"E\" (employee) and \"C\" (company).";

        /// <summary> Create an instance of this exception. </summary>
        /// <param name="line"> The line where the parser died. </param>
        public AcaParserUnknownLineTypeException(int line) : base(_DEFAULT_MESSAGE, line, _DEFAULT_COLUMN) { }

        public AcaParserUnknownLineTypeException(string message, int line) : base(message, line, _DEFAULT_COLUMN) { }

        public AcaParserUnknownLineTypeException(string message, Exception innerException, int line) : base(message, innerException, line, _DEFAULT_COLUMN) { }

        /// <summary>
        /// Line comes from the caller, and column is fixed at 1.
        /// </summary>
        protected AcaParserUnknownLineTypeException(SerializationInfo info, StreamingContext context, int line) : base(info, context, line, _DEFAULT_COLUMN) { }

    }

}
