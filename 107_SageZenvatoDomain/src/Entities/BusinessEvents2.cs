/*
 * Event arguments describing an entity involved in a persistence operation: its key, short and
 * full type names, and the batch sequence it belongs to. The abstract base fills these either from
 * a live entity or from a key and names alone. The deleted-event subclass uses only the second
 * form, presumably since no entity instance is passed.
 */
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using System;

namespace Sage.Zenvato.Domain.Entities
{
    public class DeletedEventArgs : EntityPersistenceEventArgs
    {
        /// <summary>
        /// Goes through the key-based constructor, so Entity is always null for these arguments.
        /// </summary>
        public DeletedEventArgs(EntityReference key, string className, string fullClassName, BatchSequence sequence) : base(key, className, fullClassName, sequence) { }
    }

    /// <summary>
    /// Core EventArgs raised by entity persistence operations. Subscribed handlers can use these to do pre- and post processing of a persistence operation.
    /// </summary>
    public abstract class EntityPersistenceEventArgs : EventArgs
    {
        #region Data members

        private readonly string m_className;
        private readonly string m_fullClassName;
        private readonly EntityReference m_key;
        private readonly BatchSequence m_batchSequence;
        /// <summary>
        /// Set only by the entity-based constructor; the key-based constructor leaves it null.
        /// </summary>
        private readonly BaseDomainEntity m_entity;

        #endregion

        #region Constructors

        protected EntityPersistenceEventArgs(BaseDomainEntity entity, BatchSequence sequence)
        {
            m_entity = entity;
            // GetType gives the runtime type, so a derived entity reports its own class name; a
            // null entity throws NullReferenceException here.
            m_className = entity.GetType().Name;
            m_fullClassName = entity.GetType().FullName;
            m_key = entity.Key;
            m_batchSequence = sequence;
        }

        protected EntityPersistenceEventArgs(EntityReference key, string className, string fullClassName, BatchSequence sequence)
        {
            m_key = key;
            m_className = className;
            m_fullClassName = fullClassName;
            m_batchSequence = sequence;
        }
        #endregion

        #region Properties

        public string ClassName
        {
            get { return m_className; }
        }

        public string FullClassName
        {
            get { return m_fullClassName; }
        }

        /// <summary>
        /// Null whenever the key-based constructor was used.
        /// </summary>
        public BaseDomainEntity Entity
        {
            get { return m_entity; }
        }

        public EntityReference Key
        {
            get { return m_key; }
        }

        public BatchSequence Sequence
        {
            get { return m_batchSequence; }
        }
        #endregion
    }
}
