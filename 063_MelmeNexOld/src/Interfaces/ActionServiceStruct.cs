/*
 * Value type with a single string property, ActionDataContainer.
 */
namespace MelmeNex.Old.Interfaces
{
    public struct ActionServiceStruct
    {
        public string ActionDataContainer { get; set; }
    }
}
