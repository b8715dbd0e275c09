using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Container class for address related data
	/// </summary>
	[Serializable]
	public sealed class NameAndAddressData : ICloneable
	{
		#region Constructor

		/// <summary>
		/// Constructor for the class.
		/// </summary>
		public NameAndAddressData() { }

		/// <summary>
		/// Constructor for the class.
		/// <param name="name">Name</param>
		/// <param name="address1">Address Line 1</param>
		/// <param name="address2">Address Line 2</param>
		/// <param name="city">City</param>
		/// <param name="state">State</param>
		/// <param name="zip">Zip</param>
		/// <param name="country">Country</param>
		/// </summary>
		public NameAndAddressData(string name, string address1, string address2,
									string city, string state, string zip,
									string country)
		{
			// Null arguments are stored as given and replace the empty-string defaults.
			m_name = name;
			m_address1 = address1;
			m_address2 = address2;
			m_city = city;
			m_state = state;
			m_zip = zip;
			m_country = country;
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets/Sets the value for Name
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}


		/// <summary>
		/// Gets/Sets the value for Address1
		/// </summary>
		public string Address1
		{
			get { return m_address1; }
			set { m_address1 = value; }
		}


		/// <summary>
		/// Gets/Sets the value for Address2
		/// </summary>
		public string Address2
		{
			get { return m_address2; }
			set { m_address2 = value; }
		}


		/// <summary>
		/// Gets/Sets the value for City
		/// </summary>
		public string City
		{
			get { return m_city; }
			set { m_city = value; }
		}


		/// <summary>
		/// Gets/Sets the value for State
		/// </summary>
		public string State
		{
			get { return m_state; }
			set { m_state = value; }
		}


		/// <summary>
		/// Gets/Sets the value for Zip
		/// </summary>
		public string Zip
		{
			get { return m_zip; }
			set { m_zip = value; }
		}


		/// <summary>
		/// Gets/Sets the value for Country
		/// </summary>
		public string Country
		{
			get { return m_country; }
			set { m_country = value; }
		}


		#endregion Public Properties

		#region ICloneable Members

		/// <returns>A clone of the specified instance of the DHO in that all fields, references, LOBs and dependents are correctly duplicated.</returns>
		public object Clone()
		{
			// This is a shallow copy, but every field is an immutable string, so the copy shares
			// no mutable state.
			return this.MemberwiseClone();
		}

		#endregion

		#region Object Overrides

		/// <summary>
		/// Determines whether the specified Object is equal to the current instance of the NameAndAddressData
		/// </summary>
		/// <param name="obj">The Object to compare with the current instance</param>
		/// <returns>True if the specified Object is equal to the current instance</returns>
		public override bool Equals(Object obj)
		{
			// Here == compares references, because this class does not overload the operator.
			if (this == obj)
				return true;

			if (!(obj is NameAndAddressData))
				return false;

			NameAndAddressData temp = (NameAndAddressData) obj;

			// Null and empty are different here, yet GetHashCode treats them alike; that is
			// allowed, since equal objects still get equal hashes.
			return (m_name == temp.m_name &&
					m_address1 == temp.m_address1 &&
					m_address2 == temp.m_address2 &&
					m_city == temp.m_city &&
					m_state == temp.m_state &&
					m_zip == temp.m_zip &&
					m_country == temp.m_country);
		}


		/// <summary>
		/// Hash function
		/// </summary>
		/// <returns>Hashed value for this instance</returns>
		public override int GetHashCode()
		{
			// Null fields hash as empty strings so a null field does not throw. Because the field
			// hashes are summed, the same values in different fields give the same hash.
			return (m_name ?? EMPTY_STR).GetHashCode() +
					(m_address1 ?? EMPTY_STR).GetHashCode() +
					(m_address2 ?? EMPTY_STR).GetHashCode() +
					(m_city ?? EMPTY_STR).GetHashCode() +
					(m_state ?? EMPTY_STR).GetHashCode() +
					(m_zip ?? EMPTY_STR).GetHashCode() +
					(m_country ?? EMPTY_STR).GetHashCode();
		}

		#endregion Object Overrides

		#region Constants

		private const string EMPTY_STR = "";

		#endregion

		#region Private Members

		/// <summary>
		/// Defaulted to empty so that an object built with the parameterless constructor never
		/// holds null.
		/// </summary>
		private string m_name = EMPTY_STR;
		private string m_address1 = EMPTY_STR;
		private string m_address2 = EMPTY_STR;
		private string m_city = EMPTY_STR;
		private string m_state = EMPTY_STR;
		private string m_zip = EMPTY_STR;
		private string m_country = EMPTY_STR;

		#endregion
	}
}
