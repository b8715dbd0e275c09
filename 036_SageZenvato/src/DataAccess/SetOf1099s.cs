using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Encapsulates all business logic for a SetOf1099s data property.
	/// </summary>
  [Serializable]
  public class SetOf1099s : ValidatingComponent
	{
    /// <summary>
    /// Holds the 1099 selection bits; every constructor assigns it.
    /// </summary>
    private SetOf1099sData m_data;
		/// <summary>
		/// Initializes a new instance of the <see cref="SetOf1099s"/> class.
		/// </summary>
    public SetOf1099s()
		{
			m_data = new SetOf1099sData();
		}

    /// <summary>
    /// Initializes a new instance of the <see cref="SetOf1099s"/> class.
    /// </summary>
    /// <param name="bits">The bits used to initialize this instance.</param>
    public SetOf1099s(ushort bits)
    {
      m_data = new SetOf1099sData(bits);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SetOf1099s"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
    /// object that can track changes on this component.
    /// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    public SetOf1099s(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
      m_data = new SetOf1099sData();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SetOf1099s"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
    /// object that can track changes on this component.
    /// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    /// <param name="bits">The bits used to initialize this instance.</param>
    public SetOf1099s(ITracksChanges parent, string parentPropertyName, ushort bits)
      : base(parent, parentPropertyName)
    {
      m_data = new SetOf1099sData(bits);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SetOf1099s"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
    /// object that can track changes on this component.
    /// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    /// <param name="data">The data this component is based on.</param>
    public SetOf1099s(ITracksChanges parent, string parentPropertyName,
                          SetOf1099sData data)
      : base(parent, parentPropertyName)
    {
      m_data = data;
    }

    /// <summary>
    /// Explicit cast to the native type.
    /// </summary>
    public static explicit operator ushort(SetOf1099s obj)
    {
      // Exposes the raw bit pattern; the value round-trips through the implicit conversion below.
      return ((ushort)obj.m_data);
    }


    /// <summary>
    /// Implicit cast from the native type.
    /// </summary>
    public static implicit operator SetOf1099s(ushort value)
    {
      // The result has no parent, so later bit changes are not reported to any owner.
      return new SetOf1099s(value);
    }

    ///<summary>
    /// Gets or sets the underlying data this component is based on.  Used to avoid exposing
    /// the nested structure in an assembly outside of this one.
    ///</summary>
    internal SetOf1099sData Data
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
    /// Gets or sets the value of the bit at a particular index
    /// </summary>
    public bool this[TypeOf1099 index]
    {
      get
      {
        return m_data[index];
      }

      set
      {
        // Only real changes go through PrePropertySet and PostPropertySet, so setting a bit to its
        // current value raises no change notification.
        if (m_data[index] != value)
        {
          // Every bit is reported under the single name "Item", unlike BitSet, which appends the
          // index; listeners cannot tell which form type changed from the name alone.
          PrePropertySet("Item", m_data[index], value);
          try
          {
            m_data[index] = value;
          }
          finally
          {
            // PostPropertySet runs in finally so it is paired with PrePropertySet even when the
            // assignment throws.
            PostPropertySet("Item", value);
          }
        }
      }
    }


    /// <summary>
    /// Creates a deep copy clone of this object.
    /// </summary>
    public override object Clone()
    {
      // Returns the data object rather than a SetOf1099s, so the clone is not of this class.
      return new SetOf1099sData(m_data);
    }

    /// <summary>
    /// Determines whether two SetOf1099s instances are equal.
    /// </summary>
    /// <param name="obj">
    /// The object to compare to the current instance.
    /// </param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
      if (this == obj)
      {
        return true;
      }

      SetOf1099s cType = obj as SetOf1099s;

      if (cType == null)
      {
        return false;
      }

      // Compares only the data, not the parent or property name.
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
