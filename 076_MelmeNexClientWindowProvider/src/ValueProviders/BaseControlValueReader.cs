/*
 * Base contract for readers that return one control's current value.
 */
namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    public abstract class BaseControlValueReader
    {
        public abstract object GetValue();
    }
}
