using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One revision of an assembly's bill of materials: the assembly, the number of its components and,
    /// for each, the component item and the quantity the assembly needs.
    /// </summary>
    public class BOMHist : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public BOMHist()
        {
        }

        public BOMHist(ITracksChanges parent, string parentPropertyName, BOMHistDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
        }

        protected BOMHistDHO MyDHO
        {
            get { return (BOMHistDHO)DHO; }
        }

        /// <summary>
        /// The table class of the revision history (BOMHistDLO) is not in the data layer (050 leaves
        /// its data source out for that reason), so a revision cannot be stored yet.
        /// </summary>
        protected override EntityDLO DLO
        {
            get { throw new NotSupportedException("The bill-of-materials revision history has no table class (BOMHistDLO) in the data layer."); }
        }

        protected override EntityDHO CreateDHO()
        {
            return new BOMHistDHO();
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        public int AssemblyRecordNo
        {
            get { return MyDHO.AssemblyRecordNo; }
            set
            {
                if (AssemblyRecordNo != value)
                {
                    PrePropertySet("AssemblyRecordNo", AssemblyRecordNo, value);
                    try { MyDHO.AssemblyRecordNo = value; }
                    finally { PostPropertySet("AssemblyRecordNo", value); }
                }
            }
        }

        public uint NoComponents
        {
            get { return MyDHO.NoComponents; }
            set
            {
                if (NoComponents != value)
                {
                    PrePropertySet("NoComponents", NoComponents, value);
                    try { MyDHO.NoComponents = value; }
                    finally { PostPropertySet("NoComponents", value); }
                }
            }
        }

        /// <summary>The component lines (the record's own data, filled in place).</summary>
        public BOMHistoryPartData[] Components
        {
            get { return MyDHO.Components; }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { new KeyInfo<Guid>(MyDHO.Guid) };
        }
    }
}
