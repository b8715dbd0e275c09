using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The company's global options (the one row of GlobalOptionsDHO/DLO), loaded on first use and
    /// dropped when the company closes.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(GlobalOptionsDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    public class GlobalOptions : ZenvatoBusinessObject
    {
        private static GlobalOptions s_instance;

        static GlobalOptions()
        {
            CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler(OnCompanyClosed);
        }

        public GlobalOptions()
        {
        }

        public GlobalOptions(KeyInfoBase key)
            : base(key)
        {
        }

        protected GlobalOptionsDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as GlobalOptionsDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return GlobalOptionsDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new GlobalOptionsDHO();
        }

        /// <summary>The standard options (record-changed warning, forced drafts, ...).</summary>
        public StandardOptionData StandardOptions
        {
            [DebuggerStepThrough]
            get { return MyDHO.StandardOptions; }
        }

        /// <summary>The options of the open company, loaded on first use.</summary>
        public static GlobalOptions Instance
        {
            get
            {
                if (s_instance == null)
                {
                    KeyInfoBase key;
                    using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
                    {
                        bool isLast;
                        key = GlobalOptionsDLO.Instance.GetFirstKey(out isLast, null, dbOperation);
                    }
                    s_instance = key != null ? new GlobalOptions(key) : new GlobalOptions();
                }
                return s_instance;
            }
        }

        private static void OnCompanyClosed(object sender, EventArgs e)
        {
            s_instance = null;
        }
    }
}
