namespace Sage.Zenvato.Advisor.Hook
{
    // Description:
    //  The "selection" usage pattern follows a combo box. Its value is the text of the selected
    // item, which is the text the box shows, so it is used and changed the way an edit box is:
    // when it loses focus within its top window showing another item than when it got focus.
    //
    internal class SelectionUsage : TextUsage
    {
        internal SelectionUsage() : base() { }
    }
}
