namespace MelmeNex.Core
{
	/// <summary>
	/// Describes how an extension to functionality may be communicated with.
	/// </summary>
	public interface IAdvisorService
	{
		/// <summary>
		/// The identifier for matching extensions with more specific code.
		/// </summary>
		string Classification { get; }

		/// <summary>
		/// Determines if this service will respond to the classification in question. Required to support older services that
		/// were not created with multiple-classification support.
		/// </summary>
		/// <param name="verifyClassification">The classification to verify</param>
		/// <returns>True if this service responds to the given classification</returns>
		bool HandlesThisClassification(string verifyClassification);

		/// <summary>
		/// Performs work requested by the caller.
		/// </summary>
		/// <param name="argFromCaller">Contains any input needed to perform this requested work.</param>
		void Execute(object argFromCaller);

		/// <summary>
		/// Prepares the service when it is added to the system.
		/// </summary>
		void Initialize(AdvisorSystem System);

		/// <summary>
		/// Starts the service once it is initialized.
		/// </summary>
		bool Start();

		/// <summary>
		/// Shuts the service down with the system.
		/// </summary>
		void Shutdown(AdvisorSystem System);
	}
}
