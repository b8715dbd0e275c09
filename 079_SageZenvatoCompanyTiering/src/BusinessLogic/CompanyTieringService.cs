using System;
using System.Data;
using System.Collections.Generic;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common.Filter;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Newtonsoft.Json;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    /// <summary>
    /// Singleton that decides whether the open company is editable, based on how many companies are
    /// recorded Active against the subscription limit.
    /// </summary>
    public class CompanyTieringService
    {
        #region Constants

        /// <summary>
        /// Sentinel for "no limit"; CompanyTieringEnabled is false whenever the limit equals this
        /// value.
        /// </summary>
        private const int UNLIMITED_COMPANY_TIERING = 9999;
        private const int WARNING_LIMIT = 10;

        #endregion

        #region Instance

        public static CompanyTieringService Instance
        {
            get
            {
                // Not thread-safe; assumes first use happens on one thread.
                if ( s_instance == null )
                {
                    s_instance = new CompanyTieringService();
                }

                return s_instance;
            }
        }

        #endregion

        #region Public

        public bool CompanyTieringAccessible
        {
            get
            {
                // Tiering applies only when the feature is on and not retired or obsolete, the
                // company is not the sample, and an open company is not archived.
                return FlavorManager.FeatureEnabled( "Company Access Tiering" )
                      && !ObsoleteService.IsFeatureRetired( "Company Access Tiering" )
                      && !ObsoleteService.IsFeatureObsolete( "Company Access Tiering", false )
                      && !CompanyHelper.IsSampleCompany()
                      && !( CompanyContext.Instance.CompanyIsOpen && Company.Instance.IsArchivedCoOrExpired );
            }
        }

        public bool CompanyTieringEnabled
        {
            get
            {
                return CompanyTieringAccessible && CompanyTieringLimit != UNLIMITED_COMPANY_TIERING;
            }
        }

        public bool IsOverCompanyLimit
        {
            get
            {
                bool overLimit = CompanyTieringEnabled && CurrentCompanyCount > CompanyTieringLimit;

                // Entitlements are refreshed at most once per service lifetime, and only when the
                // first check says over the limit.
                if ( overLimit && m_needToRefreshEntitlements )
                {
                    // Possible that we're over the limit because we are trying to
                    //   deal with a just added Software Subscription but the entitlements
                    //   just haven't gotten around to being refreshed.
                    CompanyContext.Instance.Services.Entitlement.Refresh();

                    m_needToRefreshEntitlements = false;

                    // Rechecked without CompanyTieringEnabled because that flag cannot change from
                    // the refresh alone.
                    overLimit = CurrentCompanyCount > CompanyTieringLimit;
                }

                return overLimit;
            }
        }

        public bool IsAtCompanyLimit
        {
            get
            {
                // Shares the same one-time refresh flag as IsOverCompanyLimit, so whichever
                // property runs first consumes it.
                bool atLimit = CompanyTieringEnabled && CurrentCompanyCount == CompanyTieringLimit;

                if ( atLimit && m_needToRefreshEntitlements )
                {
                    // Possible that we're over the limit because we are trying to
                    //   deal with a just added Software Subscription but the entitlements
                    //   just haven't gotten around to being refreshed.
                    CompanyContext.Instance.Services.Entitlement.Refresh();

                    m_needToRefreshEntitlements = false;

                    atLimit = CurrentCompanyCount == CompanyTieringLimit;
                }

                return atLimit;
            }
        }

        public bool IsNearCompanyLimit
        {
            get
            {
                bool nearLimit = CompanyTieringEnabled && NearLimitCalculation;

                if ( nearLimit && m_needToRefreshEntitlements )
                {
                    // Possible that we're near the limit because we are trying to
                    //   deal with a just added Software Subscription but the entitlements
                    //   just haven't gotten around to being refreshed.
                    CompanyContext.Instance.Services.Entitlement.Refresh();

                    m_needToRefreshEntitlements = false;

                    nearLimit = NearLimitCalculation;
                }

                return nearLimit;
            }
        }

        public int CompanyTieringLimit
        {
            get
            {
                int limitCount = UNLIMITED_COMPANY_TIERING;

                // Before activation the limit stays 9999, which makes CompanyTieringEnabled false.
                if ( SerialNumbers.IsProductActivated && CompanyTieringAccessible )
                {
                    limitCount = CompanyContext.Instance.Services.Entitlement.GetCompanyTieringLimit();
                }

                return limitCount;
            }
        }

        public int CurrentCompanyCount
        {
            get
            {
                // Each count queries the data source, so repeated reads cost a load each time.
                return DataSource.LoadAll( true, AccessLevel.Full ).Count;
            }
        }

        public int InactiveCompanyCount
        {
            get
            {
                return DataSource.LoadAll( true, AccessLevel.Read ).Count;
            }
        }

        public int TotalCompanyCount
        {
            get
            {
                return DataSource.LoadAll( true, null ).Count;
            }
        }

        public int AvailableCompanies
        {
            get
            {
                // Goes negative when more companies are active than allowed.
                return CompanyTieringLimit - CurrentCompanyCount;
            }
        }

        public bool IsCompanyOpenReadOnly
        {
            get
            {
                return CompanyTieringDetails.CompanyOpenReadOnly;
            }

            set
            {
                CompanyTieringDetails.CompanyOpenReadOnly = value;
            }
        }

        public bool SaveCurrentCompany( AccessLevel status )
        {
            bool wasSaved = false;

            if ( CurrentCompany != null )
            {
                CurrentCompany.Status = status;
                // Only the date is kept, so companies used on the same day have equal LastAccess.
                CurrentCompany.LastAccess = CompanyContext.Instance.ServerUTCDateTimeExtrapolated.Date;

                wasSaved = DataSource.Save( CurrentCompany );
            }

            return wasSaved;
        }

        public bool Purge()
        {
            return DataSource.DeleteAll();
        }

        public bool SaveCurrentPlan()
        {
            TieringPlan plan = new TieringPlan();

            plan.StartDate = CompanyContext.Instance.Services.Entitlement.GetSoftwareSubscriptionStartDate();
            plan.EndDate   = CompanyContext.Instance.Services.Entitlement.GetSoftwareSubscriptionEndDate();
            plan.Limit     = CompanyTieringLimit;

            return DataSource.SavePlan( plan );
        }

        /// <summary>
        /// Compares the stored plan with current entitlements. A new subscription start date, or a
        /// lower limit while over it, either purges all company records (defaultPurge) or returns a
        /// status for the caller to act on.
        /// </summary>
        public MigrationStatus CheckMigration(bool defaultPurge)
        {
            MigrationStatus migrationStatus = MigrationStatus.Good;

            TieringPlan plan = DataSource.LoadPlan();

            if (plan == null)
            {
                 // BeforeOpenCompany handles utility mode so we can't get that in here fortunately,
                 //   but we should always get a plan after the migration has run, even in the case
                 //   of no tiering (just lower). This situation arises when upgrading from an older
                 //   flavor, which essentially might not be in the correct license state and causes
                 //   a problem if no plan is created. We could simply propogate this situation
                 //   continuously, but there isn't a purpose really until we get an actual flavor
                 //   change done so we'll just try to create the plan again.
                 SaveCurrentPlan();
            }
            else  // Have a plan already so no special upgrade checks happen. Much more straight-forward...
            {
                // Read before any purge, so the result reflects the counts under the old records.
                bool   overLimit = IsOverCompanyLimit;
                int    newLimit  = CompanyTieringLimit;

                DateTime newStart = CompanyContext.Instance.Services.Entitlement.GetSoftwareSubscriptionStartDate();

                // A changed start date means a new subscription period, so every company record is
                // reset regardless of limit.
                if (plan.StartDate != newStart)
                {
                    if (defaultPurge)
                    {
                        if (!Purge())
                        {
                            migrationStatus = MigrationStatus.Error;
                        }
                    }
                    else if (overLimit)
                    {
                        migrationStatus = MigrationStatus.OverLimit;
                    }
                    else
                    {
                        migrationStatus = MigrationStatus.WithinLimit;
                    }
                }
                else if (newLimit != plan.Limit)
                {
                    // Example: old limit 5, new 3, 4 active companies means over limit; with 2
                    // active the plan is just updated.
                    if (((newLimit < plan.Limit))
                        && overLimit)
                    {
                        if (defaultPurge)
                        {
                            if (!Purge())
                            {
                                migrationStatus = MigrationStatus.Error;
                            }
                        }
                        else
                        {
                            migrationStatus = MigrationStatus.OverLimit;
                        }
                    }
                    else   // New limit >= old OR new limit < old when already under the limit.
                    {
                        // Only this branch saves the plan; for the other outcomes the caller must
                        // call SaveCurrentPlan.
                        SaveCurrentPlan();
                    }
                }
            }
            
            return migrationStatus;
        }

        /// <summary>
        /// Returns UnknownError when tiering is disabled, and also when the company is known but
        /// over the limit, which the caller uses to block the open.
        /// </summary>
        public PrepMeteringResult PrepCompanyMeteredState( Guid companyGuid, string companyPath, string companyName, bool defaultAccess )
        {
            PrepMeteringResult result = PrepMeteringResult.UnknownError;

            if ( CompanyTieringEnabled )
            {
                // Captured before the current record is saved so that saving it cannot change the
                // result.
                bool overLimit = IsOverCompanyLimit;

                AccessLevel status = PrepCurrentCompanyAndGetStatus( companyGuid, companyPath, companyName );

                if ( status != AccessLevel.None )
                {
                    if ( !overLimit )
                    {
                        // DE37058: Would rather save now and be able to detect concurrency, but versioned
                        //          environment setting data means can't get around that concurrency issue
                        //          related to data in other currency and can't ignore it so have to wait 
                        //          and save at the end of the open process.
                        try
                        {
                            SaveCurrentCompany( status );
                        }
                        catch ( Sage.DALRONO.RALNONO.Framework.DataTypes.ConcurrencyException ) { }

                        IsCompanyOpenReadOnly = AccessLevel.Read == status;

                        result = PrepMeteringResult.StatusDetermined;
                    }
                    else
                    {
                        // Going to block the open later when non-default access, but to be safe
                        //   we will ensure that the open happens as read-only anyway. This should
                        //   ensure that we never find this company active. The company will be
                        //   marked as inactive and a new company opening as open for access will
                        //   push it down over the limit again. Doesn't matter though as we don't
                        //   want default open access, just want to block the open.
                        IsCompanyOpenReadOnly = true;

                        result = PrepMeteringResult.UnknownError;
                    }
                }
                else if ( IsAtCompanyLimit || overLimit )
                {
                    IsCompanyOpenReadOnly = true;

                    result = PrepMeteringResult.HitLimit;
                }
                else
                {
                    // With default access, a new company opens read-only without being recorded;
                    // otherwise the user is asked.
                    if ( defaultAccess )
                    {
                        IsCompanyOpenReadOnly = true;

                        result = PrepMeteringResult.StatusDetermined;
                    }
                    else
                    {
                        result = PrepMeteringResult.PromptRequired;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the records, keeping Inactive ones and letting only the least recently used
        /// active companies up to the limit stay active. Later ones are dropped, not saved as
        /// Inactive.
        /// </summary>
        public bool FixUnexpectedOverLimit()
        {
            bool fixed_it = false;

            try
            {
                // The cast yields null when the source returns a list of another type, and then
                // nothing is purged.
                List<MeteredCompany> allMeteredCompanies = DataSource.LoadAll( false, null ) as List<MeteredCompany>;

                if ( allMeteredCompanies != null
                    && Purge() )
                {
                    fixed_it = true;

                    // Ascending order, so the oldest LastAccess entries claim the active slots
                    // first.
                    var sortedList = allMeteredCompanies.OrderBy(c => (c.LastAccess));

                    int allowedActiveCount = 0;
                    int activeCountLimit   = CompanyTieringLimit;

                    foreach ( MeteredCompany meteredCompany in sortedList )
                    {
                        // Need to clear the record value here or the save will not
                        //   treat the re-saving as a save.
                        meteredCompany.Record = null;

                        if ( AccessLevel.Read == meteredCompany.Status )
                        {
                            DataSource.Save( meteredCompany );
                        }
                        else if (allowedActiveCount < activeCountLimit)
                        {
                            // Only successful saves use up a slot, so a failed save lets a later
                            // company take its place.
                            if (DataSource.Save(meteredCompany))
                            {
                                allowedActiveCount++;
                            }
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                fixed_it = false;

                ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Unexpected failure fixing unexpected over limit:\n" + ex.ToString() );
            }

            return fixed_it;
        }

        /// <summary>
        /// Runs the migration check after a company opened outside the normal open path, purging on
        /// change, then records the company with default access.
        /// </summary>
        public static void CompanyOpenedExternal()
        {
            if ( CompanyContext.Instance.CompanyIsOpen )
            {
                // BeforeOpenCompany handles utility mode so we can't get that in here fortunately.
                // Do the checks in current company because this ensures we do them after running
                //   any company database migrations.

                switch ( CompanyTieringService.Instance.CheckMigration( true ) )
                {
                    case MigrationStatus.Error:
                        CompanyTieringService.Instance.IsCompanyOpenReadOnly = true;

                        ZenvatoLogFile.Instance.Error( LogFile.LogCategory.MeteredEdition, "Migration error during company open." );
                        // On a migration error the company stays read-only and is not recorded.
                        return;
                    case MigrationStatus.Good:  break;
                    default:
                        // OverLimit or WithinLimit means the records were kept; the new plan is
                        // stored so the same change is not reported again.
                        CompanyTieringService.Instance.SaveCurrentPlan();
                        break;
                }

                CompanyTieringService.Instance.PrepCompanyMeteredState(
                   Company.Instance.Guid, CompanyContext.Instance.CompanyDataPath, Company.Instance.Name.Name, true );
            }
        }

        #endregion

        #region Private

        private static IMeteredCompanyDataSource m_dataSource;

        private static CompanyTieringService s_instance;

        /// <summary>
        /// Starts true, so the first limit check in the process may refresh entitlements.
        /// </summary>
        private bool m_needToRefreshEntitlements = true;

        // Making singleton class
        private CompanyTieringService()
        {
            // Subscribe to when the Company is closed - need to reset the open mode
            CompanyContext.Instance.CompanyClosed += new CompanyClosedEventHandler( ResetTieringState );
        }

        private IMeteredCompanyDataSource DataSource
        {
            get
            {
                if ( m_dataSource == null )
                {
                    m_dataSource = new MeteredCompanyFile();
                }

                return m_dataSource;
            }
        }

        private bool NearLimitCalculation
        {
            get
            {
                int   warningLimit = WARNING_LIMIT;
                int   maxLimit     = CompanyContext.Instance.Services.Entitlement.GetCompanyTieringDefaultLimit();

                if (CompanyTieringLimit < maxLimit)
                {
                    // This should scale a conrols limit to the warning limit so you
                    //  get the same experience except that the warning happens earlier
                    warningLimit = ( CompanyTieringLimit * WARNING_LIMIT )/ maxLimit;

                    if (warningLimit == 0)
                    {
                        ++warningLimit;
                    }
                }

                // Near includes at and over the limit.
                return ( CurrentCompanyCount + warningLimit >= CompanyTieringLimit );
            }
        }

        private MeteredCompany CurrentCompany
        {
            get;
            set;
        }

        private AccessLevel PrepCurrentCompanyAndGetStatus( Guid companyGuid, string companyPath, string companyName )
        {
            CurrentCompany = DataSource.Load( companyGuid );

            if ( CurrentCompany == null )
            {
                CurrentCompany = new MeteredCompany();
                CurrentCompany.ID = companyGuid;
                CurrentCompany.Path = companyPath;
                CurrentCompany.Name = companyName;
                // A new record starts as NoAccess and is not saved here.
                CurrentCompany.Status = AccessLevel.None;
            }

            return CurrentCompany.Status;
        }

        /// <summary>
        /// Throws if no company has been prepared, as CurrentCompany is null after a close.
        /// </summary>
        public AccessLevel RecheckCurrentCompanyStatus()
        {
            // Try to reload ourselves, see if we were taken ownership of but didn't know.
            MeteredCompany currentCompany = DataSource.Load( CurrentCompany.ID );

            if ( currentCompany != null )
            {
                return currentCompany.Status;
            }

            // Not really true, but lets handle the issue with this company path elsewhere.
            return AccessLevel.None;
        }

        /// <summary>
        /// Called when a company closes, so read-only mode does not carry over to the next open.
        /// </summary>
        private void ResetTieringState( object sender, EventArgs e )
        {
            IsCompanyOpenReadOnly = false;

            CurrentCompany = null;
        }

        #endregion
    }
}
