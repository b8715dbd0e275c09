/*
 * Decorates another IDbCommand: properties, Cancel, Prepare, CreateParameter and Dispose forward
 * straight to the wrapped command. Each Execute method first checks the parameter count against a
 * limit shared by all instances, then runs the wrapped command. When LoggingEnabled is on,
 * StartCommand records the time and operation name. FinishCommand runs from a finally block even
 * when execution fails, and builds a text line with the thread id, elapsed seconds, result,
 * command text and parameter values.
 */
using System;
using System.Data;
using System.Text;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	/// <summary>
	/// A wrapper for a database command that can be configured to log database calls.
	/// </summary>
	public class DebugDbCommand : IDbCommand
	{
		/// <summary>
		/// A wrapper for a database command that can be configured to log database calls.
		/// </summary>
		public DebugDbCommand(IDbCommand command, bool enableLogging)
		{
			// The wrapped command is held by reference and disposed when this wrapper is disposed.
			mCommand = command;
			this.LoggingEnabled = enableLogging;
		}
		
		#region Properties
		public IDbCommand InternalCommand {get {return mCommand;}}

		public bool LoggingEnabled { get; set; }
		#endregion

		#region IDbCommand Members

		public void Dispose()
		{
			InternalCommand.Dispose();
		}

		public string CommandText
		{
			get
			{
				return InternalCommand.CommandText;
			}
			set
			{
				InternalCommand.CommandText = value;
			}
		}

		public int CommandTimeout
		{
			get
			{
				return InternalCommand.CommandTimeout;
			}
			set
			{
				InternalCommand.CommandTimeout = value;
			}
		}

		public CommandType CommandType
		{
			get
			{
				return InternalCommand.CommandType;
			}
			set
			{
				InternalCommand.CommandType = value;
			}
		}

		public IDbConnection Connection
		{
			get
			{
				return InternalCommand.Connection;
			}
			set
			{
				InternalCommand.Connection = value;
			}
		}

		public IDataParameterCollection Parameters
		{
			get { return InternalCommand.Parameters; }
		}

		public IDbTransaction Transaction
		{
			get
			{
				return InternalCommand.Transaction;
			}
			set
			{
				InternalCommand.Transaction = value;
			}
		}

		public UpdateRowSource UpdatedRowSource
		{
			get
			{
				return InternalCommand.UpdatedRowSource;
			}
			set
			{
				InternalCommand.UpdatedRowSource = value;
			}
		}

		public void Cancel()
		{
			InternalCommand.Cancel();
		}

		public IDbDataParameter CreateParameter()
		{
			return InternalCommand.CreateParameter();
		}

		public int ExecuteNonQuery()
		{
			// Starts at -1 so a failed or rejected execution reports -1 in the finishing step.
			int retVal = -1;
			try
			{
				StartCommand("ExecuteNonQuery");
                // The limit check sits inside the try, so a rejected command still passes through
                // FinishCommand.
                CheckParameterLimits();
                retVal = InternalCommand.ExecuteNonQuery();
			}
			finally
			{
				this.FinishCommand(retVal);
			}
			return retVal;
		}

		public IDataReader ExecuteReader()
		{
			IDataReader retVal = null;
			try
			{
				StartCommand("ExecuteReader");
                CheckParameterLimits();
                retVal = InternalCommand.ExecuteReader();
			}
			finally
			{
				// The reader's RecordsAffected is reported, or -1 when no reader was obtained.
				int result = (retVal != null) ? retVal.RecordsAffected : -1;
				FinishCommand(result);
			}
			return retVal;
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			IDataReader retVal = null;
			try
			{
				StartCommand("ExecuteReader");
                CheckParameterLimits();
                retVal = InternalCommand.ExecuteReader(behavior);
			}
			finally
			{
				int result = (retVal != null) ? retVal.RecordsAffected : -1;
				FinishCommand(result);
			}
			return retVal;
		}

		public object ExecuteScalar()
		{
			object retVal = null;
			try
			{
				StartCommand("ExecuteReader");
                CheckParameterLimits();
                retVal = InternalCommand.ExecuteScalar();
			}
			finally
			{
				// The scalar value itself, which may be null, is the reported result.
				FinishCommand(retVal);
			}

			return retVal;
		}

		public void Prepare()
		{
			InternalCommand.Prepare();
		}

		#endregion

        #region logging

        private void StartCommand(string execution)
        {
            if (LoggingEnabled)
            {
                mStartTime = DateTime.Now;
                mExecution = execution;
            }
        }
        private void FinishCommand(object ret)
        {
            if (LoggingEnabled)
            {
                // Measured from the start time stored on this instance by StartCommand. A start at
                // 10.00 s and a finish at 10.25 s gives 0.25.
                TimeSpan execTime = DateTime.Now - mStartTime;
                string logText = string.Format("SQL - Thread: {0} | {1} | {2} secs | result: {3} | Stmt: {4} | Parms: {5}",
                                               System.Threading.Thread.CurrentThread.ManagedThreadId,
                                               mExecution,
                                               execTime.TotalSeconds,
                                               ret,
                                               InternalCommand.CommandText,
                                               ParameterString);
            }
        }

        /// <summary>
        /// Gets a formatted string of the parameters
        /// </summary>
        private string ParameterString
        {
            get
            {
                // Values are joined with ", ", so 5 and abc give "5, abc". "<None>" is returned
                // when the joined text is empty, as with no parameters or a single parameter whose
                // value is null.
                StringBuilder paramStr = new StringBuilder();
                bool first = true;

                IDataParameterCollection parameters = InternalCommand.Parameters;
                foreach (IDataParameter parameter in parameters)
                {
                    if (!first)
                        paramStr.Append(", ");
                    first = false;
                    paramStr.Append(parameter.Value);
                }
                if (paramStr.Length == 0)
                    return "<None>";
                return paramStr.ToString();
            }
        }
        #endregion

        #region Member variables
        private IDbCommand mCommand;

        private DateTime mStartTime;
        private string mExecution;
        #endregion

        #region SQL Parameters
        private void CheckParameterLimits()
        {
            // The limit is inclusive: with the default 3000, a command with 3000 parameters runs
            // and one with 3001 throws before reaching the database.
            if (Parameters.Count > s_MaxParameters)
            {
                throw new InvalidOperationException("The number of SQL parameters on this command has exceeded the supported number.");
            }
        }

        /// <summary>
        /// Static, so changing MaxParameters affects every DebugDbCommand in the process.
        /// </summary>
        private static UInt32 s_MaxParameters = 3000;

        public static UInt32 MaxParameters
        {
            get
            {
                return s_MaxParameters;
            }
            set
            {
                // Since the type is unsigned, only 0 is rejected here.
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("MaxParameters", "Value must be greater than zero.");
                }
                s_MaxParameters = value;
            }
        }
        #endregion
    }
}
