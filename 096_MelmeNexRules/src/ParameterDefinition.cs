namespace MelmeNex.Rules
{
    /// <summary>
    /// A named parameter whose value is an expression
    /// </summary>
    public class ParameterDefinition
    {
        /// <summary>
        /// Parameterless constructor kept so XmlSerializer can create instances.
        /// </summary>
        public ParameterDefinition()
        {
        }

        /// <summary>
        /// The parameter value expression
        /// </summary>
        public Expression Value
        {
            // Walked as its own subtree by Expression.TraversePreOrder for QueryExpression
            // parameters, so nested expressions here appear in expression lists and key maps.
            get;
            set;
        }

        /// <summary>
        /// The parameter name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The parameter description
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
