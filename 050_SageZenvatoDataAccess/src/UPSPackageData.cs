/*
 * Holds one package's shipment details: case number, package type, weight, three dimensions,
 * insured value, an additional-handling flag and a tracking number. Equals compares all nine
 * fields, GetHashCode sums their hashes and Clone makes a field-by-field copy. Every property has
 * a public setter, so changing an instance that is a dictionary key or set member changes its
 * hash.
 */
using System;
using System.Diagnostics;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	public class UPSPackageData : ICloneable
	{
		/// <summary>
		/// With the parameterless constructor, an instance keeps these defaults: Customer type,
		/// zero measures and an empty rather than null tracking number.
		/// </summary>
		private short m_caseNumber = 0;
		private PackageType m_package = PackageType.Customer;
		private decimal m_weight = 0;
		private decimal m_height = 0;
		private decimal m_width = 0;
		private decimal m_length = 0;
		private decimal m_insuredValue = 0;
		private bool m_hasAdditionalHandling = false;
		private string m_trackingNumber = String.Empty;

		public UPSPackageData() {}

		/// <summary>
		/// Assigns each argument as given with no range or null checks, so a null trackingNumber is
		/// stored as null.
		/// </summary>
		public UPSPackageData(short caseNumber, PackageType package, decimal weight,
			decimal height, decimal width, decimal length,
			decimal insuredValue, bool hasAdditionalHandling, string trackingNumber)
		{
			m_caseNumber = caseNumber;
			m_package = package;
			m_weight = weight;
			m_height = height;
			m_width = width;
			m_length = length;
			m_insuredValue = insuredValue;
			m_hasAdditionalHandling = hasAdditionalHandling;
			m_trackingNumber = trackingNumber;
		}

		public short CaseNumber
		{
			[DebuggerStepThrough]
			get { return m_caseNumber; }
			[DebuggerStepThrough]
			set { m_caseNumber = value; }
		}

		public decimal Weight
		{
			[DebuggerStepThrough]
			get { return m_weight; }
			[DebuggerStepThrough]
			set { m_weight = value; }
		}

		public decimal Height
		{
			[DebuggerStepThrough]
			get { return m_height; }
			[DebuggerStepThrough]
			set { m_height = value; }
		}

		public decimal Width
		{
			[DebuggerStepThrough]
			get { return m_width; }
			[DebuggerStepThrough]
			set { m_width = value; }
		}

		public decimal Length
		{
			[DebuggerStepThrough]
			get { return m_length; }
			[DebuggerStepThrough]
			set { m_length = value; }
		}

		public decimal InsuredValue
		{
			[DebuggerStepThrough]
			get { return m_insuredValue; }
			[DebuggerStepThrough]
			set { m_insuredValue = value; }
		}

		public bool HasAdditionalHandling
		{
			[DebuggerStepThrough]
			get { return m_hasAdditionalHandling; }
			[DebuggerStepThrough]
			set { m_hasAdditionalHandling = value; }
		}

		public PackageType Package
		{
			[DebuggerStepThrough]
			get { return m_package; }
			[DebuggerStepThrough]
			set { m_package = value; }
		}

		public string TrackingNumber
		{
			[DebuggerStepThrough]
			get { return m_trackingNumber; }
			[DebuggerStepThrough]
			set { m_trackingNumber = value; }
		}

		/// <summary>
		/// Every field is a value type or an immutable string, so setting properties on the copy
		/// never changes the original.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}

		public override bool Equals(object obj)
		{
			// Identical references match at once, without comparing the fields.
			if ( Object.ReferenceEquals( this, obj ) )
				return true;

			// The as cast yields null both for a null obj and for an unrelated type, so both cases
			// return false.
			UPSPackageData o = obj as UPSPackageData;
			
			if ( o == null )
				return false;

			// String == is ordinal and case-sensitive. Two null tracking numbers compare equal,
			// but null and empty do not.
			bool result =
				m_caseNumber == o.m_caseNumber &&
				m_package == o.m_package &&
				m_weight == o.m_weight &&
				m_height == o.m_height &&
				m_width == o.m_width &&
				m_length == o.m_length &&
				m_insuredValue == o.m_insuredValue &&
				m_hasAdditionalHandling == o.m_hasAdditionalHandling &&
				m_trackingNumber == o.m_trackingNumber;

			return result;
		}

		/// <summary>
		/// Addition ignores order, so height 10 and width 20 hash the same as height 20 and width
		/// 10, though the two instances are not equal.
		/// </summary>
		public override int GetHashCode()
		{
            // A null TrackingNumber hashes as zero. Decimals that compare equal, such as 2.0 and
            // 2.00, hash alike, so this stays consistent with Equals. The sum wraps silently on
            // overflow unless the build uses a checked context.
            return m_caseNumber
				+ (int) m_package 
				+ m_weight.GetHashCode()
				+ m_height.GetHashCode()
				+ m_width.GetHashCode()
				+ m_length.GetHashCode()
				+ m_insuredValue.GetHashCode()
				+ (m_hasAdditionalHandling ? 1 : 0)
				+ (m_trackingNumber == null ? 0 : m_trackingNumber.GetHashCode());
		}
	}
}
