using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Base of every business entity of the program: an Entity (one row through its DHO and DLO)
    /// that can be created from a key, lists the keys that identify it, and keeps track of the
    /// lazily built child wrappers over its DHO.
    /// </summary>
    public abstract class ZenvatoBusinessObject : Entity
    {
        private HashSet<string> m_initializedProperties;

        /// <summary>
        /// The program's helper that lets the business objects persist themselves (the accounting
        /// program sets its own at start).
        /// </summary>
        public static IPersistenceHelper PersistenceHelper { get; set; }

        protected ZenvatoBusinessObject()
            : base()
        {
        }

        /// <summary>
        /// Creates the entity and loads the stored record with the given key.
        /// </summary>
        protected ZenvatoBusinessObject(KeyInfoBase key)
            : base()
        {
            Load(key);
        }

        protected ZenvatoBusinessObject(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
        }

        /// <summary>
        /// The keys that identify this entity, most specific first. The base contributes none.
        /// </summary>
        public virtual List<KeyInfoBase> GetKeys()
        {
            return null;
        }

        /// <summary>
        /// Records that the wrapper of a child property has been built over the current DHO.
        /// </summary>
        protected void PropertyInitialized(string propertyName)
        {
            if (m_initializedProperties == null)
            {
                m_initializedProperties = new HashSet<string>();
            }
            m_initializedProperties.Add(propertyName);
        }

        /// <summary>
        /// True once the wrapper of the child property has been built.
        /// </summary>
        protected bool IsPropertyInitialized(string propertyName)
        {
            return m_initializedProperties != null && m_initializedProperties.Contains(propertyName);
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            m_initializedProperties = null;
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            m_initializedProperties = null;
            base.DetachFromDataSource();
        }
    }

    /// <summary>What a program hands the business objects to persist themselves through.</summary>
    public interface IPersistenceHelper
    {
    }
}
