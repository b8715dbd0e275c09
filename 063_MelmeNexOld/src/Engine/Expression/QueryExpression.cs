/*
 * Runs a stored query and returns its result as this expression's value. Evaluate picks a query
 * service by the query header's classification and prepares the query data once, then caches it.
 * It evaluates the parameter expressions afresh on every call and hands both to the service. The
 * result may then be published as a rule variable in the root's evaluation context under
 * VariableName.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Query Expression, represents retrieving a value from a query.
    /// </summary>
    [Serializable]
    public class QueryExpression : Expression, IVariableSource
    {
        private const uint SCHEMA_VERSION = 2;

        #region ctor

        /// <summary>
        /// Default constructor for serialization.
        /// </summary>
        public QueryExpression() : base()
        { }

        /// <summary>
        /// Optional Constructor.
        /// </summary>
        /// <param name="query"></param>
        public QueryExpression(ActionDataContainer query)
            : this()
        {
            Query = query;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Holds the service-prepared form of Query.ActionData after the first Evaluate; XmlIgnore
        /// keeps it out of XML serialization, so a deserialized expression prepares again on its
        /// first evaluation.
        /// </summary>
        [XmlIgnore]
        public Object CachedActionData { get; set; }

        #endregion

        #region Overrides

        internal override object Evaluate(BaseWindowEventArgs args)
        {
            IQueryService queryService = QueryServiceMetaFactory.Instance.RequestService(Query.Header.Classification);

            Object preparedData = CachedActionData;

            // Preparation happens only while the cache is null; later calls reuse the same object.
            if (preparedData == null)
            {
                CachedActionData = queryService.PrepareQueryData(Query.ActionData);
                preparedData = CachedActionData;
            }

            List<Parameter> evaluatedParameters = EvaluateParameters(args);
            // Because the cached object is shared across calls, its WindowIdentification is
            // overwritten with the current window each time before the query runs.
            if (preparedData is ActionDataBase)
            {
                // Assign current window WindowIdentification in CSLA proxy just in case the query as a criteria
                // on a child list property.
                (preparedData as ActionDataBase).WindowIdentification = args.WindowElement;
            }
            object value = queryService.Evaluate(preparedData, evaluatedParameters);
            
            m_queryResult = value;

            if (!String.IsNullOrEmpty(VariableName))
            {
                SetVariable();
            }
            
            // Passes null instead of args to OnEvaluated, as ConstantExpression does.
            OnEvaluated(value, null);

            return value;
        }

        public override uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(Version);
            }
        }

        internal override Type ValueType
        {
           // No fixed value type is reported, unlike the boolean operators that return
           // typeof(bool).
           get { return null; }
        }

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

        public List<ParameterDefinition> Parameters
        {
            get;
            set;
        }

        ActionDataContainer m_query;

        #endregion

        #region Event Handlers

        private void OnQueryChanged()
        {
        }

        #endregion

        #region Helpers

        protected List<Parameter> EvaluateParameters(BaseWindowEventArgs args)
        {
            List<Parameter> evaluatedParameters = null;
            // A null or empty Parameters list yields null, not an empty list, and that null is
            // what reaches the query service.
            if (Parameters != null && Parameters.Count > 0)
            {
                evaluatedParameters = new List<Parameter>();

                for (int i = 0; i < Parameters.Count; i++)
                {
                    ParameterDefinition parameterDefinition = Parameters[i];

                    Parameter param = new Parameter();
                    param.Name = parameterDefinition.Name;

                    if (parameterDefinition.Value != null)
                    {
                        // Each parameter expression is reparented to this query before it is
                        // evaluated, on every call; a definition without a Value expression still
                        // yields a Parameter carrying only its Name.
                        parameterDefinition.Value.Parent = this;

                        param.Value = parameterDefinition.Value.Evaluate(args);
                    }

                    evaluatedParameters.Add(param);
                }
            }

            return evaluatedParameters;
        }

        #endregion

        #region Variables

        private void SetVariable()
        {
            RuleVariable variable = new RuleVariable();
            variable.Value = m_queryResult;
            variable.VariableType = RuleVariableType.Unknown;

            if (String.IsNullOrEmpty(VariableName))
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Warning,
                    String.Format("VariableName is not specified for ControlValueChanged expression {0}", Key));
            }
            else
            {
                // Each evaluation assigns a fresh RuleVariable holding the latest result to the
                // entry named VariableName.
                Root.EvaluationContext.Variables[VariableName] = variable;
            }
        }
        #endregion
        #region Data
        public string VariableName { get; set; }
        private object m_queryResult;
        #endregion

    }
}
