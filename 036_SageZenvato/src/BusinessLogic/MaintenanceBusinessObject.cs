using System;
using System.Data;
using System.Globalization;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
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
        /// True when the record's ID is made at save (the first number not yet used as an ID of its
        /// kind), whatever ID was typed; a new record only.
        /// </summary>
        public bool ForceIdGeneration { get; set; }

        /// <summary>
        /// The description the audit trail gives this save when a program (not the user) makes the
        /// record, such as a conversion ("Sales Tax Code: X").
        /// </summary>
        public string TransactionAuditDescription { get; set; }

        protected override void PreSave()
        {
            if (ForceIdGeneration && IsAdded)
            {
                ID = GenerateID();
            }
            base.PreSave();
        }

        private string GenerateID()
        {
            for (int number = 1; ; number++)
            {
                string candidate = number.ToString(CultureInfo.InvariantCulture);
                if (!DoesEntityExist(new KeyInfo<string>(candidate), DLO))
                {
                    return candidate;
                }
            }
        }

        /// <summary>
        /// Gives a saved record a new ID at once, in the stored row (whose change counter moves on,
        /// so that other workstations see the change; the caller moves its own copy's revision on
        /// to match). The reason is written to the log.
        /// </summary>
        public virtual void ChangeID(string newID, string reason)
        {
            EntityDLO dlo = DLO;
            Log.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Debug, "Changing ID {0} to {1}: {2}", ID, newID, reason);
            using (DbOperationContext operation = dlo.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                string revision = dlo.RevisionColumnNames;
                command.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE {0} SET {1} = ?{2} WHERE {3} = ?",
                    dlo.TableName, dlo.ColumnNameFromProperty("ID"),
                    string.IsNullOrEmpty(revision) ? string.Empty : string.Format(", {0} = {0} + 1", revision),
                    dlo.ColumnNameFromProperty("Guid"));
                EntityDLO.AddParameter(command, ":ID", DbType.String, newID);
                EntityDLO.AddGuidParameter(command, ":Guid", Guid);
                command.ExecuteNonQuery();
            }
            MaintenanceDHO.ID = newID;
        }

        /// <summary>
        /// Copies the contents of another record of the same kind into this one ("Save As").
        /// </summary>
        public virtual void SaveAsCopy(MaintenanceBusinessObject entity)
        {
        }
    }
}
