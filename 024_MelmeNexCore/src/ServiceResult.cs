using System;
using MelmeNex.Shared;

namespace MelmeNex.Core
{
    /// <summary>
    /// Wraps the data object used to transfer the result of a chained service back to the Agent
    /// </summary>
    public struct ChainedSrvcResult
    {
        /// <summary>
        /// Carries a chained service result together with two status codes that callers check
        /// separately.
        /// </summary>
        public object Result;
        public ChainedSrvcRC RC;
        public RuleExecutionState RuleExecRC;

        /// <summary>
        /// Defaults both status codes to Ok.
        /// </summary>
        public ChainedSrvcResult(object result)
            : this(result, ChainedSrvcRC.Ok, RuleExecutionState.Ok)
        {
        }

        public ChainedSrvcResult(object result, ChainedSrvcRC rc, RuleExecutionState ruleExecRC)
        {
            Result = result;
            RC = rc;
            RuleExecRC = ruleExecRC;

        }

        /// <summary>
        /// Returns a fresh value each time. Empty means failure (Error/NotSet), unlike OkEmpty,
        /// which is a successful null result.
        /// </summary>
        public static ChainedSrvcResult Empty
        {
            get { return new ChainedSrvcResult() { Result = null, RC = ChainedSrvcRC.Error, RuleExecRC = RuleExecutionState.NotSet }; }
        }

        public static ChainedSrvcResult OkEmpty
        {
            get { return new ChainedSrvcResult() { Result = null, RC = ChainedSrvcRC.Ok, RuleExecRC = RuleExecutionState.Ok }; }
        }

    }


    /// <summary>
    /// Exception that's thrown when there is a problem during execution of a rule.
    /// </summary>
    public class RuleExecutionException : Exception
    {
        /// <summary>
        /// RC records why the rule failed, so handlers can branch on it rather than parsing the
        /// message.
        /// </summary>
        public RuleExecutionException(string msg, RuleExecutionState rc)
            : this(msg, rc, null)
        {
        }

        public RuleExecutionException(string msg, RuleExecutionState rc, Exception innerEx)
            : base(msg, innerEx)
        {
            RC = rc;
        }

        /// <summary>
        /// Reason for this exception.
        /// </summary>
        public RuleExecutionState RC { get; private set; }
    }

}
