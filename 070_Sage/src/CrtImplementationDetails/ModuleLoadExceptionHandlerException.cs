/*
 * Carries two exceptions: the primary load failure as InnerException, and a later failure raised
 * while that one was being handled, as NestedException. Serialization adds NestedException to the
 * base data under the key "NestedException", and the protected constructor restores it. ToString
 * prints the type and message, then each exception's text between labelled markers.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace CrtImplementationDetails
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// {0} runtime type, {1} message, {2} primary exception text, {3} nested exception text.
		/// Each of these goes on its own line between the markers.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
		private System.Exception m_nestedException;
		
		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base (info, context)
		{
			System.Type type = typeof(System.Exception);
			// Reads back the value that GetObjectData added under the same key and declared type.
			NestedException = (System.Exception)info.GetValue("NestedException", type);
		}
		
		
		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base (message, innerException)
		{
			NestedException = nestedException;
		}
		
		public System.Exception NestedException
		{
			get
			{
				return m_nestedException;
			}
			set
			{
				m_nestedException = value;
			}
		}
		
		/// <summary>
		/// A null InnerException, NestedException or Message becomes an empty string, so
		/// string.Format never receives null for these slots.
		/// </summary>
		public override string ToString()
		{
			string innerException;
			if (InnerException != null)
			{
				innerException = InnerException.ToString();
			}
			else
			{
				innerException = string.Empty;
			}
			
			string nestedException;
			if (NestedException != null)
			{
				nestedException = NestedException.ToString();
			}
			else
			{
				nestedException = string.Empty;
			}
			object[] args = new object[4];
			System.Type type = GetType();
			args[0] = type;
			
			string message;
			if (Message != null)
			{
				message = Message;
			}
			else
			{
				message = string.Empty;
			}
			args[1] = message;
			
			string s;
			if (innerException != null)
			{
				s = innerException;
			}
			else
			{
				s = string.Empty;
			}
			args[2] = s;
			
			string s2;
			if (nestedException != null)
			{
				s2 = nestedException;
			}
			else
			{
				s2 = string.Empty;
			}
			args[3] = s2;
			return string.Format(formatString, args);
		}
		
		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base call stores the standard exception fields, and the nested exception is then
			// added next to them.
			base.GetObjectData(info, context);
			System.Exception value = NestedException;
			System.Type type = typeof(System.Exception);
			info.AddValue("NestedException", value, type);
		}
	}
}
