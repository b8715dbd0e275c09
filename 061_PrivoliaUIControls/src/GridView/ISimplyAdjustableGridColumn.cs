namespace Privolia.UI.Controls.GridView
{
    public interface ISimplyAdjustableGridColumn
    {
        // cause we are going to adjust our readonly
        // according to its customer code and item
        // having this interface will allow us to
        // toggle b4 updating UI
        bool OriginalReadOnly { get; set; }
    }
}
