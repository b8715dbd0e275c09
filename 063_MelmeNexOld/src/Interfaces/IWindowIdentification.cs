using System.Windows;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// IWindowIdentification to identify things like "top-levelw window", "input window", "field/control on the window"
    /// </summary>
    public interface IWindowIdentification
    {
        /// <summary>
        /// This is the window-unique identifier
        /// By default it is coming from the class name
        /// </summary>
        string WindowIdentifier { get; }

        /// <summary>
        /// ClassName of the Window
        /// </summary>
        string ClassName { get; }

        /// <summary>
        /// TopWindowIdentification gives this gadget the IWindowIdentification of its containing window.
        /// In the case where the window interface class calling this is
        /// already its own top-level window, it should just return "this".
        /// Otherwise, it should return its dad's top-level window.
        /// </summary>
        /// <remarks>You should never call this from the constructor because it will give you grief when
        /// you provide the initial responses to the queries made in the constructor; always wait until
        /// after the constructor is completed for "normal operation" to call methods in the interface.</remarks>
        ITopLevelWindowIdentification TopWindowIdentification { get; }

        /// <summary>
        /// Get the IHookProvider
        /// </summary>
        IHookProvider GetIHookProvider();
    }

    /// <summary>
    /// IWindowTracking for tracking interface
    /// </summary>
    public interface IWindowTracking
    {
        /// <summary>
        /// Is this window visible
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Returns the coordinates of window
        /// </summary>
        System.Windows.Rect GetCoordinates();
    }
}
