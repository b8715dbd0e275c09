using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One product-usage record of the company (PEPUsage): what was used (tracking type and id), by
    /// whom, on which machine and day, how often and how long. The usage upload (047) sends them.
    /// </summary>
    public class PEPUsage : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public PEPUsage()
        {
        }

        public PEPUsage(ITracksChanges parent, string parentPropertyName, PEPUsageDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected PEPUsageDHO MyDHO
        {
            get { return (PEPUsageDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return PEPUsageDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            PEPUsageDHO dho = (PEPUsageDHO)PEPUsageDLO.Instance.CreateDHO();
            dho.Guid = Guid.NewGuid();
            return dho;
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public Guid PTUserGuid
        {
            get { return MyDHO.PTUserGuid; }
            set { SetValue("PTUserGuid", PTUserGuid, value, v => MyDHO.PTUserGuid = v); }
        }

        public int TotalTime
        {
            get { return MyDHO.TotalTime; }
            set { SetValue("TotalTime", TotalTime, value, v => MyDHO.TotalTime = v); }
        }

        public DateTime UsageDate
        {
            get { return MyDHO.UsageDate; }
            set { SetValue("UsageDate", UsageDate, value, v => MyDHO.UsageDate = v); }
        }

        public int ActivationCount
        {
            get { return MyDHO.ActivationCount; }
            set { SetValue("ActivationCount", ActivationCount, value, v => MyDHO.ActivationCount = v); }
        }

        public string TrackingId
        {
            get { return MyDHO.TrackingId; }
            set { SetValue("TrackingId", TrackingId, value, v => MyDHO.TrackingId = v); }
        }

        public uint TrackingType
        {
            get { return MyDHO.TrackingType; }
            set { SetValue("TrackingType", TrackingType, value, v => MyDHO.TrackingType = v); }
        }

        public string MachineId
        {
            get { return MyDHO.MachineId; }
            set { SetValue("MachineId", MachineId, value, v => MyDHO.MachineId = v); }
        }

        public string UserId
        {
            get { return MyDHO.UserId; }
            set { SetValue("UserId", UserId, value, v => MyDHO.UserId = v); }
        }

        public int HelpPresses
        {
            get { return MyDHO.HelpPresses; }
            set { SetValue("HelpPresses", HelpPresses, value, v => MyDHO.HelpPresses = v); }
        }

        private void SetValue<T>(string name, T current, T value, Action<T> set)
        {
            if (!EqualityComparer<T>.Default.Equals(current, value))
            {
                PrePropertySet(name, current, value);
                try { set(value); }
                finally { PostPropertySet(name, value); }
            }
        }

        /// <summary>
        /// Saves the usage into the record of the same day, tracked item, machine and user when
        /// there is one (its counts and time grow by this one's), else as a new record.
        /// </summary>
        public void MatchAndSave()
        {
            MyDHO.UsageDate = MyDHO.UsageDate.Date;
            PEPUsageDHO match = PEPUsageDLO.Instance.FindMatch(MyDHO);
            if (match == null)
            {
                Save();
                return;
            }
            PEPUsage stored = new PEPUsage();
            stored.Load(new KeyInfo<int>(match.RecordNumber));
            stored.ActivationCount += ActivationCount;
            stored.TotalTime += TotalTime;
            stored.HelpPresses += HelpPresses;
            stored.Save();
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { MyDHO.Key };
        }

        protected override Entity NewBasedOnCurrent()
        {
            PEPUsage copy = new PEPUsage();
            copy.Load(new KeyInfo<int>(MyDHO.RecordNumber));
            return copy;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            return (PropertyEnums.PEPUsageProperty)Enum.Parse(typeof(PropertyEnums.PEPUsageProperty), propertyName);
        }
    }
}
