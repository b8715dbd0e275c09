/*
 * Stores metered companies and the tiering plan as environment setting records. Each company is
 * one record in the company category, keyed by its Guid string. Its status goes in the numeric
 * value, last access in the date value, and name and path as a small JSON object in the text
 * value. The plan is a single record in the general category that holds the whole plan as JSON.
 * Loads turn records back into objects through LoadInternal and drop any that fail to parse. Most
 * failures are logged and become false, null or an empty list, but concurrency and duplicate-value
 * errors on a company save reach the caller.
 */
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
using Newtonsoft;
using Newtonsoft.Json;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    public class MeteredCompanyEnvSetFile : IMeteredCompanyDataSource
    {
        /// <summary>
        /// Works in two steps: find the setting record by company id, then convert it. A missing
        /// record, a lookup failure or a record that won't parse all give null.
        /// </summary>
        public MeteredCompany Load( Guid companyId )
        {
            MeteredCompany meteredCompany = null;

            EnvironmentSetting settingRecord = LoadInternal( companyId );

            if ( settingRecord != null )
            {
                meteredCompany = LoadInternal( settingRecord );
            }

            return meteredCompany;
        }

        /// <summary>
        /// Passes straight through; LoadAllInternal decides what countOnly and the filter do to the
        /// returned list.
        /// </summary>
        public IList LoadAll( bool countOnly = false, object accessLevelFilter = null )
        {
            IList resultsList = LoadAllInternal( countOnly, accessLevelFilter );

            return resultsList;
        }

        public bool Save( MeteredCompany company )
        {
            return Save( company, false );
        }

        /// <summary>
        /// Reuses the company's Record when there is one, so a loaded company updates its own
        /// setting record, while a null Record makes a new one. Every mapped field is written on
        /// each save, so the record always matches the object.
        /// </summary>
        internal bool Save( MeteredCompany company, bool notifyConcurrency )
        {
            bool success = true;

            try
            {
                if ( company.Record == null )
                {
                    company.Record = new EnvironmentSetting();
                    company.Record.TurnOffCustomSaveErrorHandling = true;
                }

                company.Record.Category     = CATEGORY_CO;
                company.Record.NumericValue = (int) company.Status;
                company.Record.ValueName    = company.ID.ToString();
                company.Record.DateTimeValue = company.LastAccess;
                // Name and path share one text field as a JSON object with the keys name and path,
                // and LoadInternal reads those exact keys back.
                company.Record.TextValue    = JsonConvert.SerializeObject( new { name = company.Name, path = company.Path } );

                company.Record.Save();
            }
            catch ( Sage.DALRONO.RALNONO.Framework.DataTypes.ConcurrencyException )
            {
                // Concurrency and duplicate-value errors are rethrown, not logged, so the caller
                // can react to another writer; all other errors only turn into a false result.
                throw;
            }
            catch ( Sage.DALRONO.RALNONO.Framework.DataTypes.DuplicateValueException )
            {
                throw;
            }
            catch ( Exception ex )
            {
                success = false;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure saving metered company:\n" + ex.ToString() );
            }

            return success;
        }

        /// <summary>
        /// Deletes only records in the company category, so the plan record survives. The records
        /// are loaded, marked deleted and saved as one list.
        /// </summary>
        public bool DeleteAll()
        {
            bool success = true;

            try
            {
                EnvironmentSettingList list = new EnvironmentSettingList();

                PropertyFilter categoryFilter
                   = new PropertyFilter( EnvironmentSettingProperty.Category, PropertyFilter.ComparisonOperator.EqualTo, CATEGORY_CO );

                list.Filter = categoryFilter;     // Only companies
                list.LoadAll( list.Filter );
                list.MarkAsDeleted();

                list.Save();
            }
            catch ( Exception ex )
            {
                success = false;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure deleting metered companies:\n" + ex.ToString() );
            }

            return success;
        }

        /// <summary>
        /// Builds a new record on every call with the fixed plan value name, and stores the whole
        /// plan serialised to JSON in the text value.
        /// </summary>
        public bool SavePlan( TieringPlan plan )
        {
            bool success = true;

            try
            {
                EnvironmentSetting settingRecord = new EnvironmentSetting();
                settingRecord.Category  = CATEGORY_GEN;
                settingRecord.ValueName = VALUE_PLAN;
                settingRecord.TextValue = JsonConvert.SerializeObject( plan );

                settingRecord.Save();
            }
            catch ( Exception ex )
            {
                success = false;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure saving plan:\n" + ex.ToString() );
            }

            return success;
        }

        /// <summary>
        /// Returns null both when no plan record exists and when loading or JSON parsing fails, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public TieringPlan LoadPlan()
        {
            TieringPlan tieringPlan = null;

            try
            {
                EnvironmentSetting settingRecord = new EnvironmentSetting();

                if ( settingRecord.TryLoad( CATEGORY_GEN, VALUE_PLAN ) )
                {
                    tieringPlan = JsonConvert.DeserializeObject< TieringPlan >( settingRecord.TextValue );
                }
            }
            catch ( Exception ex )
            {
                tieringPlan = null;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure loading plan:\n" + ex.ToString() );
            }

            return tieringPlan;
        }

        /// <summary>
        /// With no filter, every company record is selected; with a filter, only company records
        /// whose numeric value equals that AccessLevel. The filter must hold an AccessLevel,
        /// because any other type fails the cast and ends in the empty list of the catch.
        /// </summary>
        protected IList LoadAllInternal( bool countOnly = false, object accessLevelFilter = null )
        {
            IList resultsList = null;

            try
            {
                EnvironmentSettingList settingList = new EnvironmentSettingList();
                resultsList = settingList;
                settingList.RetrieveKeysForCount = false;

                PropertyFilter categoryFilter
                   = new PropertyFilter( EnvironmentSettingProperty.Category, PropertyFilter.ComparisonOperator.EqualTo, CATEGORY_CO );

                if ( accessLevelFilter == null )
                {
                    settingList.Filter = categoryFilter;     // Only companies
                }
                else
                {
                    PropertyFilter statusFilter
                       = new PropertyFilter( EnvironmentSettingProperty.NumericValue, PropertyFilter.ComparisonOperator.EqualTo, (int) (AccessLevel) accessLevelFilter );

                    PropertyFilterGroup group = new PropertyFilterGroup();
                    group.Combination = PropertyFilterGroup.CombinationOperator.And;
                    group.Operands.Add( categoryFilter );
                    group.Operands.Add( statusFilter );

                    settingList.Filter = group;
                }

                // In count mode the filtered setting list itself is returned. It holds setting
                // records, not MeteredCompany objects, so callers read only its Count.
                if ( countOnly )
                {
                    var c = settingList.Count;
                }
                else
                {
                    // Full mode loads the records and converts each one. Records that fail to
                    // convert are left out, so the result can be shorter than the stored count.
                    settingList.LoadAll( settingList.Filter );

                    resultsList = new List<MeteredCompany>();   // use a real live list now that we've abandoned using count.

                    foreach ( EnvironmentSetting settingRecord in settingList )
                    {
                        var meteredCompany = LoadInternal( settingRecord );
                        if (meteredCompany != null)
                        {
                           resultsList.Add( LoadInternal( settingRecord ) );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                // A failure looks like zero companies to callers that only read Count.
                resultsList = new List<MeteredCompany>();

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure loading metered companies:\n" + ex.ToString() );
            }

            return resultsList;
        }

        /// <summary>
        /// Reverses Save: the Guid comes from the value name, name and path from the JSON text,
        /// last access from the date value and status from the numeric value. A malformed Guid, a
        /// missing JSON key or an empty date value throws and gives null.
        /// </summary>
        protected MeteredCompany LoadInternal( EnvironmentSetting record )
        {
            MeteredCompany meteredCompany = null;

            try
            {
                meteredCompany = new MeteredCompany();

                meteredCompany.ID       = System.Guid.Parse( record.ValueName );
                meteredCompany.Path     = Newtonsoft.Json.Linq.JObject.Parse( record.TextValue )["path"].ToString();
                meteredCompany.Name     = Newtonsoft.Json.Linq.JObject.Parse( record.TextValue )["name"].ToString();
                meteredCompany.LastAccess = record.DateTimeValue.Value;
                meteredCompany.Status   = (AccessLevel)record.NumericValue;
                // Keeping the record lets a later Save update this same record instead of creating
                // another one.
                meteredCompany.Record   = record;
            }
            catch ( Exception ex )
            {
                meteredCompany = null;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure loading metered company:\n" + ex.ToString() );
            }

            return meteredCompany;
        }

        /// <summary>
        /// Looks up the company record by category and Guid string, and returns null when TryLoad
        /// finds nothing or throws.
        /// </summary>
        protected EnvironmentSetting LoadInternal( System.Guid companyId )
        {
            EnvironmentSetting settingRecord = null;

            try
            {
                settingRecord = new EnvironmentSetting();

                if ( !settingRecord.TryLoad( CATEGORY_CO, companyId.ToString() ) )
                {
                    settingRecord = null;
                }
                else
                {
                    // Loaded records get the same save error setting that Save gives to new
                    // records.
                    settingRecord.TurnOffCustomSaveErrorHandling = true;
                }
             }
            catch ( Exception ex )
            {
                settingRecord = null;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure loading metered company setting:\n" + ex.ToString() );
            }

            return settingRecord;
        }

        #region Private

        /// <summary>
        /// CATEGORY_CO holds one record per company, and CATEGORY_GEN holds the single plan record
        /// under VALUE_PLAN.
        /// </summary>
        private const string CATEGORY_GEN = "CT";
        private const string CATEGORY_CO  = "CTC";

        private const string VALUE_PLAN = "Plan";

        #endregion Private
    }
}
