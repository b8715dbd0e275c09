namespace Sage.Zenvato.DataAccess
{
  using Common;
  using DataTypes;
  using Sage.DALRONO.RALNONO.Framework.DataTypes;
  using System;
  using System.Diagnostics;

  /// <summary>
  /// This class holds a information about the role for a User.
  /// </summary>
  [Serializable]
  public class RoleDHO : ZenvatoDHO
  {
    #region Public
    /// <summary>
    /// Initializes a new instance of the <see cref="RoleDHO"/> class.
    /// </summary>
    public RoleDHO()
    {
    }
    #endregion Public

    #region Properties
    /// <summary>
    /// Provides read access to the object's key in the system. This may be a KeyInfo object with all the columns or could be the PK.
    /// </summary>
    public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
    {
      get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(Guid); }
    }

    /// <summary>
    /// Gets or sets accessable privilege on this role.
    /// The list corrosponds to a DLO and an operation on the DLO.
    /// There are two reasons for the large list.  The first we can add more access levels
    /// as needed in the future.  The second, 
    /// AccessLevels[TaskTypeEnum.Bank_AccountRecord_read] would give access to that
    /// level. 
    /// </summary>
    /// <value>
    /// The access levels.
    /// </value>
    public AccessLevel[] AccessLevels
    {
      get 
      {
        if (m_accessLevels == null)
        {
          // Created on first read with 180 slots, all set to NoLevel, so a role that has never
          // been configured grants no access. The slots are indexed by task type.
          m_accessLevels = new AccessLevel[180];
          for (int i = 0; i < 180; ++i)
          {
            m_accessLevels[i] = AccessLevel.None;
          }
        }
        return m_accessLevels; 
      }
      [DebuggerStepThrough]
      set { m_accessLevels = value; }
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public string Description
    {
      [DebuggerStepThrough]
      get { return m_description; }
      [DebuggerStepThrough]
      set { m_description = value; }
    }

    /// <summary>
    /// Gets or sets the GUID.
    /// </summary>
    /// <value>The GUID.</value>
    public Guid Guid
    {
      get 
      { 
        // A role with no GUID gets a new one on first read, so reading Key or Guid on a new role
        // assigns it an identity.
        if (m_Guid == Guid.Empty)
        {
          m_Guid = System.Guid.NewGuid();
        }

        return m_Guid; 
      }

      [DebuggerStepThrough]
      set { m_Guid = value; }
    }

    /// <summary>
    /// Gets or sets the role ID.
    /// </summary>
    /// <value>The role ID.</value>
    public string RoleID
    {
      [DebuggerStepThrough]
      get { return m_roleID; }
      [DebuggerStepThrough]
      set { m_roleID = value; }
    }
    #endregion Properties

    #region Methods
    /// <summary>
    /// Gets the group number for the given property, if any.
    /// </summary>
    /// <returns>Returns -1 if the property is mandatory and 0 if it requires an extra group for restore.</returns>
    public override int GetGroupNumber(string propertyName)
    {
      // Properties not listed here return -1, which means they are mandatory rather than loaded in
      // group 0.
      int result = -1;
      switch (propertyName)
      {
        case "AccessLevels":
        case "Description":
        case "Guid":
        case "Revision":
        case "RoleID":
          result = 0;
          break;
      }

      return result;
    }

    /// <summary>
    /// Determines whether the property has been loaded from the database already or not.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <returns>Whether the given property has been loaded or not.</returns>
    /// <remarks>Usually this will only return false when the DHO was retrieved by the enumerator and didn't come with the specific property instance requested.</remarks>
    public override bool IsPropertyLoaded(string propertyName)
    {
      int groupNumber = GetGroupNumber(propertyName);

      return groupNumber >= 0 ? HasGroupBeenLoaded(groupNumber) : base.IsPropertyLoaded(propertyName);
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>
    /// a clone of the object.
    /// </returns>
    public override object Clone()
    {
      RoleDHO copy = (RoleDHO)base.Clone();
      if (m_accessLevels != null)
      {
        // The copy always has 180 slots, even if the source array is a different length. A longer
        // source array would throw during the copy.
        copy.m_accessLevels = new AccessLevel[180];
        int iArrayLen = m_accessLevels.Length;
        for (int i = 0; i < iArrayLen; ++i)
        {
          object src = m_accessLevels[i];
          // Each level that supports cloning is cloned, so the copy does not share those elements
          // with the original.
          ICloneable cloneableSrc = src as ICloneable;
          if (cloneableSrc != null)
          {
            copy.m_accessLevels[i] = (AccessLevel)cloneableSrc.Clone();
          }
          else
          {
            copy.m_accessLevels[i] = m_accessLevels[i];
          }
        }
      }
      return copy; 
    }
    #endregion Methods

    #region Fields
    /// <summary>
    /// The access levels.
    /// </summary>
    private AccessLevel[] m_accessLevels;
    
    /// <summary>
    /// The description
    /// </summary>
    private string m_description = string.Empty;

    /// <summary>
    /// The GUID
    /// </summary>
    private Guid m_Guid;

    /// <summary>
    /// The role ID
    /// </summary>
    private string m_roleID = string.Empty;
    #endregion Fields
  }
}
