using System;


namespace MelmeNex.Shared.Configuration
{
	/// <summary>
	/// Event args for the configuration saving event
	/// </summary>
	public class ConfigurationSavingArgs : EventArgs
	{
		/// <summary>
		/// Carries no data; the event itself signals that a save is under way.
		/// </summary>
		public ConfigurationSavingArgs()
		{

		}
	}
}
