using System.Xml.Serialization;

namespace MelmeNex.Rules
{
    /// <summary>
    /// A source that provides a named variable.
    /// </summary>
    public interface IVariableSource
    {
        /// <summary>
        /// Name of the provided variable. It can be set, unlike VariableNamesDynamicallyGenerated.
        /// </summary>
        string VariableName { get; set; }

        bool VariableNamesDynamicallyGenerated { get;  }
    }
}
