namespace MelmeNex.Old.Engine
{
    /// <summary>
    /// A source of a named variable
    /// </summary>
    public interface IVariableSource
    {
        /// <summary>
        /// The variable name
        /// </summary>
        string VariableName { get; set; }
    }
}
