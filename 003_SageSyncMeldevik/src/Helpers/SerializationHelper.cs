using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace Sage.Sync.Meldevik.Helpers
{
	/// <summary>
	/// Helper class for serialization of parameters to a string and deserialization of a string to a class object.
	/// </summary>
	static class SerializationHelper
	{
		#region Implementation

		/// <summary>
		/// Serializers cache
		/// </summary>
		static Dictionary<Type, XmlSerializer> s_Serializers = new Dictionary<Type, XmlSerializer>();

		/// <summary>
		/// Helper function to cache serializers for improved performance
		/// </summary>
		private static XmlSerializer GetSerializer(Type datatype)
		{
			XmlSerializer serializer = null;
			// The cache is a plain Dictionary with no locking, so concurrent first use of a type
			// from several threads can corrupt it or throw on a duplicate Add.
			if (!s_Serializers.ContainsKey(datatype))
			{
				serializer = new XmlSerializer(datatype);
				s_Serializers.Add(datatype, serializer);
			}
			else
			{
				serializer = s_Serializers[datatype];
			}
			return serializer;
		}

		#endregion

		#region Deserialization

		/// <summary>
		/// Deserializes a string containing serialized data into a class object.
		/// </summary>
		/// <typeparam name="T">Type of data to deserialize.</typeparam>
		/// <param name="data">Serialized string to deserialize.</param>
		/// <returns>A class object containing the deserialized data from the passed in string buffer.</returns>
		public static T Deserialize<T>(string data) where T : class
		{
			T result = null;
		   using (StringReader reader = new StringReader(data))
			{
			   // Returns null rather than throwing if the deserialized object is not a T. Invalid
			   // XML throws InvalidOperationException.
			   result = GetSerializer(typeof(T)).Deserialize(reader) as T;
			}
			return result;
		}

		#endregion
		#region Serialization

		/// <summary>
		/// Serializes class data object into an XML string buffer.
		/// </summary>
		/// <typeparam name="T">Type of data to serialize.</typeparam>
		/// <param name="data">Data object to serialize.</param>
		/// <returns>An XML representation of the data as a string.</returns>
		public static string Serialize<T>(T data) where T : class
		{
			string str = String.Empty;
			using (StringWriter sw = new StringWriter())
			{
				// Writes a bare fragment with no XML declaration and no indentation, so the output
				// can be embedded in a larger string.
				using (XmlWriter writer = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Auto, Indent = false }))
				{
					XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
					// An empty prefix and namespace stop the serializer from adding the default
					// xsi and xsd namespace attributes.
					ns.Add(String.Empty, String.Empty);
					GetSerializer(typeof(T)).Serialize(writer, data, ns);
				}
				str = sw.ToString();
			}
			return str;
		}

		#endregion
	}
}
