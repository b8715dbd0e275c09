/*
 * Holds one advice message history row in memory as ten backing fields exposed through read/write
 * properties, plus a Guid key for the framework. GetGroupNumber puts all of these columns, and
 * Revision, into group 0. IsPropertyLoaded therefore answers for any of them by whether that one
 * group has been loaded, and passes unknown names to the base check. The GuidKey getter creates a
 * Guid on the first read while none is set, so a new row gets its key lazily, and Key reads
 * through that getter.
 */
namespace Sage.Zenvato.DataAccess;

using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

[Serializable]
public class AdviceMessageHistoryDHO : ZenvatoDHO
{
    #region Public Properties

    public override KeyInfoBase Key
    {
        // Reading Key goes through the GuidKey getter, so it can assign a new Guid as a side
        // effect while the key is still Guid.Empty.
        get { return new KeyInfo<Guid>(GuidKey); }
    }

    #endregion

    #region Public methods

    public AdviceMessageHistoryDHO()
    {
    }

    /// <summary>
    /// Group 0 is the only group. Revision is listed with the columns so that its loaded state
    /// follows the same single row load.
    /// </summary>
    public override int GetGroupNumber(string propertyName)
    {
        switch(propertyName)
        {
            case "RecordNumber":
            case "GuidKey":
            case "RuleGuid":
            case "UserGuid":
            case "WindowTitleHash":
            case "MessageGuid":
            case "Title":
            case "Timestamp":
            case "IsBookmarked":
            case "DisplayActionPayload":
            case "Revision":
                return 0;
        }
        return -1;
    }

    public override bool IsPropertyLoaded(string propertyName)
    {
        // For example, "Title" maps to group 0 and the result is HasGroupBeenLoaded(0); a name
        // such as "Foo" gets -1 and the base decides.
        int groupNumber = GetGroupNumber(propertyName);
        if (groupNumber >= 0)
        {
            return HasGroupBeenLoaded(groupNumber);
        }

        return base.IsPropertyLoaded(propertyName);
    }


    public override object Clone()
    {
        // Adds no copying of its own. Every field here is a value type or a string, so there is no
        // list or other mutable member for this override to copy separately.
        AdviceMessageHistoryDHO dho = (AdviceMessageHistoryDHO)base.Clone();

        return dho;
    }

    #endregion

    #region Private Fields
    private int m_recordNumber;
    private Guid m_guidKey;
    private Guid m_ruleGuid;
    private Guid m_userGuid;
    /// <summary>
    /// The string fields start as empty rather than null, so a new, unfilled row returns "" from
    /// these properties.
    /// </summary>
    private string m_windowTitleHash = string.Empty;
    private Guid m_messageGuid;
    private string m_title = string.Empty;
    private DateTime m_timestamp;
    private bool m_isBookmarked;
    private string m_displayActionPayload = string.Empty;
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
    /// Gets and sets the GuidKey property.
    /// </summary>
    public Guid GuidKey
    {
        get
        {
            // Guid.Empty means the key has not been assigned yet. The first read generates a Guid
            // and stores it, so every later read returns that same value.
            if (this.m_guidKey == Guid.Empty)
            {
                // Allocate a unique value
                this.m_guidKey = Guid.NewGuid();
            }
            return this.m_guidKey;
        }     

        [DebuggerStepThrough()]
        set
        {
            // Assigning Guid.Empty is accepted, but the next read of the getter replaces it with a
            // newly generated Guid.
            this.m_guidKey = value;
        }
    }
    /// <summary>
    /// Gets and sets the RuleGuid property.
    /// </summary>
    public Guid RuleGuid
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_ruleGuid;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_ruleGuid = value;
        }
    }
    /// <summary>
    /// Gets and sets the UserGuid property.
    /// </summary>
    public Guid UserGuid
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_userGuid;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_userGuid = value;
        }
    }
    /// <summary>
    /// Gets and sets the WindowTitleHash property.
    /// </summary>
    public string WindowTitleHash
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_windowTitleHash;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_windowTitleHash = value;
        }
    }
    /// <summary>
    /// Gets and sets the MessageGuid property.
    /// </summary>
    public Guid MessageGuid
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_messageGuid;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_messageGuid = value;
        }
    }
    /// <summary>
    /// Gets and sets the Title property.
    /// </summary>
    public string Title
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_title;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_title = value;
        }
    }
    /// <summary>
    /// Gets and sets the Timestamp property.
    /// </summary>
    public DateTime Timestamp
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_timestamp;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_timestamp = value;
        }
    }
    /// <summary>
    /// Gets and sets the IsBookmarked property.
    /// </summary>
    public bool IsBookmarked
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_isBookmarked;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_isBookmarked = value;
        }
    }
    /// <summary>
    /// Gets and sets the DisplayActionPayload property.
    /// </summary>
    public string DisplayActionPayload
    {
        [DebuggerStepThrough()]
        get
        {
            return this.m_displayActionPayload;
        }

        [DebuggerStepThrough()]
        set
        {
            this.m_displayActionPayload = value;
        }
    }
    #endregion

}
