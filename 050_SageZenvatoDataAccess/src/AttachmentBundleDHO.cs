using System;
using System.Diagnostics;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
  /// <summary>
  /// DHO for AttachmentBundle.
  /// </summary>
  [Serializable()]
  public class AttachmentBundleDHO : ZenvatoDHO
  {
    #region Constructors (2) 

    /// <summary>
    /// Basic constructor.
    /// </summary>
    public AttachmentBundleDHO()
      : base()
    { }

    #endregion Constructors 

    #region Basic business rules access methods (4) 
    /// <summary>
    /// The bundle is keyed by its GUID. Reading Key on a new bundle therefore assigns it a fresh
    /// GUID as a side effect.
    /// </summary>
    public override KeyInfoBase Key
    {
      get
      {
        //Return the primary or alternate key as defined by the entity
        return new KeyInfo<Guid>(this.Guid);
      }
    }
    #endregion Basic business rules access methods

    #region Instance properties (9) 

    /// <summary>
    /// bundle guid
    /// </summary>
    public Guid Guid
    {
      get
      {
        // An empty GUID is replaced with a new one on first read and kept from then on. Assigning
        // Guid.Empty makes the next read generate a new value.
        if (m_guid == Guid.Empty)
        {
          m_guid = Guid.NewGuid();
        }
        return m_guid;
      }
      [DebuggerStepThrough]
      set
      {
        m_guid = value;
      }
    }

    /// <summary>
    /// zip file name
    /// </summary>
    public string ZipFileName
    {
      [DebuggerStepThrough]
      get
      {
        return m_zipFileName;
      }
      [DebuggerStepThrough]
      set
      {
        m_zipFileName = value;
      }
    }

    /// <summary>
    /// zip password
    /// </summary>
    public string Password
    {
      [DebuggerStepThrough]
      get
      {
        return m_password;
      }
      [DebuggerStepThrough]
      set
      {
        m_password = value;
      }
    }

    /// <summary>
    /// Attachment Item Type
    /// </summary>
    public AttachmentItemType ItemType
    {
      [DebuggerStepThrough]
      get
      {
        return m_itemType;
      }
      [DebuggerStepThrough]
      set
      {
        m_itemType = value;
      }
    }

    /// <summary>
    /// item guid
    /// </summary>
    public Guid ItemGuid
    {
      get
      {
        // Uses the same lazy generation as Guid: an unset item GUID becomes a new random value on
        // first read.
        if (m_itemGuid == Guid.Empty)
        {
          m_itemGuid = Guid.NewGuid();
        }
        return m_itemGuid;
      }
      [DebuggerStepThrough]
      set
      {
        m_itemGuid = value;
      }
    }

    /// <summary>
    /// Size of zip file
    /// </summary>
    public ulong ZipFileSize
    {
      [DebuggerStepThrough]
      get
      {
        return m_zipFileSize;
      }
      [DebuggerStepThrough]
      set
      {
        m_zipFileSize = value;
      }
    }

    /// <summary>
    /// true if attachments has been loaded.
    /// </summary>
    public bool HasAttachmentsBeenLoaded
    {
      get
      {
        // This checks the field directly, so it does not trigger the lazy creation done by the
        // Attachments getter.
        return (m_attachments != null);
      }
    }
    /// <summary>
    /// Collection of attached files.
    /// </summary>
    public EntityDHOList Attachments
    {
      get
      {
        if (m_attachments == null)
        {
          // The collection is created on first access and bound to this bundle as its owner.
          m_attachments = new EntityDHOList(new AttachmentDHODataSource(this));
        }
        return m_attachments;
      }
    }

    #endregion Instance properties

    #region Instance methods (3) 
    /// <summary>
    /// This method is used to get the group number by given a valid property name (for
    /// this DHO).
    /// </summary>
    /// <param name="propertyName">The valid propertyname.</param>
    /// <returns>Numeric group number</returns>
    public override int GetGroupNumber(string propertyName)
    {
      // Every listed property is in group 0. Names not listed return -1, which IsPropertyLoaded
      // hands off to the base class.
      switch (propertyName)
      {
        case "Guid":
        case "ZipFileName":
        case "Password":
        case "ItemType":
        case "ItemGuid":
        case "ZipFileSize":
        case "Revision":
        case "Attachments":
          return 0;
        default:
            return -1;
      }
    }

    /// <summary>
    /// This method is used to check if a given property is populated or
    /// defaulted to a null value.
    /// </summary>
    /// <param name="propertyName">The valid property of this class to get group info.</param>
    /// <returns>True if the property is loaded from persistent storage</returns>
    public override bool IsPropertyLoaded(string propertyName)
    {
      int groupNumber = this.GetGroupNumber(propertyName);

      // Only process this group, delegate all other columns to the base class.
      if (groupNumber >= 0)
      {
        return HasGroupBeenLoaded(groupNumber);
      }

      return base.IsPropertyLoaded(propertyName);
    }

    /// <summary>
    /// Copy all the current data to a new, seperate object.
    /// </summary>
    /// <returns>A clone of the current object.</returns>
    public override object Clone()
    {
      // Let base handle most cloning actions.
      AttachmentBundleDHO copy = (AttachmentBundleDHO)base.Clone();

      // Clone the child attachments - not done for us in the clone above.
      if (m_attachments != null)
      {
        // The new data source is bound to the copy as its owner, and takes a second
        // argument of false. The items are then copied into the copy's own list so the two bundles
        // do not share a list instance.
        AttachmentDHODataSource attBoundDS = new AttachmentDHODataSource(copy, false);
        copy.m_attachments = new EntityDHOList(attBoundDS);
        copy.m_attachments.CopyFrom(this.m_attachments);
      }

      return copy;
    }

    #endregion Instance methods

    private Guid m_guid;
    private string m_zipFileName = String.Empty;
    private string m_password = String.Empty;
    private AttachmentItemType m_itemType;
    private Guid m_itemGuid;
    private ulong m_zipFileSize;
    #region Variables used for the child collections (6)
    private EntityDHOList m_attachments;

    #endregion Variables used for the child collections

  }
}
