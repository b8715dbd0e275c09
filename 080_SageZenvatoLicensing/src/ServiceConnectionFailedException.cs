namespace Sage.Zenvato.Licensing
{
	using System;

	/// <summary>
	/// We seriializable to allow the exception to be handled through the network transfer.
	/// </summary>
	[Serializable]
	public class ServiceConnectionFailedException: Exception
	{
		public ServiceConnectionFailedException(string message) : base(message) { }
	}
}
