using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic.Maintenance
{
    /// <summary>
    /// What a maintenance window's controller (018's BaseController) asks of its model: the record
    /// being maintained and the load, new, save and delete of it.
    /// </summary>
    public interface IBaseMaintenanceModel
    {
        /// <summary>The record the window shows.</summary>
        MaintenanceBusinessObject MaintenanceEntity { get; }

        /// <summary>The property of the record that holds its ID.</summary>
        Enum IDPropertyEnum { get; }

        /// <summary>The permission that letters of this kind of record need.</summary>
        PermissionType LettersPermission { get; }

        bool EntityExists(string id);

        /// <summary>Loads the record with the ID into the model's record.</summary>
        void LoadEntity(string id);

        /// <summary>Starts a new record in place of the one shown.</summary>
        void NewEntity();

        /// <summary>Writes the record shown to the company.</summary>
        void SaveEntity();

        /// <summary>Deletes the record shown; windowText names the window for the record's audit.</summary>
        void DeleteEntity(string windowText);
    }

    /// <summary>
    /// The model of a maintenance window over one kind of record (T): it holds the record being
    /// edited, made by CreateEntity, and loads, saves and deletes it. A new record follows a delete.
    /// </summary>
    public abstract class MaintenanceModel<T> : IBaseMaintenanceModel where T : MaintenanceBusinessObject
    {
        private T m_entity;

        /// <summary>A new, empty record of the model's kind.</summary>
        protected abstract T CreateEntity();

        public abstract Enum IDPropertyEnum { get; }

        public abstract PermissionType LettersPermission { get; }

        public abstract bool EntityExists(string id);

        /// <summary>The record being edited (a new one until one is loaded).</summary>
        public T Entity
        {
            get
            {
                if (m_entity == null)
                    m_entity = CreateEntity();
                return m_entity;
            }
        }

        public T CurrentEntity
        {
            get { return Entity; }
        }

        public MaintenanceBusinessObject MaintenanceEntity
        {
            get { return Entity; }
        }

        public virtual void LoadEntity(string id)
        {
            Entity.Load(id);
        }

        public virtual void NewEntity()
        {
            m_entity = CreateEntity();
        }

        public virtual void SaveEntity()
        {
            Entity.Save();
        }

        public virtual void DeleteEntity(string windowText)
        {
            Entity.TransactionAuditDescription = windowText;
            Entity.Delete();
            NewEntity();
        }
    }
}
