namespace MelmeNex.ClientWindowProvider.ValueProviders
{
    /// <summary>
    /// A list or combo box reading: the selected index and its text.
    /// </summary>
    public class ControlItemValue
    {
        public int Index { get; set; }

        public string Label { get; set; }
    }
}
