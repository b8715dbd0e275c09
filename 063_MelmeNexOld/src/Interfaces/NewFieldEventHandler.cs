namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The NewField event fired when a new field of a host window has been created.
    /// </summary>
    public delegate void NewFieldHandler(object sender, IFieldWindowIdentification fieldIdentification, IHookProvider hookProvider);
}
