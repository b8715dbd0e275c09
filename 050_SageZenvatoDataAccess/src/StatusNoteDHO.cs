using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.DataAccess;

/// <summary>
/// Data Hierarchy Object for <c>StatusNote</c>
/// </summary>
[Serializable]
public class StatusNoteDHO : ZenvatoDHO
{
	/// <summary>
	/// Text fields start as empty strings, so a new note never reports null for them unless a
	/// caller assigns null.
	/// </summary>
	private int				        m_recordNumber;
	private Guid			        m_statusNoteKey;
	private int				        m_postOrder;
	private int				        m_statusId;
	private string			        m_assignee = string.Empty;
	private int				        m_assigneeType;
	private DateTime		        m_creationDate;
	private string			        m_createdBy = string.Empty;
	private string			        m_notes	= string.Empty;

	private EntityDHOList	        m_changeHistory;

	#region (basic) Constructors

	/// <summary>
	/// Minimal constructor for <c>StatusNote</c>.
	/// </summary>
	public StatusNoteDHO() : base()
	{}

	#endregion 

	#region (basic) Properties

	/// <summary>
	/// Gets the DHO's key as a <c>KeyInfoBase</c>.
	/// </summary>
	/// <value>A <c>KeyInfoBase</c> object containing the key column(s) for this DHO.</value>
	public override KeyInfoBase Key
	{
		get
		{
			// Reading the key can assign a new StatusNoteKey through its getter, so it is not
			// side-effect free on a new note.
			return new KeyInfo<Guid>(StatusNoteKey);
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>RecordNumber</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public int RecordNumber
	{
		[DebuggerStepThrough] get
		{
			return m_recordNumber;
		}
		[DebuggerStepThrough] set
		{
			m_recordNumber = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>StatusNoteKey</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public Guid StatusNoteKey
	{
		get
		{
			// An empty key is replaced with a new Guid on first read and kept from then on;
			// assigning Guid.Empty brings this about again.
			if (m_statusNoteKey == Guid.Empty)
			{
				m_statusNoteKey = Guid.NewGuid();
			}
			return m_statusNoteKey;
		}
		[DebuggerStepThrough] set
		{
			m_statusNoteKey = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>PostOrder</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public int PostOrder
	{
		[DebuggerStepThrough] get
		{
			return m_postOrder;
		}
		[DebuggerStepThrough] set
		{
			m_postOrder = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>StatusId</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public int StatusId
	{
		[DebuggerStepThrough] get
		{
			return m_statusId;
		}
		[DebuggerStepThrough] set
		{
			m_statusId = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>Assignee</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public string Assignee
	{
		[DebuggerStepThrough] get
		{
			return m_assignee;
		}
		[DebuggerStepThrough] set
		{
			m_assignee = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>AssigneeType</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public int AssigneeType
	{
		[DebuggerStepThrough] get
		{
			return m_assigneeType;
		}
		[DebuggerStepThrough] set
		{
			m_assigneeType = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>CreationDate</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public DateTime CreationDate
	{
		[DebuggerStepThrough] get
		{
			return m_creationDate;
		}
		[DebuggerStepThrough] set
		{
			m_creationDate = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>CreatedBy</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public string CreatedBy
	{
		[DebuggerStepThrough] get
		{
			return m_createdBy;
		}
		[DebuggerStepThrough] set
		{
			m_createdBy = value;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>Notes</c> column
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public string Notes
	{
		[DebuggerStepThrough] get
		{
			return m_notes;
		}
		[DebuggerStepThrough] set
		{
			m_notes = value;
		}
	}

	/// <summary>
	/// Indicates if the <c>ChangeHistory</c> list has been loaded.
	/// </summary>
	/// <value>True if the list has been loaded (accessed) and false otherwise.</value>
	public bool HasChangeHistoryBeenLoaded
	{
		get
		{
			// False until ChangeHistory is first read; reading it creates the list, so check this
			// first to avoid setting up a data source.
			return m_changeHistory != null;
		}
	}

	/// <summary>
	/// Gets or sets a value for the <c>ChangeHistory</c> list
	/// of the internal <c>StatusNote</c> store.
	/// </summary>
	public EntityDHOList ChangeHistory
	{
		get
		{
			if (m_changeHistory == null) {
				// Created on first access and bound to this note, so later reads return the same
				// list.
				m_changeHistory = new EntityDHOList(new StatusNoteHistoryDHODataSource(this));
			}
			return m_changeHistory;
		}
	}

	#endregion 

	#region (basic) Methods

	/// <summary>
	/// Gets the group number to which the given property is mapped.
	/// </summary>
	/// <param name="propertyName">The name of the property to be checked.</param>
	/// <returns>The group number to which the given property is mapped, or -1 if the property name is not recognized by this method.</returns>
	/// <remarks>This method is faster than reflection, but is a very cumbersome way to get this information.</remarks>
	public override int GetGroupNumber(string propertyName)
	{
		switch (propertyName)
		{
			case "RecordNumber":
			case "StatusNoteKey":
			case "PostOrder":
			case "StatusId":
			case "Assignee":
			case "AssigneeType":
			case "CreationDate":
			case "CreatedBy":
			case "Notes":
			case "Revision":
			case "ChangeHistory":
			    // Every listed property, ChangeHistory included, sits in group 0; -1 sends the
			    // caller to the base class check.
			    return 0;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Indicates if the property indicated by the given <paramref name="propertyName"/> is currently loaded or cached in this DHO.
	/// </summary>
	/// <param name="propertyName">The name of the property to check.</param>
	/// <returns>True if the property is already loaded, false if it would require another query to retrieve it.</returns>
	public override bool IsPropertyLoaded(string propertyName) 
	{
		// Mapped properties other than ChangeHistory count as loaded when their group is loaded;
		// unmapped names fall through to the base class.
		if (propertyName == "ChangeHistory") {
			return HasChangeHistoryBeenLoaded;
		}
		int groupNumber = GetGroupNumber(propertyName);
		if (groupNumber >= 0) {
			// We found an effectivity-mapped property, so check the group
			return HasGroupBeenLoaded(groupNumber);
		}

		// The property is not effectivity mapped, so handle the base class
		return base.IsPropertyLoaded(propertyName);
	}	 
	 
    /// <summary>
    /// Create a new <c>StatusNoteDHO</c> that is a copy of the current instance.
    /// </summary>
    /// <returns>A new <c>StatusNoteDHO</c> that is a copy of this instance.</returns>
	public override Object Clone()
	{
		//We'll start out cloning from the base class.
		StatusNoteDHO cloneDHO = (StatusNoteDHO)base.Clone();

		//We need to clone child lists if they are present.
		if (m_changeHistory != null) {

			//Create an empty list with a data source that is not bound to the new and still not-loaded ChangeHistory property.
			var	ds = new StatusNoteHistoryDHODataSource(this, false);
			// The data source is built with false, so the clone's list is filled by the copy below
			// and not through the history data source.
			cloneDHO.m_changeHistory = new EntityDHOList(ds);

			//Copy the items from the old list into the new one.
			cloneDHO.m_changeHistory.CopyFrom(m_changeHistory);
		}

		// A clone made before ChangeHistory was read keeps a null list and will load its own on
		// first access.
		return cloneDHO;
	}

	#endregion 
}
