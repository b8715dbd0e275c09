/*
 * Saves the entities of a list handed to Initialize, which also finds the entity's DLO through the
 * static Instance property of the class named in a RelatedFrameworkTypes attribute. Save first
 * runs the entities' pre-save hooks. It then writes the changes through either its own transaction
 * or the current outer one. Inside that operation, deleted entities go through pre-delete, delete
 * and post-delete steps, while added or modified ones get pre-save, insert or update, and
 * post-save steps. A successful save outside an outer transaction accepts the entity changes and
 * drops deleted entities from the list. A failure there rejects the changes on every entity.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Collaboration;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic
{
	/// <summary>
	/// Sink that saves the entities of the list it was initialized with.
	/// </summary>
	/// <typeparam name="ENTITY_TYPE"></typeparam>
	public class EntityDataSink<ENTITY_TYPE> : IPersistentListDataSink where ENTITY_TYPE : Entity
	{
		/// <summary>
		/// Set by LookupRelatedClasses and used for the table name and for opening an operation
		/// context, so Initialize must run before Save.
		/// </summary>
		EntityDLO m_dlo;

		/// <summary>
		/// Initializes a new instance of the <see cref="EntityDataSink{ENTITY_TYPE}"/> class.
		/// </summary>
		/// <param name="owningContext"></param>
		public EntityDataSink(ContextBase owningContext)
		{
			this.Context = owningContext;
		}

        /// <summary>
        /// Gets or sets the BusinessEntity that created this section.
        /// </summary>
        private ContextBase Context { get; set; }

        /// <summary>
        /// The list of entities supplied by <see cref="Initialize"/>.
        /// </summary>
        private IList<ENTITY_TYPE> LoadedValues { get; set; }

		/// <summary>
		/// Gets a value indicating that one or more entities in the LoadedValues list are
		/// in a non-persisted state.
		/// </summary>
		public bool HasUnsavedItems
		{
			get
			{
				// Stops at the first entity whose state is not unchanged; an empty list gives
				// false.
				foreach(ENTITY_TYPE entity in LoadedValues)
				{
					Entity sourceEntity = entity;
					if (!sourceEntity.IsUnchanged) return true;
				}
				return false;
			}
		}

		private void LookupRelatedClasses()
		{
			// Passing false reads only attributes declared on ENTITY_TYPE itself, not inherited
			// ones.
			object[] list = typeof(ENTITY_TYPE).GetCustomAttributes(typeof(RelatedFrameworkTypesAttribute), false);
			foreach (RelatedFrameworkTypesAttribute attribute in list)
			{
				RelatedFrameworkTypesAttribute.Category category = attribute.Relation;
				switch (category)
				{
					case RelatedFrameworkTypesAttribute.Category.DLOClass:
						Type t = attribute.RelatedClass;
						PropertyInfo info = t.GetProperty("Instance");
						// Reads the static Instance property, hence the null target; if several
						// DLOClass attributes exist, the last one wins.
						m_dlo = (EntityDLO)info.GetValue(null, null);
						break;
				}
			}

			if (m_dlo == null)
				throw new ArgumentException("Generic specialization class must be attributed with a RelatedFrameworkTypes attribute that specifies the DLO class.");

		}

		/// <summary>
		/// Initializes the sink with the list of entities to save.
		/// </summary>
		/// <param name="loadedValues"></param>
		public void Initialize(IList loadedValues)
		{
			// The as-cast yields null unless the argument is an IList of ENTITY_TYPE.
			this.LoadedValues = loadedValues as IList<ENTITY_TYPE>;
			LookupRelatedClasses();
		}

		/// <summary>
		/// Callback method to save list data.
		/// </summary>
		public void Save()
		{
			// PreSave runs outside the try, so an exception from it does not trigger
			// RejectChanges.
			this.PreSave();
			try
			{
				this.SaveInternal();
				this.PostSave();
			}
			catch
			{
				// Under an outer transaction, entity states are left as they are and the exception
				// is only rethrown.
				if (!TransactionManagerFactory.InTransaction)
					this.RejectChanges();
				throw;
			}
		}

		private void PreSave()
		{
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted)
					entData.PreDelete();
			}

			// Runs after every PreDelete has finished; deleted entities are skipped even if also
			// added or modified.
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted) continue;

				if (entData.IsAdded || entData.IsModified)
					entData.PreSave();
			}

		}

		private void SaveInternal()
		{
			// With nothing changed, no transaction or lock is taken and AcceptChanges is not
			// reached.
			if (this.HasUnsavedItems)
			{
				bool commitEnabled = false;
				bool canCommit = true;
				bool lockHeld = false;
				DbOperationContext dbOperation;

				// An outer transaction's operation is reused, and commitEnabled stays false, so
				// this method never commits, rolls back or disposes it.
				if (TransactionManagerFactory.InTransaction)
				{
					// Get the context for the parent operation
					dbOperation = TransactionManagerFactory.TransactionManager.CurrentDBOperation(this);
				}
				else
				{
					dbOperation = m_dlo.GetDbOperationContext(true);
					dbOperation.BeginTransaction();
					commitEnabled = true;
				}

				try
				{
					// This result decides both whether the lock is requested and whether
					// changesets are uploaded before commit.
					bool captureOp = CollaborationUtil.Instance.CheckOperationCaptureValid(m_dlo.TableName, dbOperation);

					if (captureOp)
					{
						lockHeld = CollaborationUtil.Instance.RequestLock(1,
																Collaboration.Common.CollaborationLockLayer.SageDrivePresenceFile, false);
						if (!lockHeld)
							throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));
					}
					// For a read-only company nothing is written, and an own operation is closed
					// uncommitted; AcceptChanges below still runs outside an outer transaction.
					if (GeneralInterop.IsSageDriveCompanyReadOnly() == false)
					{
						PreSaveInternal(dbOperation);
						PerformSave(dbOperation);
						PostSaveInternal(dbOperation);

						if (commitEnabled)
						{
							// The commit is made only after the captured changesets have uploaded.
							// If the upload reports failure, the save is aborted and rolled back.
							if (captureOp)
								canCommit = CollaborationUtil.Instance.UploadCapturedChangesets(dbOperation);

							if (canCommit)
								dbOperation.Commit();
							else
								throw new InvalidOperationException("Unable to upload captured changesets.");
						}
					}
					else
					{
						if (commitEnabled)
							dbOperation.Close();
					}
				}
				catch
				{
					// Only an operation opened here is discarded and rolled back; failures in that
					// cleanup are swallowed so the original exception is the one rethrown.
					if (commitEnabled)
					{
						try
						{
							CollaborationUtil.Instance.DiscardCapturedChangeset(dbOperation);
							dbOperation.Rollback();
						}
						catch
						{
							//Eat any exceptions arising from discarding captured changesets or rolling back
							//in this scenario
						}
					}
					throw;
				}
				finally
				{
					// The lock is released only if it was actually obtained, and only an own
					// operation is disposed.
					if (lockHeld)
					{
						CollaborationUtil.Instance.ReleaseLock(1,
																Collaboration.Common.CollaborationLockLayer.SageDrivePresenceFile);
					}
					if (commitEnabled)
						dbOperation.Dispose();
				}

				if (!TransactionManagerFactory.InTransaction)
					this.AcceptChanges();
			}
		}

		private void PostSave()
		{
		}

		private void PreSaveInternal(DbOperationContext dbOperation)
		{
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted)
					entData.PreDeleteInternal(dbOperation);
			}

			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted) continue;

				if (entData.IsAdded || entData.IsModified)
					entData.PreSaveInternal(dbOperation);
			}
		}

		private void PerformSave(DbOperationContext dbOperation)
		{
			// Deletes run before inserts, and inserts before updates.
			this.PerformDeletes(dbOperation);
			this.PerformInserts(dbOperation);
			this.PerformUpdates(dbOperation);
		}

		private void PostSaveInternal(DbOperationContext dbOperation)
		{
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted)
					entData.PostDeleteInternal(dbOperation);
			}

			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted) continue;

				if (entData.IsAdded || entData.IsModified)
					entData.PostSaveInternal(dbOperation);
			}
		}

		private void PerformDeletes(DbOperationContext dbOperation)
		{
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted)
					entData.PerformDelete(dbOperation);
			}
		}

		private void PerformInserts(DbOperationContext dbOperation)
		{
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				// An entity flagged both added and modified is handled here as an insert only.
				if (entData.IsDeleted == false && entData.IsAdded)
					entData.PerformSave(dbOperation);
			}
		}

		private void PerformUpdates(DbOperationContext dbOperation)
		{
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				if (entData.IsDeleted == false && entData.IsAdded == false && entData.IsModified)
					entData.PerformSave(dbOperation);
			}
		}

		private void AcceptChanges()
		{
			// Deleted entities are collected here and removed after the loop, because removing
			// them inside a foreach would break the enumeration.
			List<ENTITY_TYPE> deletedEntries = new List<ENTITY_TYPE>();

			int changesCount = 0;
			foreach (ENTITY_TYPE item in LoadedValues)
			{
				if (item.IsModified || item.IsAdded || item.IsDeleted)
					changesCount++;

				if (item.IsDeleted)
					deletedEntries.Add(item);
			}

			int currentChangeIndex = 0;

			// Example with three changed entities: the first gets First, the second Middle, and
			// the third Last. With two changes the second becomes Last, and a single change gets
			// None.
			BatchSequence batchState = BatchSequence.None;
			if (currentChangeIndex == 0 && changesCount > 1)
				batchState = BatchSequence.First;

			foreach (ENTITY_TYPE item in LoadedValues)
			{
				if (item.IsModified || item.IsAdded || item.IsDeleted)
				{
					if (currentChangeIndex == 1)
						batchState = BatchSequence.Middle;
					if (currentChangeIndex == (changesCount - 1) && changesCount > 1)
						batchState = BatchSequence.Last;

					item.AcceptChanges(batchState);
					currentChangeIndex++;
				}
			}

			foreach (ENTITY_TYPE item in deletedEntries)
			{
				LoadedValues.Remove(item);
			}
		}

		private void RejectChanges()
		{
			// Every entity is reverted, whatever its state.
			foreach(ENTITY_TYPE entData in this.LoadedValues)
			{
				entData.RejectChanges();
			}
		}
	}
}
