using System;
using System.Runtime.Serialization;

namespace VelriNix {

    /// <summary>
    /// <para> This exception is thrown when an employee or covered individual does not specify an Employee Matching Key. </para>
    /// </summary>
    public class AcaParserEmptyKeyException : AcaParserException {

        /// <summary>
        /// Column is chosen by the thrower; nothing in this class fixes it.
        /// </summary>
        internal const string _DEFAULT_MESSAGE = "The employee or covered individual does not specify an Employee Matching Key.";

        /// <summary> Create an instance of this exception. </summary>
        /// <param name="line"> The line where the parser died. </param>
        /// <param name="column"> The column where the parser died. </param>
        public AcaParserEmptyKeyException(int line, int column) : base(_DEFAULT_MESSAGE, line, column) { }

        public AcaParserEmptyKeyException(string message, int line, int column) : base(message, line, column) { }

        public AcaParserEmptyKeyException(string message, Exception innerException, int line, int column) : base(message, innerException, line, column) { }

        /// <summary>
        /// Takes line and column explicitly because serialization info alone does not restore them
        /// here.
        /// </summary>
        protected AcaParserEmptyKeyException(SerializationInfo info, StreamingContext context, int line, int column) : base(info, context, line, column) { }

    }

}
