/*
 * Exposes a persistent, keyed list of domain entities whose load and save behaviour is fixed at
 * construction. The behaviour is either supplied directly, derived from the entity type by
 * reflection, or built over another list as a filtered view with no save behaviour. Once items are
 * added, each entity's PropertyChanged is relayed as an ItemChanged list notification, and the
 * handler is detached again on removal. Validation walks the loaded entities and collects their
 * problems into one shared list.
 */
namespace Sage.Zenvato.Domain.Collections.Generic
{
    [System.Diagnostics.DebuggerDisplay("EntityList<{ItemType.Name}>:KeyCount={Count};LoadedCount={LoadedValues.Count}")]
    public class EntityList<DOMAIN_TYPE> : Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.PersistentList<Sage.Zenvato.Domain.Entities.EntityReference, DOMAIN_TYPE>, IEntityList, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable where DOMAIN_TYPE : Sage.Zenvato.Domain.Entities.BaseDomainEntity
    {
        /// <summary>
        /// Uses the caller's source and sink as given; nothing is loaded here.
        /// </summary>
        internal EntityList(Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListDataSource desiredLoadBehavior, Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListDataSink desiredSaveBehavior)
        {
            base.Initialize(desiredLoadBehavior, desiredSaveBehavior);
        }

        /// <summary>
        /// Derives behaviours from DOMAIN_TYPE, using a paging source only when it implements
        /// ILoadableEntity&lt;T&gt; and no source otherwise.
        /// </summary>
        internal EntityList(CompanyContext owningContext)
        {
            Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListDataSource loadBehavior = null;
            Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListDataSink saveBehavior = null;
            System.Type entityType = typeof(DOMAIN_TYPE);
            if (entityType.GetInterface("ILoadableEntity`1") != null)
            {
                loadBehavior = new PagingEntityDataSource<DOMAIN_TYPE>(owningContext);
            }
            System.Type unitOfWorkClass = null;
            // A RelatedFrameworkTypes attribute in the CollectionDataSinkClass category overrides
            // the default sink; if several match, the last one enumerated wins.
            foreach (Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute attribute in typeof(DOMAIN_TYPE).GetCustomAttributes(typeof(Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute), false))
            {
                if (attribute.Relation == Sage.DALRONO.RALNONO.Framework.BusinessLogic.RelatedFrameworkTypesAttribute.Category.CollectionDataSinkClass)
                {
                    unitOfWorkClass = attribute.RelatedClass;
                }
            }
            if (unitOfWorkClass != null)
            {
                // The attribute names an open generic class, which is closed here over DOMAIN_TYPE
                // and built with the context, so TransactionDataSink<> would become
                // TransactionDataSink<DOMAIN_TYPE>(owningContext).
                System.Type[] typeArray = new System.Type[] { entityType };
                saveBehavior = System.Activator.CreateInstance(unitOfWorkClass.MakeGenericType(typeArray), new object[] { owningContext }) as Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListDataSink;
            }
            else if (entityType.GetInterface("ISaveableEntity") != null)
            {
                // Fallback for entities that save themselves; with neither the attribute nor
                // ISaveableEntity, the list has no sink.
                saveBehavior = new EntityDataSink<DOMAIN_TYPE>(owningContext);
            }
            base.Initialize(loadBehavior, saveBehavior);
        }

        internal EntityList(CompanyContext owningContext, IEntityList wrappedEntityList, System.Predicate<DOMAIN_TYPE> includeWhenMatches)
        {
            // A filtered view over another entity list, given no sink and loaded immediately with
            // the predicate.
            base.Initialize(new SubsetDataSource<DOMAIN_TYPE>(owningContext, wrappedEntityList), null);
            base.Load(includeWhenMatches);
        }

        internal EntityList(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList wrappedEntityList)
        {
            // Wraps a business-logic list with no sink and loads it at once, unfiltered.
            base.Initialize(new EntityDataSource<DOMAIN_TYPE>(owningContext, wrappedEntityList), null);
            base.Load();
            return;
        }

        internal EntityList(CompanyContext owningContext, Sage.Zenvato.BusinessLogic.Collections.ZenvatoEntityList wrappedEntityList, System.Predicate<DOMAIN_TYPE> includeWhenMatchesFilter)
        {
            base.Initialize(new EntityDataSource<DOMAIN_TYPE>(owningContext, wrappedEntityList), null);
            base.Load(includeWhenMatchesFilter);
            return;
        }

        protected override void OnListChanged(System.ComponentModel.ListChangedEventArgs e)
        {
            // Runs before the base notification so an added item is already hooked when listeners
            // hear of it.
            this.ManagePropertyChangedEvent(e.ListChangedType, e.NewIndex);
            base.OnListChanged(e);
            return;
        }

        private void ManagePropertyChangedEvent(System.ComponentModel.ListChangedType changeType, int newItemIndex)
        {
            // Only additions subscribe, which also keeps the ItemChanged events raised below from
            // subscribing again as they pass back through OnListChanged.
            if (changeType != System.ComponentModel.ListChangedType.ItemAdded)
            {
                return;
            }
            ((Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.DataList<DOMAIN_TYPE>)base.LoadedValues)[newItemIndex].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(EntityList_PropertyChanged);
            return;
        }

        protected override void PostRemoveItem(int oldIndex, Sage.Zenvato.Domain.Entities.EntityReference keyValue, DOMAIN_TYPE item)
        {
            // Detaches the handler hooked on add, skipping a null item.
            if (item != null)
            {
                item.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(EntityList_PropertyChanged);
            }
            base.PostRemoveItem(oldIndex, keyValue, item);
            return;
        }

        private void EntityList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property changes are relayed only while something listens to ListChanged, so no
            // descriptor lookups happen otherwise.
            if (base.HasListChangedListeners)
            {
                System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties((DOMAIN_TYPE)sender);
                // Turns the item change into ItemChanged at the sender's current index, with the
                // property descriptor found by exact-case name.
                System.ComponentModel.ListChangedEventArgs args = new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, this.IndexOf((DOMAIN_TYPE)sender), properties.Find(e.PropertyName, false));
                this.OnListChanged(args);
            }
            return;
        }

        public void Validate()
        {
            Sage.Zenvato.Domain.ValidationProblemList problemList = new Sage.Zenvato.Domain.ValidationProblemList();
            // Collects problems into one list first, then throws them as a single
            // ValidationException when the result is false.
            if (!this.Validate(problemList))
            {
                throw new Sage.Zenvato.Domain.Exceptions.ValidationException(problemList);
            }
            return;
        }

        public bool Validate(Sage.Zenvato.Domain.ValidationProblemList problemList)
        {
            bool validEntity = true;
            foreach (DOMAIN_TYPE entity in (Sage.DALRONO.RALNONO.Framework.Common.Collections.Generic.DataList<DOMAIN_TYPE>)base.LoadedValues)
            {
                Sage.Zenvato.Domain.Entities.BaseDomainEntity child = entity;
                // The result is true only when each entity's Validate returned true; the shared
                // problem list gathers their reports.
                validEntity = validEntity && child.Validate(problemList);
            }
            return validEntity;
        }

        public System.Type ItemType
        {
            get
            {
                // Reports the element type for IEntityList and the debugger display.
                return typeof(DOMAIN_TYPE);
            }
        }
    }
}
