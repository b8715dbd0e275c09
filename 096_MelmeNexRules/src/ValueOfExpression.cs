using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;
    using MelmeNex.Shared.Logging;

    /// <summary>
    /// expression that returns the value stored in a variable. if the resulttype is set will return
    /// the ValueConvert.CastToType() conversion of the value
    /// </summary>
    [Serializable]
    public class ValueOfExpression : Expression
	{
		/// <summary>
		/// Constructor for valueOfExpression
		/// </summary>
		public ValueOfExpression()
		{
			// empty expression ctor needed for serialization
		}

		/// <summary>
		/// the variable name to get the value of
		/// </summary>
		public string VariableName
		{ get; set; }

		/// <summary>
		/// sometimes we want the value at a specific location such as
		/// column 1 of a data row, in this case, set the FieldIndex
		/// </summary>
		public int? FieldIndex
		{ get; set; }

        /// <summary>
        /// the Value of the field whose name is specified by FieldName
        /// </summary>
        public string FieldName
        { get; set; }

		/// <summary>
		/// sometimes we want to cast the value to a specific type...
		/// in this case, set the desired type
		/// </summary>
		public ValueTypes? ResultType
		{ get; set; }

		/// <summary>
		/// returns the value stored in the variable VariableName
		/// </summary>
		/// <param name="args">the event that initiated this evaluation</param>
		/// <returns>the variable value</returns>
		internal override object Evaluate(BaseRuleEventArg args)
		{
			object result = null;
			// A context set beforehand is used once; otherwise the root's context is used. It is
			// cleared after every evaluation.
			if (EvaluationContext == null)
			{
				EvaluationContext = Root.EvaluationContext;
			}
			RuleVariable variable = null;

            if (string.IsNullOrEmpty(VariableName))
            {
                AdvisorTraceSource.Instance.TraceException(string.Format("VariableName is not specified for ValueOfExpression {0}", this.Key));
            }
            else if (EvaluationContext.Variables.ContainsKey(VariableName))
            {
                variable = EvaluationContext.Variables[VariableName];
            }
            else
            {
                AdvisorTraceSource.Instance.TraceException(string.Format("Variable {0} is not set for ValueOfExpression {1}", VariableName, this.Key));
            }

			if (variable != null)
			{
				if (FieldIndex != null)
				{
					// FieldIndex takes precedence over FieldName when both are set.
					result = GetIndexedValue(variable, (int)FieldIndex);
				}
                else if (!string.IsNullOrEmpty(FieldName))
                {
                    // Keys are looked up lowercased, so stored KeyVal keys must be lowercase to be
                    // found.
                    result = GetKeyedValue(variable, FieldName.ToLower());
                }
				else
				{
					result = variable.Value;
				}
			}

			// Conversion applies even when the variable was missing and the result is null.
			if (ResultType != null)
			{
				result = ValueConvert.CastToType(ResultType, result);
			}
			EvaluationContext = null;
			OnEvaluated(result, null);
			return result;
		}

        public override uint Version { get; set; }

		internal override Type ValueType
		{
			get { return null; /* defaults to the first parent that has a value type defined */ }
		}

		/// <summary>
		/// returns the value if VariableList is part of the variable, null otherwise, or out of range
		/// </summary>
		/// <param name="variable">the variable name, this only works if the variable is a ValueList</param>
		/// <param name="index">the index of the item in the list to return</param>
		/// <returns>the value if found or null</returns>
		protected object GetIndexedValue(RuleVariable variable, int index)
		{
			object result = null;
			if (variable.VariableType == RuleVariableType.ValueList)
			{
				IList<object> collection = variable.Value as IList<object>;
				// Out-of-range indexes, including negative ones, give null. A ValueList value that
				// is not an IList of object is not handled here.
				if (index >= 0 && collection.Count > index)
				{
					result = collection[index];
				}
			}
			return result;
		}

        /// <summary>
        /// returns the value if variable is a KeyVal with the specified key
        /// </summary>
        /// <param name="variable">the variable to check</param>
        /// <param name="key">the HashKey whose value is to be retrieved</param>
        /// <returns>the value if found or null</returns>
        protected object GetKeyedValue(RuleVariable variable, string key)
        {
            object result = null;
            if (variable.VariableType == RuleVariableType.KeyVal)
            {
                IDictionary<string, object> collection = variable.Value as IDictionary<string, object>;
                // The KeyVal value must implement IDictionary of string to object.
                if (collection.ContainsKey(key))
                {
                    result = collection[key];
                }
            }
            return result;
        }
	}
}
