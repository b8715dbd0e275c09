/*
 * Holds a company name and a postal address as seven mutable strings, each starting empty, set
 * through the constructor or the properties. Equality and hashing compare all seven values, so two
 * separately built instances with the same text are equal. Because the hash follows the field
 * values, an instance used as a dictionary or set key should not be changed while stored.
 */
using System;
using System.Diagnostics;

namespace Sage.Zenvato.DataAccess
{
	[Serializable()]
	public sealed class CompanyNameAddrTypeData : ICloneable
	{
		#region Constructors

		/// <summary>
		///  Initializes this new CompanyNameAddrTypeData object with the default values.
		/// </summary>
		public CompanyNameAddrTypeData()
		{
		}

		/// <summary>
		///  Initializes this new CompanyNameAddrTypeData object with the supplied values
		/// </summary>
		/// <param name="name">The company name.</param>
		/// <param name="address1">the address line</param>
		/// <param name="address2">the address line</param>
		/// <param name="city">the city</param>
		/// <param name="state">the state</param>
		/// <param name="zip">the zip code</param>
		/// <param name="country">the mailing country</param>
		public CompanyNameAddrTypeData(
			string name,
			string address1,
			string address2,
			string city,
			string state,
			string zip,
			string country
			)
		{
			// Arguments are stored as given, so a null here replaces the empty default and stays
			// null.
			m_name = name;
			m_address1 = address1;
			m_address2 = address2;
			m_city = city;
			m_state = state;
			m_zip = zip;
			m_country = country;
		}

		#endregion // Constructors

		#region Properties

		public string Name
		{
			[DebuggerStepThrough]
			get { return m_name; }
			[DebuggerStepThrough]
			set{m_name = value;}
		}

		public string Address1
		{
			[DebuggerStepThrough]
			get { return m_address1; }
			[DebuggerStepThrough]
			set{m_address1 = value;}
		}

		public string Address2
		{
			[DebuggerStepThrough]
			get { return m_address2; }
			[DebuggerStepThrough]
			set{m_address2 = value;}
		}

		public string City
		{
			[DebuggerStepThrough]
			get { return m_city; }
			[DebuggerStepThrough]
			set{m_city = value;}
		}

		public string State
		{
			[DebuggerStepThrough]
			get { return m_state; }
			[DebuggerStepThrough]
			set{m_state = value;}
		}

		public string Zip
		{
			[DebuggerStepThrough]
			get { return m_zip; }
			[DebuggerStepThrough]
			set{m_zip = value;}
		}

		public string Country
		{
			[DebuggerStepThrough]
			get { return m_country; }
			[DebuggerStepThrough]
			set{m_country = value;}
		}

		#endregion // Properties

		#region Methods

		public object Clone()
		{
			// The copy shares the same string references, but strings are immutable, so setting a
			// property on the clone leaves the original unchanged.
			return this.MemberwiseClone();	
		}

		public override bool Equals(object obj)
		{
			if ( (object)this == obj )
			{
				return true;
			}

			CompanyNameAddrTypeData castObj = obj as CompanyNameAddrTypeData;
			if ( castObj == null )
			{
				return false;
			}

			// String == is ordinal and case-sensitive, and null differs from empty: a City of
			// "Austin" versus "austin", or null versus "", makes the objects unequal.
			return this.m_name == castObj.m_name &&
				this.m_address1 == castObj.m_address1 &&
				this.m_address2 == castObj.m_address2 &&
				this.m_city == castObj.m_city &&
				this.m_state == castObj.m_state && 
				this.m_zip == castObj.m_zip &&
				this.m_country == castObj.m_country;
		}

		public override int GetHashCode()
		{
			// Nulls hash as empty so no field can throw here. The sum ignores field order, so
			// swapping Address1 and Address2 gives the same hash. Overflow wraps in the default
			// unchecked context.
			return (m_name ?? string.Empty).GetHashCode()
				+ (m_address1 ?? string.Empty).GetHashCode()
				+ (m_address2 ?? string.Empty).GetHashCode()
				+ (m_city ?? string.Empty).GetHashCode()
				+ (m_state ?? string.Empty).GetHashCode()
				+ (m_zip ?? string.Empty).GetHashCode()
				+ (m_country ?? string.Empty).GetHashCode();
		}

		#endregion // Methods

		#region Members

 		private string m_name = string.Empty;
		private string m_address1 = string.Empty;
		private string m_address2 = string.Empty;
		private string m_city = string.Empty;
		private string m_state = string.Empty;
		private string m_zip = string.Empty;
		private string m_country = string.Empty;

		#endregion // Members
	}
}
