namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the HideIt Window Handler
    /// </summary>
    public delegate void HideItWindowHandler(object sender, ITopLevelWindowIdentification e);
}
