 
namespace MelmeNex.Core
{
	/// <summary>
	/// Describes an engine that reports when it is not ready.
	/// </summary>
	public interface IAdvisorEngine
	{
		/// <summary>
		/// The engine only reports that it is not ready; being ready is not raised here.
		/// </summary>
		event EngineNotReadyHandler EngineNotReady;
	}
}
