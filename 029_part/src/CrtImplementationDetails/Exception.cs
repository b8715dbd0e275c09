using System;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
	
	/// <summary>
	/// The serialization constructor keeps this type round-trippable as required for [Serializable]
	/// exceptions.
	/// </summary>
	[Serializable]
	internal class Exception : System.Exception
	{

		protected Exception(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}

		
		public Exception(string message, System.Exception innerException) : base (message, innerException)
		{
		}
		
		
		public Exception(string message) : base (message)
		{
		}
	}
}
