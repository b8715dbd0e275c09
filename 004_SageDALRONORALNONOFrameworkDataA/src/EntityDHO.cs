using System;
using System.Data;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration.Common;

namespace Sage.DALRONO.RALNONO.Framework.DataAccess
{
	/// <summary>
	/// Represents the concepts of an entity and all of its DELEGATING methods must be retained by derived classes.
	/// </summary>
	/// <remarks>
	/// All methods with virtual, modifiers must be delegating methods.
	/// </remarks>
	[Serializable]
	public abstract class EntityDHO : System.ICloneable
	{

		/// <summary>
		/// Enforces the use of keys for entities that are specialized.  Returns a reference to the object that actually
		/// encapsulates the database fields.  This MUST be used when setting the object reference as there is no alternative.
		/// </summary>
		/// <value>The key object reference.</value>
		public abstract KeyInfoBase Key 
		{
			get;
		}

		///<summary>Enables the derived class to create the revision object as the type is difficult to manage here.</summary>
		public abstract Revision CreateNewRevision();

		#region Constructors

		protected EntityDHO()
		{
		}

		#endregion

		#region Public properties

		public EntityPersistState EntityState
        {
            get
            {
                return m_entityState;
            }
		}


		/// <summary>
		/// Test/set the isAdded state of the DTO
		/// </summary>
		public bool IsAdded
		{
			get 
			{ 
				// The state is a set of flags: added, deleted, committed delete and modified can
				// all be set at once, and each property toggles only its own bit.
				return (m_entityState & EntityPersistState.Added) != 0; 
			}
			set
			{
				if (value)
				{
					m_entityState |= EntityPersistState.Added;
				}
				else
				{
					m_entityState &= ~EntityPersistState.Added;

				}
			}
		}

		/// <summary>
		/// Test/set the isDeleted state of the DTO
		/// </summary>
		public bool IsDeleted
		{
			get 
			{ 
				return (m_entityState & EntityPersistState.Deleted) != 0; 
			}
			set
			{
				if (value)
				{
					m_entityState |= EntityPersistState.Deleted;
				}
				else
				{
					m_entityState &= ~EntityPersistState.Deleted;
				}
			}
		}

		/// <summary>
		/// Test/set the deleteCommitted state of the DTO
		/// </summary>
		public bool DeleteCommitted
		{
			get 
			{ 
				return (m_entityState & EntityPersistState.DeleteCommitted) != 0; 
			}
			set
			{
				if (value)
				{
					m_entityState |= EntityPersistState.DeleteCommitted;
				}
				else
				{
					m_entityState &= ~EntityPersistState.DeleteCommitted;
				}
			}
		}

		/// <summary>
		/// Test/set the isModified state of the DTO
		/// </summary>
		public bool IsModified
		{
			get 
			{ 
				return (m_entityState & EntityPersistState.Modified) != 0; 
			}
			set
			{
				if (value)
				{
					m_entityState |= EntityPersistState.Modified;
				}
				else
				{
					m_entityState &= ~EntityPersistState.Modified;
				}
			}
		}


		/// <summary>
		/// Test/set the isUnchanged state of the DTO
		/// </summary>
		public bool IsUnchanged
		{
			get 
			{ 
				// True only when no flags are set; any single flag makes this false.
				return m_entityState == EntityPersistState.Unchanged;
			}
			set
			{
				if (value)
				{
					m_entityState = EntityPersistState.Unchanged;
					 
				}
				else
				{
					// Setting this to false marks the entity as modified, so Unchanged cannot be
					// cleared without choosing another state.
					IsModified = true;
				}
			}
		}

		public bool [] LoadedGroups
		{
			get 
			{
				return m_loadedGroups;
			}
			set
			{
				m_loadedGroups = value;
			}
		}

		public virtual int NumberOfGroups
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// The revision data.  Historically, this has been in the modified date parameter which is being 
		/// deprecated.
		/// </summary>
		public Revision Revision 
		{
			[DebuggerStepThrough]
			get
			{
				// Created lazily through the derived class, so reading this never returns null.
				if(m_revision == null)
				{
					m_revision = CreateNewRevision();
				}

				return m_revision;
			}
			[DebuggerStepThrough]
			set
			{
				m_revision = value;
			}
		}


		#endregion

		#region Interface methods

		/// <summary>
		/// This state allables us to use the same DTO so we don't trap errors in an object created for a new entity
		/// (that is also updated and read).
		/// </summary>
		/// <returns>Current state.</returns>
		public EntityPersistState PushCurrentState()
		{
            // Holds a single level only; pushing again overwrites the earlier saved state.
            m_holdState = m_entityState;
            return m_entityState;
		}

		/// <summary>
		/// This is also within the pushState, popState concept.  Returns back to the state of the file last saved.
		/// </summary>
		public EntityPersistState PopSavedState()
		{
			// Before any push, this restores the default value of the enum, not the initial Added
			// state.
			m_entityState = m_holdState;
            return m_entityState;
		}

		#region Delay Loading methods
		/// <summary>
		/// Check to see if the data fields that are stored in the group are loaded for this DTO
		/// </summary>
		/// <returns>True if the group has been loaded, false if the group is unloaded</returns>
		public bool HasGroupBeenLoaded (int groupNumber)
		{
			if(groupNumber == 0)
			{
				// group 0 is always loaded (i.e., this means that this DTO / table does not have delay load properties)
				return true;
			}

			bool retVal = false;
			// Out-of-range group numbers read as not loaded and do not throw; a negative number
			// other than zero would still index the array and throw.
			if(LoadedGroups != null && groupNumber < NumberOfGroups)
			{
				retVal = LoadedGroups[groupNumber];
			}

			return retVal;
		}

		/// <summary>
		/// This method initializes the delay load of a certain group.
		/// </summary>
		/// <param name="groupNumber"></param>
		public virtual void InitializeDelayLoadGroup (int groupNumber)
		{
			if (IsAdded)
			{
				// A new entity has nothing to load from the database, so its groups are marked
				// loaded straight away.
				MarkGroupAsLoaded (groupNumber);
			}
		}

		/// <summary>
		/// This method marks the specified group as loaded.
		/// </summary>
		/// <param name="groupNumber"></param>
		public void MarkGroupAsLoaded(int groupNumber)
		{
			if(groupNumber != 0)
			{
				// initialize the loaded groups array if needed
				if (LoadedGroups == null)
				{
					// Sized from NumberOfGroups, so any group number at or above it throws
					// IndexOutOfRangeException.
					LoadedGroups = new bool[NumberOfGroups];
				}
				
				LoadedGroups[groupNumber] = true;
			}
		}

		/// <summary>
		/// Check to see if the property is loaded for the DTO
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <returns>True if the property has been loaded, false if the group is unloaded or the specifed
		/// property does not exist.</returns>
		public virtual bool IsPropertyLoaded (string propertyName)
		{
			return false;
		}

		/// <summary>
		/// Used to determine which delay loaded group a particular propertyName is in.
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <returns>An int containing the group number that the propertyName exists in</returns>
		public virtual int GetGroupNumber (string propertyName)
		{
			return -1;
		}

        #endregion
        #region ICloneable Members

        public virtual object Clone()
        {
            // A memberwise copy would share the array and the revision object with the original,
            // so both are cloned below.
            EntityDHO retVal = (EntityDHO)this.MemberwiseClone();
            if (this.m_loadedGroups != null)
            {
                retVal.m_loadedGroups = (bool[])m_loadedGroups.Clone();
            }
            if (this.m_revision != null)
            {
                retVal.m_revision = (Revision)m_revision.Clone();
            }
            return retVal;
        }

        #endregion

		#endregion

		#region Instance fields
		private bool[] m_loadedGroups = null;
		/// <summary>
		/// A new entity starts in the Added state.
		/// </summary>
		private EntityPersistState m_entityState = EntityPersistState.Added;
		private EntityPersistState m_holdState;
		private Revision m_revision;
		#endregion
	}
}
