namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Marks the data of a query (UIQueryData, ApplicationData) as against the data of an action:
    /// ActionDataContainer writes it back through the query service of its classification.
    /// </summary>
    public interface IQueryData
    {
    }
}
