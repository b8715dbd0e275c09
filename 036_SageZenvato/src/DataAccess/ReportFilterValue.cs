using System;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Encapsulates all business logic for a ReportFilterValue data property.
	/// </summary>
  [Serializable]
	public class ReportFilterValue : ValidatingComponent
	{
    /// <summary>
    /// Holds the filter bytes; every constructor assigns it, so members below read it without a
    /// null check.
    /// </summary>
    private ReportFilterValueData m_data;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportFilterValue"/> class.
		/// </summary>
    public ReportFilterValue()
		{
			m_data = new ReportFilterValueData();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportFilterValue"/> class.
		/// </summary>
		public ReportFilterValue(byte[] value)
		{
			m_data = new ReportFilterValueData(value);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportFilterValue"/> class.
		/// </summary>
		/// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
		/// object that can track changes on this component.
		/// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
		public ReportFilterValue(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
		{
			m_data = new ReportFilterValueData();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportFilterValue"/> class.
		/// </summary>
		/// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
		/// object that can track changes on this component.
		/// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    /// <param name="value">The bits used to initialize this instance.</param>
		public ReportFilterValue(ITracksChanges parent, string parentPropertyName, byte[] value)
      : base(parent, parentPropertyName)
		{
			m_data = new ReportFilterValueData(value);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportFilterValue"/> class.
		/// </summary>
		/// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
		/// object that can track changes on this component.
		/// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
		/// <param name="data">The data this component is based on.</param>
		public ReportFilterValue(ITracksChanges parent, string parentPropertyName,
                          ReportFilterValueData data)
      : base(parent, parentPropertyName)
		{
			m_data = data;
		}

		/// <summary>
		/// Explicit cast to the native type.
		/// </summary>
		public static explicit operator byte[](ReportFilterValue obj)
		{
			return ((byte[])obj.m_data);
		}


		/// <summary>
		/// Implicit cast from the native type.
		/// </summary>
		public static implicit operator ReportFilterValue(byte[] value)
		{
			// Builds a component with no parent, so changes to it are not tracked by any owner.
			return new ReportFilterValue(value);
		}

		///<summary>
		/// Gets or sets the underlying data this component is based on.  Used to avoid exposing
		/// the nested structure in an assembly outside of this one.
		///</summary>
		internal ReportFilterValueData Data
		{
			get
			{
				return m_data;
			}

			set
			{
				m_data = value;
			}
		}


    /// <summary>
    /// Creates a deep copy clone of this object.
    /// </summary>
    public override object Clone()
    {
      // Returns the data object itself rather than a ReportFilterValue, so callers casting the
      // clone to this class get null from "as" or an exception from a direct cast.
      return new ReportFilterValueData(m_data);
    }


		/// <summary>
		/// Determines whether two ReportFilterValue instances are equal.
		/// </summary>
		/// <param name="obj">
		/// The object to compare to the current instance.
		/// </param>
		/// <returns>
		/// True if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			// This is reference comparison, since the class declares no == operator.
			if (this == obj)
			{
				return true;
			}

			ReportFilterValue cType = obj as ReportFilterValue;

			if (cType == null)
			{
				return false;
			}

			// Equality and hashing both go to the data object, so two components over equal data
			// compare equal whatever their parent.
			return m_data.Equals(cType.m_data);
		}

		/// <summary>
		/// Serves as a hash function for this type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return m_data.GetHashCode();
		}
	}
}
