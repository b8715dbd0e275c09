namespace Sage.Zenvato.DataAccess
{
using System;
using System.Diagnostics;

using DataTypes=Sage.Zenvato.DataTypes;
using DataTypesUtil=Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

/// <summary>
/// Serializable, so every field of this record must itself be serializable.
/// </summary>
[Serializable]
public class MiniCostCodeDHO : ZenvatoDHO
{		
    #region Constructors and Destructor
    
	/// <summary>Constructor for Using Data Transfer Class</summary>
	public MiniCostCodeDHO() 
		: base()
	{
	}
    #endregion

    /// <summary>The uniqueness of the Key is based on GUID alone.</summary>
	public override KeyInfoBase Key
	{
		get {			
					// Reading Key reads Guid, so on an unsaved record it assigns a new identifier
					// as a side effect.
					return new KeyInfo<System.Guid>(Guid);
            }
	}
 	
	private string m_description = string.Empty;
    /// <summary>Description</summary>
	public string Description
	{
		[DebuggerStepThrough()]
		get {			
					return m_description;
            }
		[DebuggerStepThrough()]
		set {			
					m_description = value; 
            }
		}
	
	/// <summary>
	/// The default value is Guid.Empty, which the getter treats as "not yet assigned".
	/// </summary>
	private System.Guid m_guid = new System.Guid();
    /// <summary>GUID</summary>
	public System.Guid Guid
	{
		get {
			// Generated on first read. Setting Guid.Empty makes the next read generate a fresh
			// one.
			if (m_guid == Guid.Empty)
			{
				m_guid = Guid.NewGuid();
			}
			return m_guid;
        }
		[DebuggerStepThrough()]
		set {			
					m_guid = value; 
            }
	}

	private string m_id = string.Empty;
    /// <summary>Identifying String</summary>
	public string ID
	{
		[DebuggerStepThrough()]
		get {			
					return m_id;
            }
		[DebuggerStepThrough()]
		set {			
					m_id = value; 
            }
	}
 	
	/// <summary>
	/// Defaults to false, meaning active, until it is loaded.
	/// </summary>
	private bool m_isInactive;
    /// <summary>Is Inactive Flag</summary>
	public bool Inactive
	{
		[DebuggerStepThrough()]
		get {			
					return m_isInactive;
            }
		[DebuggerStepThrough()]
		set {			
					m_isInactive = value; 
            }
		}
	
	private int m_recordNumber;
    /// <summary>Automatically Assigned Number</summary>
	public int RecordNumber
	{
		[DebuggerStepThrough()]
		get {			
					return m_recordNumber;
            }
		[DebuggerStepThrough()]
		set {			
					m_recordNumber = value; 
            }
		}
	
	#region Group Increment
    /// <summary>
    /// Returns a group number for a given property.  Groups are used to determine 
    /// which fields are loaded and saved together.
	/// </summary>
	public override int GetGroupNumber(String propertyName)
	{
		switch(propertyName)
		{
			case (@"Description"):
			case (@"Guid"):
			case (@"ID"):
			case (@"Inactive"):
			case (@"RecordNumber"):
			case (@"Revision"):
				return (0);
			default:
				// A group of -1 defers the loaded check to the base class.
				return (-1);
		}
	}

    /// <summary>
    /// Returns true if the given property is considered "loaded".  The property's
    /// loaded state is based on the property's group as well.
    /// </summary>
	public override Boolean IsPropertyLoaded(String propertyName)
	{
		// All known properties share group 0, so loading any one of them marks them all as loaded.
		int group = GetGroupNumber(propertyName);
		if (group >= 0)
		{
			return (HasGroupBeenLoaded(group));
		}
		else
		{
			return (base.IsPropertyLoaded(propertyName));
		}
	}
    #endregion

	#region Clone Method
	public override object Clone()
	{
		MiniCostCodeDHO clonedDHO = (MiniCostCodeDHO)base.Clone();
		return clonedDHO;
	}
	#endregion
}
}
