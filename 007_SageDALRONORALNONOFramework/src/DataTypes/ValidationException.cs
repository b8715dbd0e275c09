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
        private readonly string m_serializedMessage;

        public ValidationException(ValidationProblemList problemList)
        {
            m_problemList = problemList;
        }

		/// <summary>
		/// Only the base data and the composed message are restored here, so ProblemList is null after deserialization.
		/// </summary>
		public ValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "ValidationMessage")
				{
					m_serializedMessage = entry.Value as string;
				}
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ValidationMessage", Message);
		}

        public ValidationProblemList ProblemList
        {
            get { return m_problemList; }
        }

        public override string Message
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Messages are joined with CRLF in list order. When ProblemList is null the
                // restored message is returned.
                if (ProblemList == null)
                {
                    return m_serializedMessage ?? base.Message;
                }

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
