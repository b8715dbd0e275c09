using System;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.DataAccess;


namespace Sage.Zenvato.DataTypes
{
	/// <summary>
  /// Provides a base class for type safe bitset data abstractions.
	/// </summary>
  [Serializable]
  public class BitSet<BIT_SET_DATA_TYPE> : ValidatingComponent where BIT_SET_DATA_TYPE:
                                                                    BitSetData, new()
  {
    /// <summary>
    /// May be null when a constructor or Clone is given null data, which Clone and Equals allow for
    /// but the indexer and GetHashCode do not.
    /// </summary>
    private BIT_SET_DATA_TYPE m_data;

		/// <summary>
		/// Initializes a new instance of the <see cref="BitSet&lt;BIT_SET_DATA_TYPE&gt;"/> class.
		/// </summary>
		public BitSet()
		{
			m_data = new BIT_SET_DATA_TYPE();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="BitSet&lt;BIT_SET_DATA_TYPE&gt;"/> class.
		/// </summary>
		/// <param name="parent">
		/// The <see cref="ITracksChanges">parent</see> to this object.  This is the
		/// object that can track changes on this object.
		/// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    /// <param name="data">The data this component is based on.</param>
    public BitSet(ITracksChanges parent, string parentPropertyName,
                  BIT_SET_DATA_TYPE data) :
      base(parent, parentPropertyName)
    {
      m_data = data;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BitSet&lt;BIT_SET_DATA_TYPE&gt;"/> class.
    /// </summary>
    /// <param name="data">The data this component is based on.</param>
    public BitSet(BIT_SET_DATA_TYPE data)
    {
      m_data = data;
    }

    ///<summary>
    /// Gets or sets the underlying data this component is based on.  Used to avoid exposing
    /// the nested structure in an assembly outside of this one.
    ///</summary>
    internal BIT_SET_DATA_TYPE Data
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
	  public bool this[int index]
    {
      get
      {
        return(m_data[index]);
      }

      set
      {
        if(m_data[index] != value)
        {
          // Each bit is reported under its own name, for example "Item3" for index 3, so listeners
          // can tell which bit changed.
          string propertyName = "Item" + index.ToString();
          PrePropertySet(propertyName,m_data[index], value);
          try
          {
            m_data[index] = value;
          }
          finally
          {
            PostPropertySet(propertyName,value);
          }
        }
      }
	  }

    /// <summary>
    /// Clears all bits
    /// </summary>
	  public void ClearAll()
    {
      // Bypasses PrePropertySet and PostPropertySet, so clearing all bits is not reported to the
      // parent as a change.
      m_data.ClearAll();
    }

    /// <summary>
    /// Sets all bits
    /// </summary>
	  public void SetAll()
    {
      // Like ClearAll, this change is not reported to the parent.
      m_data.SetAll();
    }

    /// <summary>
    /// Creates a deep copy clone of this object.
    /// </summary>
    public override object Clone()
    {
      BIT_SET_DATA_TYPE newData = default(BIT_SET_DATA_TYPE);

      if (m_data != null)
      {
        newData = (BIT_SET_DATA_TYPE)m_data.Clone();
      }
      return new BitSet<BIT_SET_DATA_TYPE>(Parent, ParentPropertyName, newData);
    }

    /// <summary>
    /// Determines whether two BitSet instances are equal.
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

      BitSet<BIT_SET_DATA_TYPE> pType = obj as BitSet<BIT_SET_DATA_TYPE>;

      if (pType == null)
      {
        return false;
      }

      if (m_data == null)
      {
        return (pType.m_data == null);
      }

      if (m_data != null && pType.m_data == null)
      {
        return false;
      }

      // Compares the data with the == operator for BitSetData; unless that type overloads it, this
      // is reference equality, so clones with equal bits compare unequal.
      return (m_data == pType.m_data);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. 
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    public override int GetHashCode()
    {
      // Throws when the data is null, although Equals accepts null data.
      return (m_data.GetHashCode());
    }

  }
}
