namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// The grid kind whose required-column mark SimplyGridView places at the foot of the header
	/// rather than in its middle. It holds nothing of its own; no part of the program creates one.
	/// </summary>
	public class SimplyAdvancedGridView : SimplyGridView
	{
	}
}
