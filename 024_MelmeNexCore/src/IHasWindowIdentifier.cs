namespace MelmeNex.Core
{
    /// <summary>
    /// An action interface that exposes normalized helper props for commonly used derived classes.
    /// That is, identify valid action data properties that apply to both IActionData and IQueryData
    /// This allows UI tools like the ServiceUI and RuleOfHell to typecast the data under edit to this 
    /// property level, look at the generic properties exposed, like WndID, and pre-poupulate UI elements
    /// like the Window Browser. Consider non-UI semantics as well, like a .Net NUnit-ish test
    /// harness that could run a Query or an Action on a known window.
    /// </summary>
    public interface IHasWindowIdentifier
    {
        /// <summary>
        /// Captures the TrackedWindow C parts (context, class, caption) and the stack location on the grid
        /// </summary>
        WindowIdentifier WndID { get; set; }
    }
}
