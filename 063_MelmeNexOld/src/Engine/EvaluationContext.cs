using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine
{
    /// <summary>
    /// The variable container for Expressions to use when evaluating.  Cloning copies the whole context
    /// through XML serialization.
    /// </summary>
    [Serializable]
    public class EvaluationContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluationContext"/> class.
        /// </summary>
        public EvaluationContext()
        {
            // Variables start empty so that expressions can write to them without a null check.
            Variables = new Interfaces.SerializableDictionary<string, Interfaces.RuleVariable> ();
        }

        /// <summary>
        /// The Variables array.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        public Interfaces.SerializableDictionary<string, Interfaces.RuleVariable> Variables { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether evaluation was successful.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [evaluation result]; otherwise, <c>false</c>.
        /// </value>
        public bool EvaluationResult { get; set; }

        /// <summary>
        /// Gets or sets the evalution time.
        /// </summary>
        /// <value>
        /// The evalution time.
        /// </value>
        public DateTime EvalutionTime { get; set; }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Only the variables are cleared; EvaluationResult and EvalutionTime keep their
            // values.
            Variables.Clear();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Stays null if serialization fails, so callers get null instead of an exception.
            object clone = null;

            try
            {
                string xml = null;

                // Only members that XmlSerializer can write survive the copy, and variable values
                // of types it cannot handle make cloning fail.
                XmlSerializer xs1 = new XmlSerializer(this.GetType());
                using (StringWriter sw1 = new StringWriter())
                {
                    xs1.Serialize(sw1, this);
                    xml = sw1.ToString();
                }

                XmlSerializer xs2 = new XmlSerializer(this.GetType());
                using (XmlReader xr1 = new XmlTextReader(new StringReader(xml)))
                {
                    clone = xs2.Deserialize(xr1);
                }
            }
            catch (Exception ex)
            {
                String message = String.Format("Could not clone {0} due to {1}", this.GetType().Name, ex.Message);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.ERROR, message);
            }

            return clone;
        }
    }
}
