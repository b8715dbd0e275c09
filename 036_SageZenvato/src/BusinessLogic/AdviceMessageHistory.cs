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
    /// One advice message a user was shown (AdviceMessageHistory): the rule and window that raised
    /// it, whether it is bookmarked, and the action payload the advisor shows it with.
    /// </summary>
    public partial class AdviceMessageHistory : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public AdviceMessageHistory()
        {
        }

        public AdviceMessageHistory(ITracksChanges parent, string parentPropertyName, AdviceMessageHistoryDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected AdviceMessageHistoryDHO MyDHO
        {
            get { return (AdviceMessageHistoryDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return AdviceMessageHistoryDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return AdviceMessageHistoryDLO.Instance.CreateDHO();
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>The advisor's display action, Base64 of its UTF-8 XML.</summary>
        public string DisplayActionPayload
        {
            get { return MyDHO.DisplayActionPayload; }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { MyDHO.Key };
        }

        protected override Entity NewBasedOnCurrent()
        {
            AdviceMessageHistory copy = new AdviceMessageHistory();
            copy.Load(MyDHO.Key);
            return copy;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            return (PropertyEnums.AdviceMessageHistoryProperty)Enum.Parse(typeof(PropertyEnums.AdviceMessageHistoryProperty), propertyName);
        }

        /// <summary>
        /// The hash a window is known by in the history, made from its identifier (see
        /// AdvisorHistoryModel.GenerateWindowsIdentiferFromName); the same on every run.
        /// </summary>
        public static int ConstructWindowTitleHash(string windowIdentifier)
        {
            int hash = 0;
            if (windowIdentifier != null)
            {
                foreach (char c in windowIdentifier)
                {
                    hash = unchecked(hash * 31 + c);
                }
            }
            return hash;
        }
    }
}
