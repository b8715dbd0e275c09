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
public class MiniBudgetDHO : ZenvatoDHO
{		
    #region Constructors and Destructor
    
	/// <summary>Constructor for Using Data Transfer Class</summary>
	public MiniBudgetDHO() 
		: base()
	{
	}
    #endregion
 
	/// <summary>
	/// A new System.Guid() is Guid.Empty, which the Guid getter treats as "not yet assigned".
	/// </summary>
	private System.Guid m_guid = new System.Guid();
    /// <summary>Unique Identifier</summary>
	public override KeyInfoBase Key
	{
		get {			
					// Reading Key reads Guid, so on an unsaved record it permanently assigns a new
					// identifier as a side effect.
					return new KeyInfo<System.Guid>(Guid);
            }
	}

	private string m_id = string.Empty;
    /// <summary>User Specified Budget ID</summary>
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

	private string m_description = string.Empty;
    /// <summary>Budget Name</summary>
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
	
    /// <summary>Unique Identifier</summary>
	public System.Guid Guid
	{
		get {
			// Assigned on first read, so the value stays stable from then on. Setting Guid.Empty
			// makes the next read generate a fresh one.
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

	#region Group Increment
    /// <summary>
    /// Returns a group number for a given property.  Groups are used to determine 
    /// which fields are loaded and saved together.
	/// </summary>
	public override int GetGroupNumber(String propertyName)
	{
		switch(propertyName)
		{
			case (@"ID"):
			case (@"Description"):
			case (@"Guid"):
			case (@"Revision"):
				return (0);
			default:
				// A group of -1 sends IsPropertyLoaded to the base check instead of the group
				// state.
				return (-1);
		}
	}

    /// <summary>
    /// Returns true if the given property is considered "loaded".  The property's
    /// loaded state is based on the property's group as well.
    /// </summary>
	public override Boolean IsPropertyLoaded(String propertyName)
	{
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
		MiniBudgetDHO clonedDHO = (MiniBudgetDHO)base.Clone();
		return clonedDHO;
	}
	#endregion
}
}
