/*
 * Reads a named RuleVariable from an evaluation context and returns its value. It can instead
 * return one list element by index or one dictionary entry by lower-cased key, and can convert the
 * result through ValueConvert. When no context has been assigned it falls back to the root's
 * context, and it clears the context after every evaluation. A missing name, a missing variable, a
 * wrong variable type or an out-of-range index gives null; only an unsupported ResultType or a
 * failed conversion throws.
 */
using System;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    [Serializable()]
    public class ValueOfExpression : Expression
    {
        private const uint SCHEMA_VERSION = 2;

        public ValueOfExpression() { }

        #region Public Members 

        public string VariableName { get; set; }
        public int? FieldIndex { get; set; }
        public string FieldName { get; set; }
        /// <summary>
        /// Null leaves the value as found; any other value selects the ValueConvert path that
        /// Evaluate applies.
        /// </summary>
        public ValueTypes? ResultType { get; set; } //specify the conversion path 

        #endregion

        #region Private & Protected Members
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            object val = null;

            // A context assigned just before the call, as SessionEvaluator does, is used in place
            // of the root's context.
            if (null == EvaluationContext)
            {
                EvaluationContext = Root.EvaluationContext;
            }

            RuleVariable ruleVar = null;

            if (string.IsNullOrEmpty(VariableName))
            {
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Exception, string.Format("VariableName is not specified for ValueOfExpression {0}", this.Key));
            }
            else
            {
                if (EvaluationContext.Variables.ContainsKey(VariableName))
                {
                    ruleVar = EvaluationContext.Variables[VariableName];
                }
                else
                {
                    IPALogger.Instance.WriteEvent(LogFile.RecordType.Exception, string.Format("Variable {0} is not set for ValueOfExpression {1}", VariableName, Key));
                }
            }

            if (null != ruleVar)
            {
                // FieldIndex takes priority over FieldName when both are set; when neither is set,
                // the whole variable value is returned.
                if (null != FieldIndex)
                {
                    val = GetIndexedValue(ruleVar, FieldIndex.Value);
                }
                else if (!string.IsNullOrEmpty(FieldName))
                {
                    // The key is lower-cased, so only lower-case dictionary keys can match; for
                    // example, FieldName "UserId" looks up "userid".
                    val = GetKeyedValue(ruleVar, FieldName.ToLower());
                }
                else
                {
                    val = ruleVar.Value;
                }
            }

            // A null value skips conversion, so a missing variable yields null even when
            // ResultType is set.
            if (null != val && null != ResultType)
            {

                switch (ResultType.Value)
                {
                    case ValueTypes.Guid:
                        val = ValueConvert.ToGuid(val);
                        break;
                    case ValueTypes.Double:
                        val = ValueConvert.ToDouble(val);
                        break;
                    case ValueTypes.Decimal:
                        val = ValueConvert.ToDecimal(val);
                        break;
                    case ValueTypes.String:
                        val = ValueConvert.ToString(val);
                        break;
                    // Reached for any ValueTypes member other than the four handled above; the
                    // message is logged and then thrown.
                    default:
                        string s = string.Format("You need to provide the conversion path from object type to {0} type", ResultType.Value.ToString()); 
                        IPALogger.Instance.WriteEvent(LogFile.RecordType.Exception, s);
                        throw new ApplicationException(s);
                }
            }

            // After this, the next call falls back to the root context unless a context is
            // assigned again.
            this.EvaluationContext = null;
            OnEvaluated(val, null);
            return val;
        }

        //only applied to expressions
        protected object GetIndexedValue(RuleVariable variable, int index)
        {

            object value = null;

            // Other variable types, or an index below zero or at least Count, give null; for
            // example, index 3 on a three-item list returns null.
            if (variable.VariableType == RuleVariableType.IList)
            {
                IList<object> lstVal = (IList<object>)variable.Value;
                if (index >= 0 && lstVal.Count > index)
                {
                    value = lstVal[index];
                }
            }

            return value;
        }

        //only applied to expressions
        protected object GetKeyedValue(RuleVariable variable, string key)
        {

            object value = null;

            // Only IDictionary variables are searched, and the key has to match exactly.
            if (variable.VariableType == RuleVariableType.IDictionary)
            {
                IDictionary<string, object> dictVal = (IDictionary<string, object>)variable.Value;
                if (dictVal.ContainsKey(key))
                {
                    value = dictVal[key];
                }
            }

            return value;
        }

        #endregion

        //- Virtual overrides, supporting version and valuetype ----------- //
        #region Virtual Overrides - First Level

        public override uint Version
        {
            get
            {
                return SCHEMA_VERSION;
            }
            set
            {
                // the following will one day let me maintain backward
                // compatibility

                if (value != SCHEMA_VERSION)
                {
                    throw new IncompatibleVersionException(this.Version);
                }
            }
        }

        internal override Type ValueType
        {
            // Because this is null, a ValueOfExpression on its own fails Session's Boolean-type
            // check for its criteria.
            get { return null; }
        }
        #endregion
    }
}
