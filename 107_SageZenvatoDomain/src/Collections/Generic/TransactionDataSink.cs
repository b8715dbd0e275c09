namespace Sage.Zenvato.Domain.Collections.Generic
{
    /// <summary>
    /// Persists changed transactions: all deletes run before all saves.
    /// </summary>
    public class TransactionDataSink<ENTITY_TYPE> : Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections.Generic.IPersistentListDataSink where ENTITY_TYPE : Sage.Zenvato.Domain.Entities.Transaction
    {
        #region Local variables

        System.Collections.Generic.IList<ENTITY_TYPE> m_loadedValues;

        #endregion Local variables

        #region Properties

        private CompanyContext Context { get; set; }

        #endregion Properties

        #region Constructors

        public TransactionDataSink(CompanyContext owningContext)
        {
            this.Context = owningContext;
            return;
        }

        #endregion Constructors

        #region IPersistentListDataSink Members

        /// <summary>
        /// Initializes the data source
        /// </summary>
        /// <param name="loadedValues">The actual collection of items that are held by the source</param>
        public void Initialize(System.Collections.IList loadedValues)
        {
            // If the list is not a generic IList of ENTITY_TYPE, this stays null and Save then
            // throws.
            m_loadedValues = loadedValues as System.Collections.Generic.IList<ENTITY_TYPE>;
            return;
        }

        /// <summary>
        /// Saves the loaded values
        /// </summary>
        public void Save()
        {
            System.Collections.Generic.List<ENTITY_TYPE> saveables = null;
            System.Collections.Generic.List<ENTITY_TYPE> deletables = null;

            BuildOperationSpecificCollections(out saveables, out deletables);

            SaveEntities(saveables, deletables);
            return;
        }

        #endregion IPersistentListDataSink Members

        /// <summary>
        /// Breaks the desired items out by the kind of operation to be applied to it
        /// </summary>
        /// <param name="saveables">A collection to be filled in with items that require
        /// a save operation</param>
        /// <param name="deletables">A collection to be filled in with items that require
        /// a delete operation</param>
        private void BuildOperationSpecificCollections(out System.Collections.Generic.List<ENTITY_TYPE> saveables, out System.Collections.Generic.List<ENTITY_TYPE> deletables)
        {
            saveables = new System.Collections.Generic.List<ENTITY_TYPE>();
            deletables = new System.Collections.Generic.List<ENTITY_TYPE>();

            foreach (ENTITY_TYPE entity in m_loadedValues)
            {
                // Unchanged entities are skipped. Deleted entities that cannot be deleted fall
                // through to the save check.
                if (entity.IsModified
                || entity.IsAdded
                || entity.IsDeleted)
                {
                    Sage.Zenvato.Domain.Entities.IDeletableEntity deletable = entity;
                    if ((deletable != null)
                    && (entity.IsDeleted))
                    {
                        deletables.Add(entity);
                    }
                    else
                    {
                        Sage.Zenvato.Domain.Entities.ISaveableEntity saveable = entity;
                        if (saveable != null)
                        {
                            // A deleted entity is saved only if it is also modified or added.
                            if (entity.IsModified
                            || entity.IsAdded)
                            {
                                saveables.Add(entity);
                            }
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// performs delete and then save operations on the desired items
        /// </summary>
        /// <param name="savables">The collection of items to be saved</param>
        /// <param name="deletables">The collection of items to be deleted</param>
        private void SaveEntities(System.Collections.Generic.IList<ENTITY_TYPE> savables, System.Collections.Generic.IList<ENTITY_TYPE> deletables)
        {
            // Deletes run first; an exception stops everything after it, and nothing is rolled
            // back here.
            foreach (ENTITY_TYPE entity in deletables)
            {
                entity.Delete();
            }

            foreach (ENTITY_TYPE entity in savables)
            {
                entity.Save();
            }
            return;
        }
    }
}
