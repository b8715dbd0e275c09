using System;
using System.IO;
using System.Collections;
using System.Security.Cryptography;

using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Sage.PEP.Logging;
using Sage.PEP.Environment.Interface;


namespace Sage.PEP.Client.Data
{
	/// <summary>
	///     This class manages the internal storage of data for client applications.  Please note that the class
	///		does not perform the network upload of the data, as this is a marshalling function.
	/// </summary>
	public class PEPData
	{
		public PEPData()
		{
			// Default construction - do the simple initialization
			this.ApplicationID = String.Empty;
			Reset();
		}

		private static string s_machineID = String.Empty;

		const int MAX_TAG_LENGTH = 500;

		private string m_applicationID;
		private string m_tag1;
		private string m_tag2;

		private string m_environmentFields;
		private string m_version = "1.0.0.0";

		private ArrayList m_applicationData = new ArrayList();
		private ArrayList m_customEnvironmentFields = new ArrayList();
		private int m_systemTimeout = -1;

		private static string GetMACAddress()
		{
			string strMACAdress = String.Empty;

			try
            {
                // Only the first adapter returned is used, so the result depends on the
                // enumeration order of the query. Any failure is logged and yields an empty
                // string, which lets the caller move on to the next fallback.
                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'True'"))
                {
                    foreach (System.Management.ManagementObject o in searcher.Get())
					{
						strMACAdress = o["MacAddress"].ToString();
						strMACAdress = strMACAdress.Replace(":",""); 
						break;
					}
				}
			}
			catch (Exception ex)
			{
				PEPLogger.LogError("PEPData", "Could not obtain MAC Address: " + ex.Message);
			}

			return strMACAdress;
		}

		private static string GetMachineID()
		{
			// The ID is computed once per process and cached in a static field, so every PEPData
			// instance reports the same value. An empty result is never cached, but every fallback
			// path below produces a non-empty string.
			if (!String.IsNullOrEmpty(s_machineID))
			{
				// Already set
				return s_machineID;
			}

			string strID = String.Empty;

			try
            {
                System.Management.SelectQuery selectQuery = new System.Management.SelectQuery("Win32_ComputerSystemProduct");
                using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(selectQuery))
                {
                    foreach (System.Management.ManagementObject queryObj in searcher.Get())
                    {
                        strID = (string)queryObj["uuid"];
                        break;
                    }
                }
            }
			catch (Exception)
			{
				// Do nothing, we will try and get a different one
			}

			// Fallback order is the hardware UUID first, then the first IP-enabled adapter's MAC
			// address, then a random Guid. A random Guid is still cached, so it stays stable for
			// the process but changes on the next run.
			if (String.IsNullOrEmpty(strID))
			{
				// Try to get a MAC Address
				string strMACAddress = GetMACAddress();

				if (String.IsNullOrEmpty(strMACAddress))
				{
					// Unable to get it even through the MAC Address, get it through the GUID call
					strID = System.Guid.NewGuid().ToString();
				}
				else
				{
					// Construct a pseudo Guid from the MAC Address
					strID = "00000000-0000-0000-0000-" + strMACAddress;
				}
			}

			s_machineID = strID;

			return s_machineID;
		}

		/// <summary>
		/// Resets this instance of PEP.
		/// </summary>
		public void Reset()
		{
			// The tags are reset before the collections are cleared. ApplicationID, SystemTimeout
			// and the cached machine ID survive a Reset.
			this.Tag1 = String.Empty;
			this.Tag2 = String.Empty;
			this.SystemEnvironmentFields = String.Empty;
			m_applicationData.Clear();
			m_customEnvironmentFields.Clear();
		}

		/// <summary>
		/// Gets or sets the PEP data version.
		/// </summary>
		/// <value>The PEP data version.</value>
		public string PEPDataVersion
		{
			get { return m_version; }
			set { m_version = value; }
		}

		/// <summary>
		/// Gets the MachineID.
		/// </summary>
		/// <value>The machine ID.</value>
		public string MachineID
		{
			get
			{
				return GetMachineID();
			}
			// The setter is a no-op so that XML serialization and callers can assign the property
			// without error; the value always comes from GetMachineID.
			set
			{
			} // Never set w/ public code, don't throw error
		}
 
		/// <summary>
		/// Gets or sets the application ID.
		/// </summary>
		/// <value>The application ID.</value>
		public string ApplicationID
		{
			get { return m_applicationID; }
			set { m_applicationID = value; }
		}

		/// <summary>
		/// Gets or sets the tag1.
		/// </summary>
		/// <value>The tag1.</value>
		public string Tag1
		{
			get { return m_tag1; }
			set 
			{
				// A null value throws NullReferenceException here rather than
				// InvalidDataException. Values up to exactly 500 characters are accepted.
				if (value.Length > MAX_TAG_LENGTH)
				{
					throw new InvalidDataException("Tag maximum length is " + MAX_TAG_LENGTH);
				}

				m_tag1 = value;
			}
		}

		/// <summary>
		/// Gets or sets the tag2.
		/// </summary>
		/// <value>The tag2.</value>
		public string Tag2
		{
			get { return m_tag2; }
			set 
			{
				if (value.Length > MAX_TAG_LENGTH)
				{
					throw new InvalidDataException("Tag maximum length is " + MAX_TAG_LENGTH);
				}

				m_tag2 = value;
			}
		}

		/// <summary>
		/// Gets or sets the environment fields.
		/// </summary>
		/// <value>The environment fields.</value>
		public string SystemEnvironmentFields
		{
			get
			{
				// When an environment provider is registered, every read re-queries it and
				// overwrites any value assigned through the setter. The assigned value is only
				// returned when no provider exists.
				IPEPEnvironmentFields envFields = PEPDynamicEnvFields.EnvironmentFieldInterface;

				if (envFields != null)
				{
					// The current ApplicationID and SystemTimeout are passed on each read, so set
					// them before reading this property. The default timeout of -1 is passed
					// through unchanged.
					m_environmentFields = envFields.GetEnvironmentFields(this.ApplicationID, m_systemTimeout);
				}
				return m_environmentFields;
			}
			set { m_environmentFields = value; }
		}
	
		/// <summary>
		/// Adds a key/value pair to the application-specific data collection.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public void AddApplicationDataField(string key, string value)
		{
			// Keys are not checked for duplicates; each call appends a new pair, and Reset is the
			// only way to remove pairs.
			PEPNameValuePair nvp = new PEPNameValuePair(key, value);
			m_applicationData.Add(nvp);
		}

		/// <summary>
		/// Adds a key/value pair to the custom environment fields collection.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public void AddCustomEnvironmentField(string key, string value)
		{
			PEPNameValuePair nvp = new PEPNameValuePair(key, value);
			m_customEnvironmentFields.Add(nvp);
		}

		/// <summary>
		/// Sets the custom environment fields collection in one operation.  Is better for COM interfaces, since arrays are more easily marshalled.
		/// </summary>
		/// <param name="keys">The keys.</param>
		/// <param name="values">The values.</param>
        public void SetCustomEnvironmentFields(string[] keys, string[] values)
        {
			// Both arrays must be non-null and of equal length. Existing fields are cleared only
			// after this check, so a mismatch leaves the collection untouched.
			if (keys.Length != values.Length)
			{
				throw new InvalidDataException("Key array length does not match value array length");
			}

			// This replaces the collection rather than appending to it, unlike
			// AddCustomEnvironmentField. Duplicate keys are kept as separate entries.
			m_customEnvironmentFields.Clear();
			int len = keys.Length;
			for (int i = 0; i < len; i++)
			{
				PEPNameValuePair nvp = new PEPNameValuePair(keys[i], values[i]);
				m_customEnvironmentFields.Add(nvp);
			}
		}

		/// <summary>
		/// Gets the custom environment fields.
		/// </summary>
		/// <value>The custom environment fields.</value>
		[XmlArray("CustomEnvironmentFields")]
		[XmlArrayItem("EnvironmentField",typeof(Data.PEPData.PEPNameValuePair))]
		public ArrayList CustomEnvironmentFields
		{
			get { return m_customEnvironmentFields; }
		}

		/// <summary>
		/// Gets the application data.
		/// </summary>
		/// <value>The application data.</value>
		[XmlArray("ApplicationData")]
		[XmlArrayItem("ApplicationDataField", typeof(Data.PEPData.PEPNameValuePair))]
		public ArrayList ApplicationData
		{
			get { return m_applicationData;}
		}

		/// <summary>
		/// The system timeout for collecting system data (in milliseconds)
		/// </summary>
		[XmlIgnore]
		public int SystemTimeout
		{
			set { m_systemTimeout = value; }
			get { return m_systemTimeout; }
		}
		#region Private / Helper Classes
		/// <summary>
		/// This class stores a Name/Value pair, used to track PEP data interactions
		/// </summary>
		public class PEPNameValuePair
		{
			/// <summary>
			/// The parameterless constructor is needed for XML serialization of the ArrayList
			/// items.
			/// </summary>
			public PEPNameValuePair()
			{
				Name = String.Empty;
				Value = String.Empty;
			}

			public PEPNameValuePair(string name, string value) : this()
			{        
				this.Name = name;
				this.Value = value;
			}

			private string m_name;
			private string m_value;
			
			public string Name
			{
				set { m_name = value; }
				get { return m_name; }
			}
			public string Value
			{
				set { m_value = value; }
				get { return m_value; }
			}
		}

		#endregion
	}
}
