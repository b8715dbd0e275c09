using System.Data;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	/// <summary>
	/// Immutable snapshot of a command and how it was issued; every field is set once in the
	/// constructor and only read afterwards.
	/// </summary>
	public class LastDbCommand
	{
		// these just hold the values passed into the constructor
		private readonly IDbCommand m_command;
        private readonly int m_groupNumber;
        private readonly int m_numberOfParameters;
        private readonly LastDbOperationType m_operationType;

    /// <summary>
    /// Shorter overloads chain to the full constructor, defaulting the group number and parameter
    /// count to 0.
    /// </summary>
    public LastDbCommand(IDbCommand cmd, LastDbOperationType type)
      : this(cmd, type, 0)
    {
    }

    public LastDbCommand(IDbCommand cmd, LastDbOperationType type, int groupNumber)
      : this(cmd, type, groupNumber, 0)
    {
    }

        public LastDbCommand(IDbCommand cmd, LastDbOperationType type, int groupNumber, int numberOfParameters)
		{
			m_command = cmd;
			m_operationType = type;
			m_groupNumber = groupNumber;
            m_numberOfParameters = numberOfParameters;
		}

        // Readonly properties to expose values
        public IDbCommand Command
		{
			get { return m_command; }
		}

		public int GroupNumber
		{
            get { return m_groupNumber; }
		}

        public LastDbOperationType OperationType
        {
            get { return m_operationType; }
        }

        /// <summary>
        /// Returns the number of parameters in this IDbCommand
        /// (Stored here so that it does not have to be recalculated later).
        /// </summary>
        public int NumberOfParameters
        {
            // Reports the count given to the constructor, not the command's live Parameters.Count,
            // so it can differ if parameters change later.
            get { return m_numberOfParameters; }
        }
	}
}
