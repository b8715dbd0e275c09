using System;

using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Encapsulates all business logic for a CompanyNameAndAddress data property.
    /// </summary>
  [Serializable]
  public sealed class CompanyNameAndAddress : ValidatingComponent
  {
    // Nested data structs.
    private CompanyNameAddrTypeData m_data;


    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyNameAndAddress"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
    /// object that can track changes on this component.
    /// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    public CompanyNameAndAddress(ITracksChanges parent, string parentPropertyName)
      : base(parent, parentPropertyName)
    {
      // Holds the name and address fields; the setters and getters read it without a null check,
      // though Clone and GetHashCode allow for null.
      m_data = new CompanyNameAddrTypeData();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyNameAndAddress"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
    /// object that can track changes on this component.
    /// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    /// <param name="data">The data this component is based on.</param>
    public CompanyNameAndAddress(ITracksChanges parent, string parentPropertyName, CompanyNameAddrTypeData data)
      : base(parent, parentPropertyName)
    {
      m_data = data;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompanyNameAndAddress"/> class.
    /// </summary>
    /// <param name="parent">
    /// The <see cref="ITracksChanges">parent</see> to this component.  This is the
    /// object that can track changes on this component.
    /// </param>
    /// <param name="parentPropertyName">The name of the property on the parent as it should appear when calling PrePropertySet and PostPropertySet.</param>
    /// <param name="name">Company's name.</param>
    /// <param name="address1">Company's address1.</param>
    /// <param name="address2">Company's address2.</param>
    /// <param name="city">Company's city.</param>
    /// <param name="state">Company's state.</param>
    /// <param name="zip">Company's zip.</param>
    /// <param name="country">Company's country.</param>
    public CompanyNameAndAddress(ITracksChanges parent, string parentPropertyName,
                                 string name, string address1, string address2,
                                 string city, string state, string zip, string country)
      : base(parent, parentPropertyName)
    {
      m_data = new CompanyNameAddrTypeData(name, address1, address2,
                                            city, state, zip, country);
    }

    ///<summary>
    /// Gets or sets the underlying data this component is based on.  Used to avoid exposing
    /// the nested structure in an assembly outside of this one.
    ///</summary>
    internal CompanyNameAddrTypeData Data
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
    /// The maximum length of the Name.
    /// </summary>
    public const int LengthName = 39;

    /// <summary>
    /// Gets or sets the Name property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthName)]
    public string Name
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.Name; }
      set
      {
        // Skipping equal values keeps unchanged assignments from marking the parent as changed.
        if (this.Name != value)
        {
          // The old value is passed before the change so the parent can record it for undo or
          // merge.
          PrePropertySet("Name", Name, value);

          try
          {
            m_data.Name = value;
          }
          finally
          {
            // PostPropertySet is in finally so each PrePropertySet is always paired, even if the
            // assignment throws.
            PostPropertySet("Name", value);
          }
        }
      }
    }
    /// <summary>
    /// The maximum length of the Address1.
    /// </summary>
    public const int LengthAddress1 = 30;

    /// <summary>
    /// Gets or sets the Address1 property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthAddress1)]
    public string Address1
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.Address1; }
      set
      {
        if (this.Address1 != value)
        {
          PrePropertySet("Address1", Address1, value);

          try
          {
            m_data.Address1 = value;
          }
          finally
          {
            PostPropertySet("Address1", value);
          }
        }
      }
    }
    /// <summary>
    /// The maximum length of the Address2.
    /// </summary>
    public const int LengthAddress2 = 30;

    /// <summary>
    /// Gets or sets the Address2 property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthAddress2)]
    public string Address2
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.Address2; }
      set
      {
        if (this.Address2 != value)
        {
          PrePropertySet("Address2", Address2, value);

          try
          {
            m_data.Address2 = value;
          }
          finally
          {
            PostPropertySet("Address2", value);
          }
        }
      }
    }
    /// <summary>
    /// The maximum length of the City.
    /// </summary>
    public const int LengthCity = 20;

    /// <summary>
    /// Gets or sets the City property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthCity)]
    public string City
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.City; }
      set
      {
        if (this.City != value)
        {
          PrePropertySet("City", City, value);

          try
          {
            m_data.City = value;
          }
          finally
          {
            PostPropertySet("City", value);
          }
        }
      }
    }
    /// <summary>
    /// The maximum length of the State.
    /// </summary>
    public const int LengthState = 2;

    /// <summary>
    /// Gets or sets the State property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthState)]
    public string State
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.State; }
      set
      {
        if (this.State != value)
        {
          PrePropertySet("State", State, value);

          try
          {
            m_data.State = value;
          }
          finally
          {
            PostPropertySet("State", value);
          }
        }
      }
    }
    /// <summary>
    /// The maximum length of the Zip.
    /// </summary>
    public const int LengthZip = 12;

    /// <summary>
    /// Gets or sets the Zip property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthZip)]
    public string Zip
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.Zip; }
      set
      {
        if (this.Zip != value)
        {
          PrePropertySet("Zip", Zip, value);

          try
          {
            m_data.Zip = value;
          }
          finally
          {
            PostPropertySet("Zip", value);
          }
        }
      }
    }
    /// <summary>
    /// The maximum length of the Country.
    /// </summary>
    public const int LengthCountry = 15;

    /// <summary>
    /// Gets or sets the Country property in a string representation.
    /// </summary>
    [ValidateStringLength(MaxLength = LengthCountry)]
    public string Country
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_data.Country; }
      set
      {
        if (this.Country != value)
        {
          PrePropertySet("Country", Country, value);

          try
          {
            m_data.Country = value;
          }
          finally
          {
            PostPropertySet("Country", value);
          }
        }
      }
    }

    /// <summary>
    /// The clone keeps the same parent and property name, so changes to it are reported to the same
    /// owner as the original.
    /// </summary>
    public override object Clone()
    {
      CompanyNameAddrTypeData newData = null;

      if (m_data != null)
      {
        newData = (CompanyNameAddrTypeData)m_data.Clone();
      }
      return new CompanyNameAndAddress(Parent, ParentPropertyName, newData);
    }

    public override bool Equals(object obj)
    {
      if (this == obj)
      {
        return true;
      }

      CompanyNameAndAddress cType = obj as CompanyNameAndAddress;
      if (cType == null)
      {
        return false;
      }

      // Field-by-field comparison through the properties; this calls the overloaded == for
      // strings, which is value equality.
      return ((Name == cType.Name) &&
        (Address1 == cType.Address1) &&
        (Address2 == cType.Address2) &&
        (City == cType.City) &&
        (State == cType.State) &&
        (Zip == cType.Zip) &&
        (Country == cType.Country));
    }

    public override int GetHashCode()
    {
      int value = 0;
      if (m_data != null)
      {
        // XOR of the field hashes; any null field throws here, so the hash assumes all seven
        // fields are non-null. Swapping two equal-valued fields gives the same hash, e.g. Address1
        // and Address2 both empty cancel each other to zero.
        value = Name.GetHashCode() ^
          Address1.GetHashCode() ^
          Address2.GetHashCode() ^
          City.GetHashCode() ^
          State.GetHashCode() ^
          Zip.GetHashCode() ^
          Country.GetHashCode();
      }
      return (value);
    }

    public static bool operator ==(CompanyNameAndAddress lhs, CompanyNameAndAddress rhs)
    {
      // Casts to object force reference comparison; using == on the class type here would recurse
      // into this operator.
      if ((object)lhs == (object)rhs)
      {
        return true;
      }

      // A null on one side only is unequal; both null was already handled above.
      if (((object)lhs == null) || ((object)rhs == null))
      {
        return false;
      }

      return (lhs.Equals(rhs));
    }

    public static bool operator !=(CompanyNameAndAddress lhs, CompanyNameAndAddress rhs)
    {
      return !(lhs == rhs);
    }

    /// <summary>
    /// Merges each field from another copy, deciding per field from the original value, the disk
    /// value, the other copy's value and this one's current value.
    /// </summary>
    public override void Merge(object mergeFrom, bool throwIfMergeRequired)
    {
      CompanyNameAndAddress merge = mergeFrom as CompanyNameAndAddress;

      if (merge == null)
      {
        // A null or other type cannot be merged, so this fails at once rather than merging
        // nothing.
        throw new MergePropertyException("CompanyNameAndAddress", "none", this, null);
      }

      object fromDisk;
      // Fields are merged in order; if a later field throws, earlier fields have already been
      // changed, since each UseOther goes through the tracked setter.
      switch (MergeHelper.Merge(GetOriginalFieldValue("Name", out fromDisk), fromDisk, merge.Name, Name, throwIfMergeRequired))
      {
        // Only UseOther changes this object; any other action keeps the current value.
        case MergeAction.UseOther:
          Name = merge.Name;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "Name", Name, merge.Name);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue("Address1", out fromDisk), fromDisk, merge.Address1, Address1, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          Address1 = merge.Address1;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "Address1", Address1, merge.Address1);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue("Address2", out fromDisk), fromDisk, merge.Address2, Address2, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          Address2 = merge.Address2;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "Address2", Address2, merge.Address2);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue("City", out fromDisk), fromDisk, merge.City, City, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          City = merge.City;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "City", City, merge.City);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue("State", out fromDisk), fromDisk, merge.State, State, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          State = merge.State;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "State", State, merge.State);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue("Zip", out fromDisk), fromDisk, merge.Zip, Zip, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          Zip = merge.Zip;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "Zip", Zip, merge.Zip);
      }
      switch (MergeHelper.Merge(GetOriginalFieldValue("Country", out fromDisk), fromDisk, merge.Country, Country, throwIfMergeRequired))
      {
        case MergeAction.UseOther:
          Country = merge.Country;
			    break;
        case MergeAction.CantMerge:
          throw new MergePropertyException("CompanyNameAndAddress", "Country", Country, merge.Country);
      }

    }

    /// <summary>The company record's name and address, worked on through this component (its own data).</summary>
    public static implicit operator CompanyNameAndAddress(CompanyNameAddrTypeData data)
    {
      return data == null ? null : new CompanyNameAndAddress(null, null, data);
    }
  }
}
