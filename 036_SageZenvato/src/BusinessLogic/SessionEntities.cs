using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A seat of the product taken by a workstation and user (EnvironmentSession, in the global
    /// database). The row's Timestamp is its heartbeat: each save stamps it with the server's time,
    /// and a seat whose heartbeat is more than 65 seconds old counts as free.
    /// </summary>
    public class EnvironmentSession : ZenvatoBusinessObject
    {
        public EnvironmentSession()
        {
        }

        protected EnvironmentSessionDHO MyDHO
        {
            get { return (EnvironmentSessionDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return EnvironmentSessionDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return EnvironmentSessionDLO.Instance.CreateDHO();
        }

        public int RecordNumber
        {
            get { return MyDHO.RecordNumber; }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { MyDHO.Key };
        }

        protected override Entity NewBasedOnCurrent()
        {
            EnvironmentSession copy = new EnvironmentSession();
            copy.Load(MyDHO.Key);
            return copy;
        }

        /// <summary>
        /// The seat of this workstation and user: the stale one it held before, if any (so that a new
        /// login reuses its row), else a new one; saved, so that its heartbeat runs from now.
        /// </summary>
        public static EnvironmentSession GetEnvironmentSession(string workstationName, string userName, LicenseUseType useType)
        {
            EnvironmentSession session = new EnvironmentSession();
            int recordNumber;
            bool found;
            using (DbOperationContext operation = EnvironmentSessionDLO.Instance.GetDbOperationContext(true))
            {
                found = EnvironmentSessionDLO.Instance.FindOldSession(workstationName, userName, out recordNumber, operation);
            }
            if (found)
            {
                session.Load(new KeyInfo<int>(recordNumber));
            }
            else
            {
                session.MyDHO.Workstation = workstationName;
                session.MyDHO.Username = userName;
                session.MyDHO.ProductTypeCode = (ushort)FlavorManager.GetProductType();
            }
            session.MyDHO.UseType = useType;
            session.MarkAsDirty();
            session.Save();
            return session;
        }

        /// <summary>True while fewer other workstations hold a live seat of this use than allowed.</summary>
        public static bool IsAPISessionAvailableEnv(int allowedUsers, LicenseUseType useType)
        {
            using (DbOperationContext operation = EnvironmentSessionDLO.Instance.GetDbOperationContext(true))
            {
                return EnvironmentSessionDLO.Instance.IsAPISessionAvailableEnv(allowedUsers, useType, operation);
            }
        }

        /// <summary>The heartbeat: the row is written again, which stamps it with the server's time.</summary>
        public void UpdateSession()
        {
            MarkAsDirty();
            Save();
        }

        /// <summary>Gives the seat up (the row is removed).</summary>
        public void Release()
        {
            using (DbOperationContext operation = EnvironmentSessionDLO.Instance.GetDbOperationContext(true))
            {
                EnvironmentSessionDLO.Instance.Release(MyDHO, operation);
            }
        }
    }

    /// <summary>
    /// A seat of a company's licence (CompanySession): the workstation, serial number, its
    /// extension and use; the Timestamp is its heartbeat, as with EnvironmentSession.
    /// </summary>
    public class CompanySession : ZenvatoBusinessObject
    {
        public CompanySession()
        {
        }

        protected CompanySessionDHO MyDHO
        {
            get { return (CompanySessionDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CompanySessionDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return CompanySessionDLO.Instance.CreateDHO();
        }

        public int RecordNumber
        {
            get { return MyDHO.RecordNumber; }
        }

        public string Workstation
        {
            get { return MyDHO.Workstation; }
            set { MyDHO.Workstation = value; }
        }

        public string SerialNumber
        {
            get { return MyDHO.SerialNumber; }
            set { MyDHO.SerialNumber = value; }
        }

        public int Extension
        {
            get { return MyDHO.Extension; }
            set { MyDHO.Extension = value; }
        }

        public LicenseUseType UseType
        {
            get { return MyDHO.UseType; }
            set { MyDHO.UseType = value; }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { MyDHO.Key };
        }

        protected override Entity NewBasedOnCurrent()
        {
            CompanySession copy = new CompanySession();
            copy.Load(MyDHO.Key);
            return copy;
        }

        /// <summary>True while fewer other workstations hold a live seat of the serial number than allowed.</summary>
        public static bool IsAPISessionAvailableCo(string serialNumber, int allowedUsers, LicenseUseType useType)
        {
            using (DbOperationContext operation = CompanySessionDLO.Instance.GetDbOperationContext(true))
            {
                return CompanySessionDLO.Instance.IsAPISessionAvailableCo(serialNumber, allowedUsers, useType, operation);
            }
        }

        /// <summary>The heartbeat: the row is written again, which stamps it with the server's time.</summary>
        public void UpdateSession()
        {
            MarkAsDirty();
            Save();
        }

        /// <summary>Gives the seat up (the row is removed).</summary>
        public void EndSession()
        {
            using (DbOperationContext operation = CompanySessionDLO.Instance.GetDbOperationContext(true))
            {
                CompanySessionDLO.Instance.Release(MyDHO, operation);
            }
        }

        /// <summary>
        /// The database login made for direct data access while this seat is held; the database
        /// manager's cleanup keeps the logins of live seats by this name.
        /// </summary>
        public string DirectAccessDbUserId()
        {
            return PervasiveDbManager.GenerateDbUserId(PervasiveDbManager.DBUSER_PREFIX_DIRECT_ACESSS, RecordNumber);
        }
    }

    /// <summary>
    /// A program's logon to a company (LogonSession, in the global database): who, where and on
    /// which company; the Heartbeat is stamped by each save.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(LogonSessionDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(LogonSessionFactory))]
    public class LogonSession : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public LogonSession()
        {
        }

        public LogonSession(ITracksChanges parent, string parentPropertyName, LogonSessionDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected LogonSessionDHO MyDHO
        {
            get { return (LogonSessionDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return LogonSessionDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            LogonSessionDHO dho = (LogonSessionDHO)LogonSessionDLO.Instance.CreateDHO();
            dho.SessionId = Guid.NewGuid();
            return dho;
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public Guid SessionId
        {
            get { return MyDHO.SessionId; }
            set
            {
                if (SessionId != value)
                {
                    PrePropertySet("SessionId", SessionId, value);
                    try { MyDHO.SessionId = value; }
                    finally { PostPropertySet("SessionId", value); }
                }
            }
        }

        public string Username
        {
            get { return MyDHO.Username; }
            set { MyDHO.Username = value; }
        }

        public string Companyname
        {
            get { return MyDHO.Companyname; }
            set { MyDHO.Companyname = value; }
        }

        public string OSUsername
        {
            get { return MyDHO.OSUsername; }
            set { MyDHO.OSUsername = value; }
        }

        public string Companypath
        {
            get { return MyDHO.Companypath; }
            set { MyDHO.Companypath = value; }
        }

        public string HostName
        {
            get { return MyDHO.HostName; }
            set { MyDHO.HostName = value; }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { MyDHO.Key };
        }

        protected override Entity NewBasedOnCurrent()
        {
            LogonSession copy = new LogonSession();
            copy.Load(MyDHO.Key);
            return copy;
        }

        /// <summary>The heartbeat: the row is written again, which stamps it with the server's time.</summary>
        public void UpdateSession()
        {
            MarkAsDirty();
            Save();
        }

        /// <summary>Ends the logon: its heartbeat is cleared, so the session counts as gone.</summary>
        public void EndSession()
        {
            using (DbOperationContext operation = LogonSessionDLO.Instance.GetDbOperationContext(true))
            {
                LogonSessionDLO.Instance.ClearTimestamp(MyDHO, operation);
            }
        }
    }
}
