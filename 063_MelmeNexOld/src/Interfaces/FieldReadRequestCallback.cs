namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The delegate signature for the FieldReadRequestCallback
    /// </summary>
    public delegate void FieldReadRequestCallback(IFieldWindowIdentification childWindow, IFieldWindowReader reading);
}
