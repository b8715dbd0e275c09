using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;
    using MelmeNex.Data;
    using MelmeNex.Shared.Logging;

    /// <summary>
    /// an expression based on query result derived values
    /// </summary>
    [Serializable]
    public class QueryExpression : Expression, IVariableSource
    {
        #region Members
        private ActionDataContainer m_query = null;
        private object m_queryResult = null;
        #endregion

        #region Constructors
        /// <summary>
        /// creates a query based expression
        /// </summary>
        public QueryExpression()
            : base()
        {
        }

        /// <summary>
        /// creates a query based expression
        /// </summary>
        public QueryExpression(ActionDataContainer query)
            : this()
        {
            Query = query;
        }
        #endregion

        #region Public Members

        /// <summary>
        /// the query data prepared by the query service, cached after
        /// the first evaluation so it is only prepared once.
        /// </summary>
        [XmlIgnore]
        public object CachedActionData
        { get; set; }

        /// <summary>
        /// executes the query and returns the result
        /// </summary>
        /// <param name="args">the event that initiated this evaluation</param>
        /// <returns>the query result</returns>
        internal override object Evaluate(BaseRuleEventArg args)
        {
            // The service is looked up by the query's classification on every evaluation; only the
            // prepared query data is cached.
            IQueryService service = AdvisorSystem.Instance.RequestService(Query.Header.Classification) as IQueryService;
            if (service != null)
            {
                object formattedQueryData = CachedActionData;
                if (formattedQueryData == null)
                {
                    // Prepared once and then reused for later evaluations; changing Query does not
                    // clear this cache.
                    formattedQueryData = CachedActionData = service.PrepareQueryData(Query.ActionData);
                }
                var parameterList = EvaluateParameters(args);
                // Parameters are re-evaluated on every call, since their value expressions may
                // depend on the current event.
                object result = service.Evaluate(formattedQueryData, parameterList);

                if (!string.IsNullOrEmpty(VariableName))
                {
                    // The stored variable receives the raw result, so a DataTable is stored whole
                    // even though this expression returns only its row count.
                    SetVariable(result);
                }
                if (result is DataTable)
                {
                    // A table result is reduced to its row count, e.g. a three-row table evaluates
                    // to 3.
                    m_queryResult = (result as DataTable).Rows.Count;
                    PrintDebuggingOfQueryResult(result, formattedQueryData);
                }
                else
                {
                    m_queryResult = result;
                }
                OnEvaluated(m_queryResult, null);
                return m_queryResult;
            }
            else
            {
                AdvisorTraceSource.Instance.TraceDebug(String.Format("No service for {0} in {1}", Query.Header.Classification, this.GetType().Name));
                // With no service available the expression evaluates to 0 instead of throwing, and
                // no variable is set.
                return 0;
            }
        }
        #endregion

        #region Properties

        public override uint Version { get; set; }

        /// <summary>
        /// used to determine if the expression is evaluating as a root or sub-expression
        /// </summary>
        internal override Type ValueType
        {
            // Null defers the value type to an ancestor that defines one.
            get { return null; }
        }

        /// <summary>
        /// the query to execute and return results from
        /// </summary>
        public ActionDataContainer Query
        {
            get
            {
                return m_query;
            }
            set
            {
                if (m_query != value)
                {
                    m_query = value;
                    OnQueryChanged();
                }
            }
        }

        /// <summary>
        /// Fields parameters (Name, Value) set by rule writers
        /// </summary>
        public List<ParameterDefinition> Parameters { get; set; }
        #endregion

        #region Event Responders

        /// <summary>
        /// called when the query is changed
        /// </summary>
        private void OnQueryChanged()
        {
        }

        #endregion

        #region Protected Helpers

        protected List<Parameter> EvaluateParameters(BaseRuleEventArg args)
        {
            List<Parameter> paramObjList = null;
            // Returns null, not an empty list, when no parameters are defined.
            if ((Parameters != null) && (Parameters.Count > 0))
            {
                paramObjList = new List<Parameter>();
                for (int i = 0; i < Parameters.Count; i++)
                {
                    ParameterDefinition paramDef = Parameters[i];
                    Parameter param = new Parameter();
                    param.Name = paramDef.Name; 
                    // evaluate the value expression of the parameter definition
                    if (paramDef.Value != null)
                    {
                        // Each parameter's value expression is re-parented to this query so it
                        // resolves the same root and variables.
                        paramDef.Value.Parent = this;
                        param.Value = paramDef.Value.Evaluate(args);
                    }
                    paramObjList.Add(param);
                }
            }
            return paramObjList;
        }

        #endregion

        #region Private Members

        private void SetVariable(object resultOfQuery)
        {
            RuleVariable ruleVariable = new RuleVariable();
            ruleVariable.Value = resultOfQuery;
            ruleVariable.VariableType = RuleVariableType.Unknown;

            if (string.IsNullOrEmpty(VariableName))
            {
                AdvisorTraceSource.Instance.TraceWarning(string.Format("VariableName is not specified for ControlValueChanged expression {0}", Key));
                return;
            }

            // Written into the root's evaluation context, so sibling expressions in the same rule
            // can read the result by name; an existing variable of that name is overwritten.
            Root.EvaluationContext.Variables[VariableName] = ruleVariable;
        }

        public string VariableName
        {
            get;
            set;
        }

        public bool VariableNamesDynamicallyGenerated
        {
            get
            {
                // The only variable this source writes is the fixed VariableName.
                return false; 
            }
        }

        /// <summary>
        /// Determine if the return is a Data Table object converting object to Relevant type
        /// </summary>
        /// <param name="queryResults"> querey result </param>
        /// <param name="evaluatedAction"> object instance for return type </param>
        /// <returns> Return true if Data table </returns>
        private bool IsDataTable(object queryResults, object evaluatedAction)
        {
            bool isDataTable = false;

            if (evaluatedAction is SQLServiceData)
            {
                SQLServiceData sqlExecutionData = (SQLServiceData)evaluatedAction;
                if (sqlExecutionData.SqlType == SqlExecutionType.ExecuteDataTable)
                {
                    isDataTable = true;
                }
            }
            else if (evaluatedAction is ApplicationData)
            {
                isDataTable = true;
            }

            return isDataTable;
        }

        private void PrintDebuggingOfQueryResult(object queryResults, object evaluatedAction)
        {
        }

        #endregion
    }
}
