using System;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Domain.Exceptions;

/// <summary>
/// Signifies that the current operation failed on validation, and specific <see cref="ValidationProblem"/> will
/// be exposed via the <see cref="ProblemList"/> property.
/// </summary>
public sealed class ValidationException : DomainException
{
    private readonly ValidationProblemList m_problemList;

    /// <summary>
    /// This constructor leaves ProblemList null, so Message falls back to the base message.
    /// </summary>
    internal ValidationException(string message, Exception innerException) : base(message, innerException)
    {
    }

    internal ValidationException(ValidationProblemList problemList)
    {
        m_problemList = problemList;
    }

    /// <summary>
    /// The list of validation problems encountered during this validation operation. 
    /// </summary>
    public ValidationProblemList ProblemList
    {
        get { return m_problemList; }
    }

    public override string Message
    {
        get
        {
            if (this.ProblemList == null)
                return base.Message;

            // Problem messages are joined with CRLF, so two problems "A" and "B" give "A\r\nB". An
            // empty list gives an empty string, not the base message.
            StringBuilder sb = new StringBuilder();
            foreach (var problem in this.ProblemList)
            {
                if (sb.Length > 0) sb.Append("\r\n");
                sb.Append(problem.Message);
            }
            return sb.ToString();
        }
    }
}
