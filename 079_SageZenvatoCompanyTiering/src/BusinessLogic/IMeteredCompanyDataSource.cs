/*
 * Defines the contract for storing metered companies and a single tiering plan, with load,
 * bulk-load, save and delete-all operations. It also declares the enums for metering-preparation
 * outcomes and migration status.
 */
using System;
using System.Collections;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    public enum PrepMeteringResult
    {
        UnknownError,
        StatusDetermined,
        PromptRequired,
        HitLimit
    }

    public enum MigrationStatus
    {
        Error,
        Good,
        OverLimit,
        WithinLimit
    }

    public interface IMeteredCompanyDataSource
    {
        MeteredCompany Load(Guid companyId);
        IList LoadAll(bool countOnly = false, object accessLevelFilter = null);
        bool Save(MeteredCompany company);
        bool DeleteAll();
        bool SavePlan(TieringPlan plan);
        TieringPlan LoadPlan();
    }
}
