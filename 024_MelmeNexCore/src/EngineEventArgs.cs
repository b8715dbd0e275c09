using System;

namespace MelmeNex.Core
{
	/// <summary>
	/// EngineEventArgs
	/// </summary>
	public class EngineEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EngineEventArgs"/> class.
		/// </summary>
		/// <param name="engine">The engine.</param>
		public EngineEventArgs(IAdvisorEngine engine)
		{
			// Each event gets a fresh GUID unless the caller passes its own identification.
			Identification = Guid.NewGuid().ToString();
			Engine = engine;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EngineEventArgs"/> class.
		/// </summary>
		/// <param name="identification">The identification.</param>
		/// <param name="engine">The engine.</param>
		public EngineEventArgs(string identification, IAdvisorEngine engine)
		{
			Identification = identification;
			Engine = engine;
		}

		/// <summary>
		/// Gets the identification.
		/// </summary>
		/// <value>The identification.</value>
		public string Identification { get; private set; }
		/// <summary>
		/// Gets the engine.
		/// </summary>
		/// <value>The engine.</value>
		public IAdvisorEngine Engine { get; private set; }
	}
}
