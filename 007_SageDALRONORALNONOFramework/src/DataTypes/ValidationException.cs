using System;
using System.Text;
using System.Runtime.Serialization;


namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// ValidationException provides an message that is used
    /// when an object fails validation
    /// </summary>
    [Serializable]
    public sealed class ValidationException : FrameworkException
    {
        private readonly ValidationProblemList m_problemList;

        public ValidationException(ValidationProblemList problemList)
        {
            m_problemList = problemList;
        }

		/// <summary>
		/// Only the base data is restored here, so ProblemList is null after deserialization.
		/// </summary>
		public ValidationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public ValidationProblemList ProblemList
        {
            get { return m_problemList; }
        }

        public override string Message
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Messages are joined with CRLF in list order. Message throws when ProblemList is
                // null.
                foreach (ValidationProblem problem in ProblemList)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append("\r\n");
                    }

                    sb.Append(problem.Message);
                }

                return sb.ToString();
            }
        }
    }
}
