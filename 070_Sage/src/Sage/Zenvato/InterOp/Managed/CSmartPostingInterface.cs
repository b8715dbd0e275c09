/*
 * Declares a public class with only a parameterless constructor and no state.
 */
namespace Sage.Zenvato.InterOp.Managed
{
	public class CSmartPostingInterface
	{
		#region Constructors

		public CSmartPostingInterface()
		{
		}
		#endregion



	}
}
