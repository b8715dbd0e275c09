/*
 * Walks the records of one entity type one key at a time, forward or backward, using the entity's
 * DLO key lookups with an optional filter. Each move opens its own secondary-connection
 * DbOperationContext and asks the DLO for the key next to the current entity's DHO. It then loads
 * that key into a single reused entity instance. Three pieces of state carry over between calls: a
 * first-request flag that makes the first Next or Previous start at an end, a past-end flag that
 * makes Current read as null, and a position snapshot behind IsFirst and IsLast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;



namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// Base class for enumerating setup entities.
    /// Useful for reading an entire table of one type.
    /// Clients should not need to instantiate this class.
    /// </summary>
    /// <typeparam name="ENTITY_TYPE">Type of entity being enumerated</typeparam>
    public class EntityEnumerator<ENTITY_TYPE> : IEnumerator<ENTITY_TYPE>, IEnumerable<ENTITY_TYPE> where ENTITY_TYPE: Entity, new()
	{
        /// <summary>
        /// There is one logger per closed generic type, because static fields of a generic class
        /// are not shared between type arguments; ClassLogger builds it on first read.
        /// </summary>
        private static ZenvatoLogFile S_Log;
        /// <summary>
        /// Starts true and is cleared by any move that finds a key or by assigning Current; while
        /// it is true, GetNext begins at the first record and GetPrevious at the last, and Reset
        /// sets it back.
        /// </summary>
        private bool m_isFirstRequest=true;
        /// <summary>
        /// Set before each lookup and cleared only once a key is found, so a lookup that returns no
        /// key leaves Current reading as default.
        /// </summary>
        private bool m_isPastEnd;
        /// <summary>
        /// The one object every move loads into; successive records are not separate instances, so
        /// a reference taken from Current changes on the next move.
        /// </summary>
        private ENTITY_TYPE m_entity;
        private TablePosition m_positionInTable;
        /// <summary>
        /// Passed to every DLO key lookup, so changing Filter between moves changes which neighbour
        /// the next move finds.
        /// </summary>
        private EntityFilter m_filter;
        private EntityDLO m_dloInstance;

        /// <summary>
        /// The entity built here only supplies the DLO; m_entity stays null, and EntityInstance
        /// creates a second entity on first use to receive the loads.
        /// </summary>
        public EntityEnumerator()
        {
            ENTITY_TYPE instance=new ENTITY_TYPE();

			m_dloInstance = instance.DLO;
        }

        public EntityEnumerator(EntityFilter filter) : this()
        {
            m_filter = filter;
        }

        public EntityEnumerator(ENTITY_TYPE entity)
        {
            m_entity = entity;
            m_dloInstance = entity.DLO;
        }

        public EntityEnumerator(EntityFilter filter, ENTITY_TYPE entity)
        {
            m_entity = entity;
            m_filter = filter;
            m_dloInstance = entity.DLO;
        }

        public EntityFilter Filter
        {
            [DebuggerStepThrough]
            get
            {
                return m_filter;
            }
            [DebuggerStepThrough]
            set
            {
                m_filter = value;
            }
        }

        /// <summary>
        /// Gets the entity.
        ///	Do not create new entities here. Use function below!
        /// </summary>
        protected ENTITY_TYPE EntityInstance
        {
            get
            {
                if (m_entity == null)
                {
                    m_entity = CreateNewInstance();
                }
                return m_entity;
            }
        }

        protected ENTITY_TYPE CurrentEntity
        {
            get
            {
                // Past the end this yields default (null for reference entities), even though
                // m_entity still holds the last record loaded.
                if (m_isPastEnd)
                {
                    return default(ENTITY_TYPE);
                }
                return m_entity;
            }
            // Assigning positions the cursor on the given entity: the next GetNext or GetPrevious
            // steps from its DHO instead of restarting at an end, and the position is None until a
            // move or RefreshIsFirstAndIsLast.
            set
            {
                m_isPastEnd = false;
                m_entity = value;
                m_positionInTable = TablePosition.None;
                m_isFirstRequest = false;
            }
        }

        protected bool IsPastEnd
        {
            [DebuggerStepThrough]
            get
            {
                return m_isPastEnd;
            }
            [DebuggerStepThrough]
            set
            {
                m_isPastEnd = value;
            }
        }

        protected bool IsFirstRequest
        {
            get
            {
                return m_isFirstRequest;
            }
            set
            {
                m_isFirstRequest = value;
            }
        }

        protected virtual ZenvatoLogFile Log
        {
            [DebuggerStepThrough]
            get
            {
                return ClassLogger;
            }
        }

        public ENTITY_TYPE Current
        {
            get
            {
                return CurrentEntity;
            }
            set
            {
                CurrentEntity = value;
            }
        }

        /// <summary>
        /// Each read of First, Next, Last or Previous runs a database lookup and moves the cursor,
        /// so reading Next twice advances two records.
        /// </summary>
        public ENTITY_TYPE First
        {
            get
            {
                return GetFirst();
            }
        }

        public ENTITY_TYPE Next
        {
            get
            {
                return GetNext();
            }
        }

        public ENTITY_TYPE Last
        {
            get
            {
                return GetLast();
            }
        }

        public ENTITY_TYPE Previous
        {
            get
            {
                return GetPrevious();
            }
        }

        public bool IsFirst
        {
            get
            {
                // Word of caution: This is -NOT- proof that m_entity is the first record in the table. It PROVES that m_entity used to be the first record in the table when the cursor was last refreshed. Chances are, it is still the first record, but we don't know...
                return (PositionInTable == TablePosition.First) || (PositionInTable == TablePosition.FirstAndLast);
            }
        }

        public bool IsLast
        {
            get
            {
                // Word of caution: This is -NOT- proof that m_entity is the last record in the table. It PROVES that m_entity used to be the last record in the table when the cursor was last refreshed. Chances are, it is still the last record, but we don't know...
                return (PositionInTable == TablePosition.Last) || (PositionInTable == TablePosition.FirstAndLast);
            }
        }

        public bool IsInTheMiddle
        {
            get
            {
                return PositionInTable == TablePosition.Middle;
            }
        }

        protected TablePosition PositionInTable
        {
            get
            {
                return m_positionInTable;
            }
            set
            {
                m_positionInTable = value;
            }
        }

        /// <summary>
        /// These helpers forward the current Filter and context to the DLO; the out flag tells
        /// whether the returned key is also the opposite end, which the callers turn into
        /// FirstAndLast, Last or First.
        /// </summary>
        protected KeyInfoBase GetFirstKey(DbOperationContext dbOperation, out bool isLastKey)
        {
            return m_dloInstance.GetFirstKey(out isLastKey, Filter, dbOperation);
        }

        protected KeyInfoBase GetLastKey(DbOperationContext dbOperation, out bool isFirstKey)
        {
            return m_dloInstance.GetLastKey(out isFirstKey, Filter, dbOperation);
        }

        /// <summary>
        /// The DHO of the currently loaded entity is the point the DLO steps from.
        /// </summary>
        protected KeyInfoBase GetNextKey( DbOperationContext dbOperation, EntityDHO dho, out bool isLastKey)
        {
            return m_dloInstance.GetNextKey(dho, out isLastKey, Filter, dbOperation);
        }

        protected KeyInfoBase GetPreviousKey(DbOperationContext dbOperation, EntityDHO dho, out bool isFirstKey)
        {
            return m_dloInstance.GetPreviousKey(dho, out isFirstKey, Filter, dbOperation);
        }

        protected ENTITY_TYPE CreateNewInstance()
        {
            return new ENTITY_TYPE();
        }

        protected ENTITY_TYPE GetFirst()
        {
            Log.DebugFormat(ZenvatoLogFile.LogCategory.BusinessLogic, "Getting first item for {0}", GetType().Name);

            IsPastEnd = true; // gets unset fairly quickly if not really past end

            // The context is disposed when the using block ends, so the load has to run inside it.
            using (DbOperationContext dbOperation = EntityInstance.GetDbOperationContext(useSecondaryConnection: true))
            {
                bool isLast;
                KeyInfoBase firstKey = GetFirstKey(dbOperation, out isLast);
                // A null key is treated as an empty table; IsFirstRequest keeps its value, so if
                // it was still true a following GetNext calls GetFirst again.
                if (firstKey == null)
                {
                    PositionInTable = TablePosition.None;
                }
                else
                {
                    IsFirstRequest = false;

                    if(isLast)
                    {
                        PositionInTable = TablePosition.FirstAndLast;
                    }
                    else
                    {
                        PositionInTable = TablePosition.First;
                    }

                    IsPastEnd = false;
                    EntityInstance.Load(firstKey, dbOperation);
                }
            }


            if (IsPastEnd)
                Log.Debug(ZenvatoLogFile.LogCategory.BusinessLogic, "No records in table");

            return CurrentEntity;
        }

        /// <summary>
        /// Example with records A, B, C: on a fresh enumerator GetNext finds the flag set and calls
        /// GetFirst, loading A at First. The next call gets B with isLast false and sets Middle,
        /// then C with isLast true sets Last. After that there is no key, so the position is None
        /// and the return is null.
        /// </summary>
        protected ENTITY_TYPE GetNext()
        {
            Log.DebugFormat(ZenvatoLogFile.LogCategory.BusinessLogic, "Getting next item for {0}", GetType().Name);

            IsPastEnd = true; // gets unset fairly quickly if not really past end

            // GetFirst sets its own flags and position, overwriting the past-end flag set above.
            if (!IsFirstRequest)
            {
                using (DbOperationContext dbOperation = EntityInstance.GetDbOperationContext(useSecondaryConnection: true))
                {
                    bool isLast;

                    KeyInfoBase nextKey = GetNextKey(dbOperation, EntityInstance.DHO, out isLast);
                    // No key after the current one means the cursor is past the end: position None
                    // and a null return value.
                    if (nextKey == null)
                    {
                        PositionInTable = TablePosition.None;
                    }
                    else
                    {
                        IsFirstRequest = false;

                        if (isLast)
                        {
                            PositionInTable = TablePosition.Last;
                        }
                        else
                        {
                            PositionInTable = TablePosition.Middle;
                        }

                        IsPastEnd = false;                        
                        EntityInstance.Load(nextKey, dbOperation);
                    }
                }
            }
            else
                GetFirst();
            if (IsPastEnd)
                Log.Debug(ZenvatoLogFile.LogCategory.BusinessLogic, "Read past end of table");

            return CurrentEntity;
        }

        /// <summary>
        /// Mirrors GetFirst from the other end; its out flag marks a lone record as FirstAndLast.
        /// </summary>
        protected ENTITY_TYPE GetLast()
        {
            Log.DebugFormat(ZenvatoLogFile.LogCategory.BusinessLogic, "Getting last item for {0}", GetType().Name);

            IsPastEnd = true;

            using (DbOperationContext dbOperation = EntityInstance.GetDbOperationContext(useSecondaryConnection: true))
            {
                bool isFirst;
                KeyInfoBase lastKey =GetLastKey(dbOperation, out isFirst);
                if (lastKey == null)
                {
                    PositionInTable = TablePosition.None;
                }
                else
                {
                    IsFirstRequest = false;

                    if (isFirst)
                    {
                        PositionInTable = TablePosition.FirstAndLast;
                    }
                    else
                    {
                        PositionInTable = TablePosition.Last;
                    }

                    IsPastEnd = false;
                    EntityInstance.Load(lastKey, dbOperation);
                }
            }


            if (IsPastEnd)
                Log.Debug(ZenvatoLogFile.LogCategory.BusinessLogic, "No records in table");

            return CurrentEntity;
        }

        /// <summary>
        /// Mirrors GetNext in reverse: a fresh or Reset enumerator starts at the last record, and
        /// stepping back sets First or Middle, or None with a null result before the beginning.
        /// </summary>
        protected ENTITY_TYPE GetPrevious()
        {
            Log.DebugFormat(ZenvatoLogFile.LogCategory.BusinessLogic, "Getting previous item for {0}", GetType().Name);

            IsPastEnd = true; // gets unset fairly quickly if not really past end

            if (!IsFirstRequest)
            {
                using (DbOperationContext dbOperation = EntityInstance.GetDbOperationContext(useSecondaryConnection: true))
                {
                    bool isFirst;
                    KeyInfoBase previousKey = GetPreviousKey(dbOperation, EntityInstance.DHO, out isFirst);
                    if (previousKey == null)
                    {
                        PositionInTable = TablePosition.None;
                    }
                    else
                    {
                        IsFirstRequest = false;

                        if(isFirst)
                        {
                            PositionInTable = TablePosition.First;
                        }
                        else
                        {
                            PositionInTable = TablePosition.Middle;
                        }

                        IsPastEnd = false;
                        EntityInstance.Load(previousKey, dbOperation);
                    }
                }
            }
            else
                GetLast();
            if (IsPastEnd)
                Log.Debug(ZenvatoLogFile.LogCategory.BusinessLogic, "Read past beginning of table");

            return CurrentEntity;
        }

        /// <summary>
        /// Recomputes the position of the current entity with up to two key lookups, comparing keys
        /// by Equals against the entity's KeyAsBaseType; when CurrentEntity is null, the position
        /// becomes None without any query.
        /// </summary>
        public void RefreshIsFirstAndIsLast()
        {
            Log.DebugFormat(ZenvatoLogFile.LogCategory.BusinessLogic, "Refreshing {0} IsFirst and IsLast", GetType().Name);

            if (CurrentEntity == null)
            {
                PositionInTable = TablePosition.None;
            }
            else
            {
                // Check if it's first

                using (DbOperationContext dbOperation = EntityInstance.GetDbOperationContext(useSecondaryConnection: true))
                {
                    bool isLast;
                    KeyInfoBase firstKey = GetFirstKey(dbOperation, out isLast);
                    if (firstKey == null)
                    {
                        PositionInTable = TablePosition.None;
                    }

                    else if (firstKey.Equals(EntityInstance.KeyAsBaseType))
                    {
                        // The entity holds the first key, and whether that key was reported as
                        // last decides between FirstAndLast and First.
                        if (isLast)
                        {
                            PositionInTable = TablePosition.FirstAndLast;
                        }
                        else
                        {
                            PositionInTable = TablePosition.First;
                        }
                    }

                    else if (isLast)  // then it is last
                    {
                        // The first key differs from the entity's key and was reported as also
                        // being last, so Last is recorded without a second query.
                        PositionInTable = TablePosition.Last;
                    }
                    else  // middle
                    {
                        // Check if it's last
						bool isFirst;
						KeyInfoBase lastKey = GetLastKey(dbOperation, out isFirst);

                        if (lastKey.Equals(EntityInstance.KeyAsBaseType))
                        {
                            PositionInTable = TablePosition.Last;
                        }
                        else
                        {
                            PositionInTable = TablePosition.Middle;
                        }
                    }
                }
            }
        }

        #region IEnumerable<ENTITY_TYPE> Members

        /// <summary>
        /// Returns itself, so every foreach over this object shares one cursor; a second loop
        /// continues from the current position unless Reset is called first.
        /// </summary>
        public IEnumerator<ENTITY_TYPE> GetEnumerator()
        {
            return this;
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this;
        }

        #endregion
        #region IEnumerator Members

        /// <summary>
        /// Only raises the flag; the loaded entity, past-end state and position stay as they are
        /// until the next move.
        /// </summary>
        public void Reset()
        {
            IsFirstRequest = true;
        }

        ENTITY_TYPE IEnumerator<ENTITY_TYPE>.Current
        {
            get 
            {
                return CurrentEntity;
            }
        }

        object IEnumerator.Current
        {
            get 
            {
                return CurrentEntity;
            }
        }

        /// <summary>
        /// Advances through GetNext and reports whether a record was loaded; a fresh enumerator's
        /// first call loads the first record, as foreach requires.
        /// </summary>
        public bool MoveNext()
        {
			if (GetNext() != null)
			{
				return true;
			}
			return false;
        }

        #endregion
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

		/// <summary>
		/// None covers an empty or exhausted lookup, an assigned Current, and a cursor that has not
		/// yet moved.
		/// </summary>
		protected enum TablePosition
		{
			None,
			First,
			Middle,
			Last,
			FirstAndLast,
		}

		/// <summary>
		/// Created on first read and cached in S_Log; it is built for typeof(Entity), not for
		/// ENTITY_TYPE.
		/// </summary>
		protected static ZenvatoLogFile ClassLogger
		{
			get
			{
				if (S_Log == null)
				{
					S_Log = new ZenvatoLogFile(typeof(Entity));
				}
				return S_Log;
			}
		}
	}
}
