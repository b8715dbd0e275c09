namespace Privolia.UI.Controls
{
    // this is for the searchbox, the problem is that RTE select event is fired
    // as the textchanged event is fired!
    public delegate void SimplyEventHandler();
}
