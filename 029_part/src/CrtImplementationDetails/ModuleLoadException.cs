using System;
using System.Runtime.Serialization;

namespace CrtImplementationDetails
{
	
	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		/// <summary>
		/// Prefix text for a secondary failure raised while handling a module load error.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
		
		protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base (info, context)
		{
		}

		
		public ModuleLoadException(string message, System.Exception innerException) : base (message, innerException)
		{
		}
		
		
		public ModuleLoadException(string message) : base (message)
		{
		}
	}
}
