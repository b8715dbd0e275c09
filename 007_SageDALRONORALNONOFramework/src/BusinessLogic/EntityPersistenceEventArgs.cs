using System;

using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
	/// <summary>
	/// An event of this nature happens before the actual operation has completed
	/// due to the inforamtion provided about the entity that participated in 
	/// the event.
	/// </summary>
	public abstract class EntityPersistenceEventArgs : EventArgs
	{
        private readonly Entity m_entity;
        private readonly string m_className;
        private readonly string m_fullClassName;
        private readonly KeyInfoBase m_key;
        private readonly BatchSequence m_batchSequence;

		/// <summary>
		/// Copies the key and type names at construction, so later changes to the entity do not
		/// alter them.
		/// </summary>
		protected EntityPersistenceEventArgs(Entity entity, BatchSequence sequence)
		{
			m_entity = entity;
			m_className = entity.GetType().Name;
			m_fullClassName = entity.GetType().FullName;
			m_key = entity.KeyAsBaseType;
			m_batchSequence = sequence;
		}

		/// <summary>
		/// Leaves Entity null; used when only the key and class names of the record are known.
		/// </summary>
		protected EntityPersistenceEventArgs(KeyInfoBase key, string className, string fullClassName, BatchSequence sequence)
		{
			m_key = key;
			m_className = className;
			m_fullClassName = fullClassName;
			m_batchSequence = sequence;
		}

		public string ClassName
		{
			get {return m_className;}
        }

		public string FullClassName
		{
			get { return m_fullClassName; }
        }

        public Entity Entity
        {
            get { return m_entity; }
        }

		public KeyInfoBase Key
		{
			get {return m_key;}
		}

		public BatchSequence Sequence
		{
			get { return m_batchSequence; }
		}
	}
}
