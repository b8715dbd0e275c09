using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's W-2 set-up (the General_W2 record): which payroll field fills each W-2 box.
    /// </summary>
    public partial class W2Defaults : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        private static W2Defaults s_instance;
        private PrimitiveOwnedArray<ushort> m_w2Box;

        public W2Defaults()
        {
        }

        /// <summary>The open company's W-2 set-up, read on first use.</summary>
        public static W2Defaults Instance
        {
            get
            {
                if (s_instance == null)
                {
                    W2Defaults defaults = new W2Defaults();
                    defaults.Load(new KeyInfo<Guid>(ReadGuid()));
                    s_instance = defaults;
                    CompanyContext.Instance.CompanyClosed += delegate { s_instance = null; };
                }
                return s_instance;
            }
        }

        private static Guid ReadGuid()
        {
            using (DbOperationContext operation = W2DefaultsDLO.Instance.GetDbOperationContext(true))
            {
                IDbCommand command = operation.CreateCommand();
                command.CommandText = "SELECT \"GUID\" FROM \"General_W2\"";
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        throw new InvalidOperationException("The company has no W-2 set-up.");
                    }
                    object value = reader.GetValue(0);
                    return value is Guid ? (Guid)value : new Guid((byte[])value);
                }
            }
        }

        protected W2DefaultsDHO MyDHO
        {
            get { return (W2DefaultsDHO)DHO; }
        }

        protected override EntityDLO DLO
        {
            get { return W2DefaultsDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new W2DefaultsDHO();
        }

        public KeyInfo<Guid> Key
        {
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>The payroll field number of each W-2 box (changes count as changes of the record).</summary>
        public PrimitiveOwnedArray<ushort> W2Box
        {
            get
            {
                if (m_w2Box == null || m_w2Box.Data != MyDHO.W2Box)
                {
                    m_w2Box = new PrimitiveOwnedArray<ushort>(this, "W2Box", MyDHO.W2Box);
                }
                return m_w2Box;
            }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            return new List<KeyInfoBase> { new KeyInfo<Guid>(MyDHO.Guid) };
        }
    }
}
