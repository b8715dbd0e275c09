using System;

namespace Privolia.UI.Controls.GridView
{
    public interface ISimplyPastableGridColumn
    {
        // this allow a way of formatting the text according to user
        // original emphasis is on Simplygridview which needs to deal with
        // date columns, convert date string -> DateTime if needed
        bool ConvertPasteString(string pastedText, out object outValue);
    }
}
