/*
 * Lets an object answer whether it counts as empty.
 */
namespace Privolia.UI.Controls.GridView
{
	public interface IEmptyCheck
	{
		bool IsEmpty();
	}
}
