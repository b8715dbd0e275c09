using System;
using System.Collections;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    /// <summary>
    /// Writes to both the backup JSON file and the settings store but reads from the store first,
    /// copying backup data across when the store is empty.
    /// </summary>
    public class MeteredCompanyFile : IMeteredCompanyDataSource
    {
        public MeteredCompanyFile()
        {
            BkupFile = new MeteredCompanyJsonFile();
            EnvSetFile = new MeteredCompanyEnvSetFile();
        }

        public MeteredCompany Load( Guid companyId )
        {
            MeteredCompany meteredCompany = EnvSetFile.Load( companyId );

            if ( meteredCompany == null )
            {
                meteredCompany = BkupFile.Load( companyId );

                // Migrate it over, but also leave it in the old spot; the copy is also kept in the
                // backup file.
                if ( meteredCompany != null )     // Migrate it over, but also leave it in the old spot.
                {
                    EnvSetFile.Save( meteredCompany );
                }
            }

            return meteredCompany;
        }

        public IList LoadAll( bool countOnly = false, Object accessLevelFilter = null )
        {
            IList resultsList = EnvSetFile.LoadAll( countOnly, accessLevelFilter );

            // Migration is attempted only for counts when neither the filtered nor the full store
            // has rows but the backup does.
            if ( countOnly && ( resultsList.Count == 0 ) && EnvSetFile.LoadAll( true, null ).Count == 0 && BkupFile.LoadAll( true, null ).Count != 0 )    // Seems like migration scenario
            {
                // Try to migrate over to EnvSet and then re-retrieve to see if we then can count it that way
                bool copying = true;

                foreach ( MeteredCompany meteredCompany in BkupFile.LoadAll( /* countOnly */ false, null ) )
                {
                    // Stops at the first failed copy and falls back to counting the backup file.
                    if ( !EnvSetFile.Save( meteredCompany ) )
                    {
                        copying = false;
                        break;
                    }
                }

                if ( copying )
                {
                    // DE36485: Since this triggered the migration to happen, we might not know if this report will
                    //   use any new settings data provided by the consumer of this list. For example, report was
                    //   trying to optimize by only setting status key, so try to reload actual data now that
                    //   it exists so we won't show up wrong.
                    resultsList = EnvSetFile.LoadAll( countOnly, accessLevelFilter );
                }
                else
                {
                    resultsList = BkupFile.LoadAll( countOnly, accessLevelFilter );
                }
            }

            return resultsList;
        }

        public bool Save( MeteredCompany company )
        {
            // The backup result is ignored; success reflects only the settings store, whose
            // concurrency errors are allowed to propagate.
            BkupFile.Save( company );
            return EnvSetFile.Save( company, true );
        }

        public bool DeleteAll()
        {
            BkupFile.DeleteAll();
            return EnvSetFile.DeleteAll();
        }

        public bool SavePlan( TieringPlan plan )
        {
            BkupFile.SavePlan( plan );
            return EnvSetFile.SavePlan( plan );
        }

        public TieringPlan LoadPlan()
        {
            TieringPlan plan = EnvSetFile.LoadPlan();

            if ( plan == null )
            {
                plan = BkupFile.LoadPlan();

                if ( plan != null )   // Migrate it over, but also leave it in the old file.
                {
                    EnvSetFile.SavePlan( plan );
                }
            }

            return plan;
        }

        #region Private

        private MeteredCompanyEnvSetFile EnvSetFile { get; set; }
        private MeteredCompanyJsonFile BkupFile { get; set; }

        #endregion
    }
}
