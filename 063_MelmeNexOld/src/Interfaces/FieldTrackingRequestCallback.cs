namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The delegate signature for the FieldTrackingRequestCallback
    /// </summary>
    public delegate void FieldTrackingRequestCallback(IFieldWindowIdentification childWindow, IWindowTracking tracking);
}
