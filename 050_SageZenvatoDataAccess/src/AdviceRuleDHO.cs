namespace Sage.Zenvato.DataAccess;

using System;
using System.Diagnostics;
using Sage.Zenvato.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

/// <summary>
/// An advice rule with an optional date range and rule text. Its meta data list is loaded
/// separately on demand.
/// </summary>
[Serializable]
public class AdviceRuleDHO : ZenvatoDHO
{
    #region Public Properties

    /// <summary>
    /// As with GuidKey elsewhere, reading the key assigns a Guid to a new record.
    /// </summary>
    public override KeyInfoBase Key
    {
        get { return new KeyInfo<Guid>(Guid); }
    }

    #endregion

    #region Public methods

    public AdviceRuleDHO()
    {
    }


   /// <summary>
   /// Listing ZenvatoMetaData in group 0 makes IsPropertyLoaded follow the row load, not whether
   /// the list has been created.
   /// </summary>
   public override int GetGroupNumber(string propertyName)
    {
        switch(propertyName)
        {
            case "RecordNumber":
            case "Guid":
            case "StartDate":
            case "EndDate":
            case "RuleData":
            case "Revision":
            case "ZenvatoMetaData":
                return 0;
        }
        return -1;
    }

    public override bool IsPropertyLoaded(string propertyName)
    {
        int groupNumber = GetGroupNumber(propertyName);
        if (groupNumber >= 0)
        {
            return HasGroupBeenLoaded(groupNumber);
        }

        return base.IsPropertyLoaded(propertyName);
    }


    /// <summary>
    /// Copies the meta data list into a new list so the clone does not share it. If the list was
    /// never loaded, the clone leaves it unloaded too.
    /// </summary>
    public override object Clone()
    {
        AdviceRuleDHO dho = (AdviceRuleDHO)base.Clone();


        if (null != m_ptMetaData)
        {
            ZenvatoAdviceDataDHODataSource dataSource;
            dataSource = new ZenvatoAdviceDataDHODataSource(this, false);

            dho.m_ptMetaData = new EntityDHOList(dataSource);
            dho.m_ptMetaData.CopyFrom( m_ptMetaData);
        }

        return dho;
    }

    #endregion

    #region Private Fields
    private int m_recordNumber;
    private Guid m_guid;
    private string m_ruleData = string.Empty;
    /// <summary>
    /// Nullable dates: null means no start or end date is set.
    /// </summary>
    private DateTime? m_startDate;
    private DateTime? m_endDate;
    private EntityDHOList m_ptMetaData = null;
    #endregion

    #region Public Properties
    /// <summary>
    /// Gets and sets the RecordNumber property.
    /// </summary>
    public int RecordNumber
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_recordNumber;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_recordNumber = value;
        }
    }
    /// <summary>
    /// Gets and sets the Guid property.
    /// </summary>
    public Guid Guid
    {
        // Not marked DebuggerStepThrough because the first read of an empty value creates a new
        // Guid.
        get
        {
            if (this.m_guid == Guid.Empty)
            {
                // Allocate a unique value
                this.m_guid = Guid.NewGuid();
            }
            return this.m_guid;
        }     

        [DebuggerStepThrough()]
        set
        {
            this.m_guid = value;
        }
    }
    /// <summary>
    /// Gets and sets the StartDate property.
    /// </summary>
    public DateTime? StartDate
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_startDate;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_startDate = value;
        }
    }
    /// <summary>
    /// Gets and sets the EndDate property.
    /// </summary>
    public DateTime? EndDate
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_endDate;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_endDate = value;
        }
    }
    /// <summary>
    /// Gets and sets the RuleData property.
    /// </summary>
    public string RuleData
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_ruleData;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_ruleData = value;
        }
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Indicates whether the ZenvatoMetaData property has been loaded.
    /// </summary>
    public bool HasZenvatoMetaDataBeenLoaded
    {
        // Tests the field directly, so checking this never triggers the load that ZenvatoMetaData
        // would.
        get { return (null != m_ptMetaData); }
    }
    /// <summary>
    /// Gets the ZenvatoMetaData property.
    /// </summary>
    public EntityDHOList ZenvatoMetaData
    {
        // The first access creates the list with its data source. Later accesses return that same
        // list.
        get
        {
            if (null == m_ptMetaData)
            {
                m_ptMetaData = new EntityDHOList(
                   new ZenvatoAdviceDataDHODataSource(this));
            }
            return m_ptMetaData;
        }
    }
    #endregion

}
