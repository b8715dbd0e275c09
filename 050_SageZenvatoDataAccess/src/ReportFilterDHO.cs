/*
 * Holds one report filter row in memory as a serializable data holder, which ReportFilterDLO fills
 * from and writes back to the ReportFilter table. Every mapped property belongs to load group 0,
 * so asking whether any of them is loaded comes down to whether group 0 has been loaded. The Guid
 * is generated the first time it is read and also serves as the entity key. Selection is created
 * on demand and replaced by its own clone when the object is cloned.
 */
#region Usings

using System;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

#endregion

namespace Sage.Zenvato.DataAccess
{

  [Serializable]
  public class ReportFilterDHO
    : ZenvatoDHO
  {

    #region Constructors

    public ReportFilterDHO()
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Reading Key reads the Guid property, so calling Key on a fresh object assigns it a new Guid
    /// as a side effect. ReportFilterDLO maps a KeyInfo&lt;Guid&gt; to the GUID column.
    /// </summary>
    public override KeyInfoBase Key
    {
      get
      {
        return new KeyInfo<Guid>( this.Guid );
      }
    }

    public UInt16 FilterNumber
    {
      get
      {
        return m_filterNumber;
      }
      set
      {
        m_filterNumber = value;
      }
    }
    /// <summary>
    /// The getter never returns Guid.Empty: an empty field is replaced with a new Guid on first
    /// read. Assigning Guid.Empty through the setter only postpones generation until the next read.
    /// </summary>
    public Guid Guid
    {
      get
      {
        if ( Guid.Empty == m_guid )
        {
          m_guid = Guid.NewGuid();
        }
        return m_guid;
      }
      set
      {
        m_guid = value;
      }
    }
    public Boolean UsesRecordNumberAlways
    {
      get
      {
        return m_UsesRecordNumberAlways;
      }
      set
      {
        m_UsesRecordNumberAlways = value;
      }
    }
    public Int16 ReportId
    {
      get
      {
        return m_reportId;
      }
      set
      {
        m_reportId = value;
      }
    }
    public UInt16 ScreenType
    {
      get
      {
        return m_screenType;
      }
      set
      {
        m_screenType = value;
      }
    }
    public UInt16 SubType
    {
      get
      {
        return m_subType;
      }
      set
      {
        m_subType = value;
      }
    }
    public UInt32 RecordNumber
    {
      get
      {
        return m_RecordNumber;
      }
      set
      {
        m_RecordNumber = value;
      }
    }
    public UInt16 WhatType
    {
      get
      {
        return m_whatType;
      }
      set
      {
        m_whatType = value;
      }
    }
    /// <summary>
    /// The getter never returns null, because a null field is replaced with a new empty
    /// ReportFilterValueData. Setting null is allowed and simply triggers that creation again on
    /// the next read.
    /// </summary>
    public ReportFilterValueData Selection
    {
      get
      {
        if ( m_selection == null )
        {
          m_selection = new ReportFilterValueData();
        }
        return m_selection;
      }
      set
      {
        m_selection = value;
      }
    }

    #endregion

    #region Methods
    /// <summary>
    /// All ten listed names return group 0, including Revision, which has no property in this
    /// class. Any other name returns -1, which makes IsPropertyLoaded hand the question to the base
    /// class.
    /// </summary>
    public override Int32 GetGroupNumber( String propertyName )
    {
      switch ( propertyName )
      {
        case "FilterNumber":
        case "Guid":
        case "UsesRecordNumberAlways":
        case "Revision":
        case "ReportId":
        case "ScreenType":
        case "Selection":
        case "SubType":
        case "RecordNumber":
        case "WhatType":
          return (Int32)Sage.Zenvato.DataTypes.PropertyEnums.PropertyGroupEnum.Group_0;
        default:
          return -1;
      }
    }

    public override Boolean IsPropertyLoaded( String propertyName )
    {
      Int32 group = GetGroupNumber( propertyName );
      // A negative group means the name is not one this class maps, so the base class decides.
      if ( 0 <= group )
      {
        return HasGroupBeenLoaded( group );
      }
      else
      {
        return base.IsPropertyLoaded( propertyName );
      }
    }

    public override Object Clone()
    {
      ReportFilterDHO dho = (ReportFilterDHO)base.Clone();
      // The copy's m_selection is replaced with the result of Selection's own Clone, so the two
      // filters do not share one selection instance. When no selection was ever created, nothing
      // is created here.
      if ( null != m_selection )
      {
        dho.m_selection = (ReportFilterValueData)m_selection.Clone();
      }
      return dho;
    }
    #endregion

    #region Fields

    private UInt16 m_filterNumber;

    /// <summary>
    /// Guid.Empty is the sentinel that the Guid getter checks before generating a value.
    /// </summary>
    private Guid m_guid = Guid.Empty;
    private Boolean m_UsesRecordNumberAlways;
    private Int16 m_reportId;
    private UInt16 m_screenType;
    private ReportFilterValueData m_selection;
    private UInt16 m_subType;
    private UInt32 m_RecordNumber;
    private UInt16 m_whatType;
    #endregion Fields

  }
}
