using System.Windows;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// IFieldWindowIdentification adds fields on top of IWindowIdentification
    /// </summary>
    public interface IFieldWindowIdentification : IWindowIdentification
    {
        /// <summary>
        /// Rip the value from the object
        /// </summary>
        object Value { get; }
    }

    /// <summary>
    /// Callback function
    /// To read from field window (like DataGridView)
    /// </summary>
    public delegate object IFieldWindowReader_GetControlValue(string AutoId, string Label);

    /// <summary>
    /// IFieldWindowReader
    /// To read from field window (like DataGridView)
    /// </summary>
    public interface IFieldWindowReader
    {
        /// <summary>
        /// A reader returns the current value of the field it wraps. The delegate above instead
        /// takes an AutoId and a Label, so one callback can serve several controls.
        /// </summary>
        object GetControlValue();
    }
}
