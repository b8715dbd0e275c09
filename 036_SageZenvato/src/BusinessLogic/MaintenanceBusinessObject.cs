using System;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Base of the maintained records (customers, vendors, employees, users...): records with an
    /// ID that the user types and a Guid primary key, kept in a MaintenanceDHO.
    /// </summary>
    public abstract class MaintenanceBusinessObject : ZenvatoBusinessObject
    {
        /// <summary>
        /// The characters an ID may not hold (the wildcards of the lists' searches: * ? +); a match
        /// is the first such character.
        /// </summary>
        protected const string ID_VALIDATE_PATTERN = @"[\*\?\+]";

        protected MaintenanceBusinessObject()
            : base()
        {
        }

        protected MaintenanceBusinessObject(KeyInfoBase key)
            : base(key)
        {
        }

        protected MaintenanceBusinessObject(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
        }

        private MaintenanceDHO MaintenanceDHO
        {
            get { return DHO as MaintenanceDHO; }
        }

        /// <summary>
        /// The ID the user gives the record.
        /// </summary>
        public virtual string ID
        {
            get { return MaintenanceDHO.ID; }
            set
            {
                if (ID != value)
                {
                    PrePropertySet("ID", ID, value);
                    try
                    {
                        MaintenanceDHO.ID = value;
                    }
                    finally
                    {
                        PostPropertySet("ID", value);
                    }
                }
            }
        }

        /// <summary>
        /// The record's primary key.
        /// </summary>
        public virtual Guid Guid
        {
            get { return MaintenanceDHO.Guid; }
            set
            {
                if (Guid != value)
                {
                    PrePropertySet("Guid", Guid, value);
                    try
                    {
                        MaintenanceDHO.Guid = value;
                    }
                    finally
                    {
                        PostPropertySet("Guid", value);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the record with the given ID.
        /// </summary>
        public virtual void Load(string id)
        {
            base.Load(new KeyInfo<string>(id));
        }

        /// <summary>
        /// Loads the record with the given Guid.
        /// </summary>
        public virtual void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
        }

        /// <summary>
        /// Copies the contents of another record of the same kind into this one ("Save As").
        /// </summary>
        public virtual void SaveAsCopy(MaintenanceBusinessObject entity)
        {
        }
    }
}
