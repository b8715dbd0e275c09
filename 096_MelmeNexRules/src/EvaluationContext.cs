using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MelmeNex.Core;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Object that carries information about an evalaution.  Primary use case is to alleviate having to pass
    /// over a large (or even relatively small, over the course of thousands of runs) number of parameters into
    /// a function call and reduces the number of items stored on a stack.
    /// </summary>
    [Serializable]
    public class EvaluationContext
    {
        /// <summary>
        /// Used to create an evaluationcontext instance storing logged events.
        /// </summary>
        private List<ExpressionLoggedHistEvent> LoggedEventHistoriesCollect = new List<ExpressionLoggedHistEvent>(3);

        /// <summary>
        /// Default ctor, creates a new variable collection.
        /// </summary>
        public EvaluationContext()
        {
            // The LoggedEventHistoriesCollect list has no public setter, so XML cloning copies
            // only the public properties.
            Variables = new SerializableDictionary<string, RuleVariable>();
        }

        /// <summary>
        /// The user created variables apppearing in the rule for the namespace scope that was evaluated.  List will be empty if no variables
        /// exist in the namespace, or the store does not contain the namespace as a key (an exception condition).  A Serializable dictionary
        /// is used for internal purposes.
        /// </summary>
        public SerializableDictionary<string, RuleVariable> Variables { get; set; }

        /// <summary>
        /// True if the result of evaluating the expression was True.  Expression works across boolean clauses, comparison clauses,
        /// numeric clauses and unary not operations.  Defualt return is true if no conditions are passed to be evaluated.
        /// </summary>
        public bool EvaluationResult { get; set; }

        /// <summary>
        /// The timestamp of the eval.  This is useful to preset the time to give an expression a 'replay' of events behavior,
        /// as normally evaluation times are to resolve against the DateTime.Now value.
        /// </summary>
        public DateTime EvalutionTime { get; set; }

        /// <summary>
        /// The event history stored during an expression evaluation run.
        /// </summary>
        public ExpressionLoggedHistEvent[] LoggedEventHistories
        {
            // Returns a copy, so callers cannot add to the history except through
            // AddToLoggedEventHistories.
            get { return LoggedEventHistoriesCollect.ToArray(); }
        }

        /// <summary>
        /// Convenience function to clear the current eval context.
        /// </summary>
        public void Reset()
        {
            // Only the logged history is cleared; Variables, EvaluationResult and EvalutionTime
            // keep their values.
            LoggedEventHistoriesCollect.Clear();
        }

        /// <summary>
        /// Adds an item to the current eval context.
        /// </summary>
        /// <param name="value"></param>
        public void AddToLoggedEventHistories(ExpressionLoggedHistEvent value)
        {
            LoggedEventHistoriesCollect.Add(value);
        }

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            object result = null;

            try
            {
                string xmlSerialized = null;
                // Clones through an XML round trip; members that are not serialized, such as the
                // logged history, start empty in the clone.
                var serializer = new XmlSerializer(GetType());
                using (StringWriter stringWriter = new StringWriter())
                {
                    serializer.Serialize(stringWriter, this);
                    xmlSerialized = stringWriter.ToString();
                }
                using (XmlReader reader = new XmlTextReader(new StringReader(xmlSerialized)))
                {
                    result = serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                string message = string.Format("Could not clone {0} due to {1}", GetType().Name, e.Message);
                // On failure the error is traced and null is returned instead of throwing.
                AdvisorTraceSource.Instance.TraceException(message);
            }

            return result;
        }
    }
}
