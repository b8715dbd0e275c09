namespace Sage.DALRONO.RALNONO.Framework.UI
{
	/// <summary>
	/// An interface for classes that need to respond to initialization.
	/// </summary>
	public interface IInitializable
	{
		/// <summary>
		/// Called once the implementer should set itself up.
		/// </summary>
		void Initialize();
	}
}
