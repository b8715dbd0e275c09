using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One advisor usage count of a user (how often a rule's expression saw a value), kept in the
    /// company so the advisor remembers across sessions (018's advisor saves and loads them).
    /// </summary>
    public class AdviceUserData : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public AdviceUserData()
        {
        }

        public AdviceUserData(ITracksChanges parent, string parentPropertyName, AdviceUserDataDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected AdviceUserDataDHO MyDHO => (AdviceUserDataDHO)DHO;

        protected override EntityDLO DLO => AdviceUserDataDLO.Instance;

        protected override EntityDHO CreateDHO()
        {
            AdviceUserDataDHO dho = (AdviceUserDataDHO)AdviceUserDataDLO.Instance.CreateDHO();
            dho.GuidKey = Guid.NewGuid();
            return dho;
        }

        public KeyInfo<Guid> Key => (KeyInfo<Guid>)MyDHO.Key;

        public Guid UserGuid
        {
            get { return MyDHO.UserGuid; }
            set { if (UserGuid != value) { PrePropertySet("UserGuid", UserGuid, value); try { MyDHO.UserGuid = value; } finally { PostPropertySet("UserGuid", value); } } }
        }

        public Guid RuleGuid
        {
            get { return MyDHO.RuleGuid; }
            set { if (RuleGuid != value) { PrePropertySet("RuleGuid", RuleGuid, value); try { MyDHO.RuleGuid = value; } finally { PostPropertySet("RuleGuid", value); } } }
        }

        public Guid ExpressionGuid
        {
            get { return MyDHO.ExpressionGuid; }
            set { if (ExpressionGuid != value) { PrePropertySet("ExpressionGuid", ExpressionGuid, value); try { MyDHO.ExpressionGuid = value; } finally { PostPropertySet("ExpressionGuid", value); } } }
        }

        public string Value
        {
            get { return MyDHO.Value; }
            set { if (Value != value) { PrePropertySet("Value", Value, value); try { MyDHO.Value = value; } finally { PostPropertySet("Value", value); } } }
        }

        public int Count
        {
            get { return MyDHO.Count; }
            set { if (Count != value) { PrePropertySet("Count", Count, value); try { MyDHO.Count = value; } finally { PostPropertySet("Count", value); } } }
        }

        public DateTime? Timestamp
        {
            get { return MyDHO.Timestamp; }
            set { if (Timestamp != value) { PrePropertySet("Timestamp", Timestamp, value); try { MyDHO.Timestamp = value; } finally { PostPropertySet("Timestamp", value); } } }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { MyDHO.Key };
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            return (AdviceUserDataProperty)Enum.Parse(typeof(AdviceUserDataProperty), propertyName);
        }

        /// <summary>Deletes every usage count of the user.</summary>
        public static void DeleteUserData(Guid userGuid)
        {
            AdviceUserDataDLO.Instance.DeleteAll(userGuid);
        }
    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>Advisor usage counts, loaded by a filter or gathered to be saved together.</summary>
    [BindableEntityList(typeof(AdviceUserData))]
    public class AdviceUserDataList : ZenvatoEntityList
    {
        public AdviceUserDataList() : this(new EntityDHOList(new AdviceUserDataDHODataSource())) { }

        public AdviceUserDataList(EntityDHOList dhos) : base(dhos) { }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return AdviceUserData.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new AdviceUserData(this, "Data", (AdviceUserDataDHO)dho);
        }

        public new AdviceUserData this[int index]
        {
            get { return (AdviceUserData)base.ListInterface[index]; }
            set { base.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        public int Add(AdviceUserData entity)
        {
            return ListInterface.Add(entity);
        }

        protected override EntityDLO DLO => AdviceUserDataDLO.Instance;
    }
}
