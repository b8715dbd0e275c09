using System;
using System.Collections.Generic;
using System.Collections;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
namespace Sage.Zenvato.Domain.Collections.Generic
{
	/// <summary>
	/// Common layer generic specialization for entity level persistent data sink collections.
	/// </summary>
	/// <typeparam name="ENTITY_TYPE">Type of object this is responsible for persisting - must be a framework or custom type.</typeparam>
	public class EntityDataSink<ENTITY_TYPE> : 
		IPersistentListDataSink
		where ENTITY_TYPE : Entities.BaseDomainEntity
	{
		private IList<ENTITY_TYPE>				m_loadedValues;
		private IPersistentListDataSink			m_containedDataSink;
		private Type							m_wrappedType;

		private CompanyContext Context { get; set; }

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="owningContext">Context to associate the collection with.</param>
		public EntityDataSink( CompanyContext owningContext )
		{
			Context = owningContext;
		}

		#region IPersistentListDataSink Members

		////////////////////////////////////////////////////////////////////////
		// Initialize
		////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Build all sets of values tracked within this collection that need to be persisted and values 
		/// that are new but don't need persisting yet
		/// </summary>
		/// <param name="loadedValues"></param>
		public void Initialize( IList loadedValues )
		{
			// If loadedValues is not an IList<ENTITY_TYPE>, this is null and the first Save fails
			// when it enumerates the list.
			m_loadedValues	= loadedValues as IList<ENTITY_TYPE>;

			// Now look up the wrapped type - we will use this to actually create the list later on.
			LookupRelatedClasses();
		}

		private void LookupRelatedClasses()
		{
			// Only attributes declared directly on ENTITY_TYPE are read (inherit is false), so a
			// subclass must carry its own RelatedFrameworkTypes attribute.
			foreach ( RelatedFrameworkTypesAttribute attrInfo in typeof( ENTITY_TYPE ).
				GetCustomAttributes( typeof( RelatedFrameworkTypesAttribute ), false ) )
			{
				switch ( attrInfo.Relation )
				{
					case RelatedFrameworkTypesAttribute.Category.FactoryClass:
						break;

					case RelatedFrameworkTypesAttribute.Category.KeyClass:
						break;

					// If several Wrapped attributes are present, the last one read wins.
					case RelatedFrameworkTypesAttribute.Category.WrappedClass:
						m_wrappedType = attrInfo.RelatedClass;
						break;
				}
			}

			// Without a Wrapped type the contained framework sink cannot be built in Save, so the
			// failure is raised here at Initialize time instead.
			if ( null == m_wrappedType )
			{
				throw new ArgumentException( "Generic specialization class must be attributed with a RelatedFrameworkTypes attribute that specifies " +
					"the Wrapped class." );
			}
		}

		/// <summary>
		/// This is called from Save - creates and initializes the contained data sink that will do all the actual database work.
		/// </summary>
		private void InitializeContainedDataSink()
		{
			Type dataSinkType = typeof( Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.EntityDataSink<> );
			Type[] typeParams = new Type[] { m_wrappedType };

			// The framework generic specialization needs the BLL wrapper supplied to its constructor - but it has no way of 
			// knowing that this is a CompanyContext - this is the only place we know it has that type.
			m_containedDataSink = Activator.CreateInstance( dataSinkType.MakeGenericType( typeParams ), new object[] { Context.WrappedContext } ) as IPersistentListDataSink;

			// The contained data sink doesn't work with the wrapped objects - it operates with the list's contained types directly - so we need
			// to extract those from our wrapped list
			IList wrappedArr = Activator.CreateInstance( typeof( System.Collections.Generic.List<> ).MakeGenericType( typeParams ), null ) as IList;
			// Only changed entities are handed to the contained sink; unchanged ones never reach
			// the database layer.
			foreach ( ENTITY_TYPE obj in m_loadedValues )
			{
				// This test must match the one in BuildOperationSpecificCollections, or the
				// database work and the AcceptChanges pass would cover different sets of entities.
				if ( obj.IsModified || obj.IsAdded || obj.IsDeleted )
				{
					wrappedArr.Add( obj.WrappedValidatingComponent );
				}
			}

			// Initialize the contained data sink
			m_containedDataSink.Initialize( wrappedArr );		
		}

		/// <summary>
		/// Used to build the sub-lists we use to keep the phases of the overall save work completely separate - this makes it easy to correctly sequence
		/// delete and save operations.
		/// </summary>
		/// <param name="saveables"></param>
		/// <param name="deletables"></param>
		private void BuildOperationSpecificCollections( out List<ENTITY_TYPE> saveables, out List<ENTITY_TYPE> deletables )
		{
			// build lists that have only the items that need to be saved in them and only the items that need deletion in them - this is much
			// simpler than having to be iterating over state tests throughout the code below via having to apply predicates for various
			// sets.
			saveables	= new List<ENTITY_TYPE>();
			deletables	= new List<ENTITY_TYPE>();

			Entities.IDeletableEntity deletable;
			Entities.ISaveableEntity savable;

			foreach ( ENTITY_TYPE item in m_loadedValues )
			{
				// Entities with no pending change are skipped entirely and receive no
				// Pre/Post/Accept calls.
				if ( item.IsModified || item.IsAdded || item.IsDeleted )
				{
					savable		= item;
					deletable	= item;

					// Deletion takes precedence: an item that is both deleted and modified or
					// added goes only to the delete list. A deleted item that is not
					// IDeletableEntity falls through to the save branch.
					if ( null != deletable && item.IsDeleted )
						deletables.Add( item );
					else if ( null != savable )
					{
						// Re-checked because a deleted, saveable but non-deletable item reaches
						// this branch and must not be saved.
						if ( item.IsModified || item.IsAdded )
							saveables.Add( item );
					}
				}
			}
		}

		#endregion   // IPersistentListDataSink


		#region Save

		////////////////////////////////////////////////////////////////////////
		// Save
		////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Called to persist the collection.  Sets the state of member objects to
		/// reflect new saved state.
		/// </summary>
		public void Save()
		{
			// The contained sink is filled from the change flags as they stand now, before PreSave
			// or AcceptChanges can alter them.
			InitializeContainedDataSink();

			List<ENTITY_TYPE> toSave;
			List<ENTITY_TYPE> toDelete;

			BuildOperationSpecificCollections( out toSave, out toDelete );

			// PreSave, database save, then PostSave; AcceptChanges runs between the last two, so
			// Post hooks see accepted state.
			PreSave( toSave, toDelete );

			SaveInternal( toSave, toDelete );

			PostSave( toSave, toDelete );
		}

        /// <summary>
        /// Save preprocessing
        /// </summary>
        private void PreSave( IList<ENTITY_TYPE> savables, IList<ENTITY_TYPE> deletables )
        {
            // PreDeletes first, then PreSaves - operation-specific work may depend on this ordering.
            foreach ( ENTITY_TYPE item in deletables )
                item.PreDelete();

            foreach ( ENTITY_TYPE item in savables )
                item.PreSave();
        }

		/// <summary>
		/// Helper method used to figure out where we are in the grand scheme of things when we process each object.
		/// </summary>
		/// <param name="currentCount"></param>
		/// <param name="totalCount"></param>
		/// <returns></returns>
		private BatchSequence IdentifySequence( int currentCount, int totalCount )
		{
			// Examples: total 1 gives None; total 3 gives First, Middle, Last
			// for counts 0, 1, 2; total 2 gives First then Last.
			BatchSequence retVal = BatchSequence.None;

			// the first of several items starts the batch
			if ( 0 == currentCount && totalCount > 1 )
				retVal = BatchSequence.First;
			else if ( currentCount > 0 )
				retVal = BatchSequence.Middle;

			// the last of several items ends the batch
			if ( currentCount == ( totalCount - 1 ) && totalCount > 1 )
				retVal = BatchSequence.Last;

			return retVal;
		}

		/// <summary>
		/// Workhorse method - passes the delete and save requests to the contained data sink and then accepts the changes
		/// on each processed entity.
		/// </summary>
		/// <param name="savables"></param>
		/// <param name="deletables"></param>
		private void SaveInternal( IList<ENTITY_TYPE> savables, IList<ENTITY_TYPE> deletables )
		{
			// Now we actually dive into the work of processing - simply pass control to the wrapped data sink to do the actual work
			m_containedDataSink.Save();

			// Each entity is told where it sits in the overall batch when it accepts its changes.
			BatchSequence thisSequence;
			// Deletes and saves share one batch sequence, so the first delete starts it and the
			// last save ends it.
			int totalSavables = savables.Count + deletables.Count;
			int currentCount = 0;

			thisSequence = IdentifySequence( currentCount, totalSavables );

			// Deletes are accepted before saves, matching the order used in PreSave and PostSave.
			foreach ( ENTITY_TYPE item in deletables )
			{
				thisSequence = IdentifySequence( currentCount, totalSavables );
				item.AcceptChanges( thisSequence );
				currentCount++;
			}

			foreach ( ENTITY_TYPE item in savables )
			{
				thisSequence = IdentifySequence( currentCount, totalSavables );
				item.AcceptChanges( thisSequence );
				currentCount++;
			}

			// Remove deleted objects from the list
			foreach ( ENTITY_TYPE item in deletables )
				m_loadedValues.Remove( item );
		}

		/// <summary>
		/// Save postprocessing
		/// </summary>
		private void PostSave( IList<ENTITY_TYPE> savables, IList<ENTITY_TYPE> deletables )
		{
			// PostDeletes and PostSaves let members handle after-the-fact work if they need to.
			foreach ( ENTITY_TYPE item in deletables )
				item.PostDelete();

			// PostSave runs after deleted items have already been removed from the loaded list.
			foreach ( ENTITY_TYPE item in savables )
				item.PostSave();
		}
		#endregion
	}
}
