/*
 * Loads one job's estimate rows merged with accepted proposal amounts by running three raw SQL
 * queries in turn and appending each result to one list. The queries cover estimates with no
 * accepted proposal rows, estimates that match accepted proposal rows, and accepted proposal rows
 * that match no estimate. GetDataWithQuery formats the job record number from the base class into
 * the SQL and opens its own DEFAULT operation context. It then maps each row into a JobEstDHO by
 * column position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;

namespace Sage.Zenvato.DataAccess.Collections
{
    public class JobEstWithAcceptedProposalsDHODataSource : JobEstDHODataSource
    {
        /// <summary>
        /// Keeps the estimate's own EstRevenue and flags the row as not an accepted proposal. The
        /// LEFT JOIN with all three ppl keys NULL keeps estimates whose job, phase and cost record
        /// numbers match no journal row under a proposal-accepted header.
        /// </summary>
        const string JOB_ESTIMATES_WITHOUT_RELATED_PROPOSALS_SQL =
            @"
            SELECT est.JobRecordNumber AS JobRecordNumber,est.PhaseRecordNumber AS PhaseRecordNumber,est.CostRecordNumber AS CostRecordNumber,
              est.GUID AS GUID,est.Units AS Units,est.EstRevenue AS EstRevenue,est.EstExpenses AS EstExpenses,est.LastUpdateCounter AS LastUpdateCounter,
              0 AS AcceptedProposal, 0 AS ProposalsWithNoEstimates, COALESCE(P.PhaseID, '') AS PhaseID, COALESCE(CC.CostCodeID, '') AS CostCodeID

            FROM jobest est LEFT JOIN 
              (SELECT DISTINCT jrow.JobRecordNumber AS JobRecordNumber,jrow.PhaseRecordNumber AS PhaseRecordNumber,jrow.CostRecordNumber AS CostRecordNumber 
                FROM jrnlrow jrow INNER JOIN jrnlhdr hdr ON (jrow.PostOrder=hdr.PostOrder)
                WHERE jrow.JobRecordNumber={0} AND hdr.ProposalAccepted=1) ppl 
              ON (est.JobRecordNumber=ppl.JobRecordNumber AND est.PhaseRecordNumber=ppl.PhaseRecordNumber AND est.CostRecordNumber=ppl.CostRecordNumber) 
              LEFT JOIN Phase P on est.PhaseRecordNumber = P.PhaseRecordNumber
              LEFT JOIN CostCode CC on est.CostRecordNumber = CC.CostRecordNumber

            WHERE est.JobRecordNumber={0} AND ppl.JobRecordNumber IS NULL AND ppl.PhaseRecordNumber IS NULL AND ppl.CostRecordNumber IS NULL";
        /// <summary>
        /// Replaces the estimate's revenue with the negated sum of matching accepted-proposal
        /// journal amounts. Example: rows of -100 and -50 for one phase and cost code give
        /// EstRevenue 150, while units and expenses still come from the estimate.
        /// </summary>
        const string JOB_ESTIMATES_WITH_RELATED_PROPOSALS_SQL =
            @"
            SELECT est.JobRecordNumber AS JobRecordNumber,est.PhaseRecordNumber AS PhaseRecordNumber,est.CostRecordNumber AS CostRecordNumber,
              est.GUID AS GUID,est.Units AS Units,ppl.EstRevenue AS EstRevenue,est.EstExpenses AS EstExpenses,est.LastUpdateCounter AS LastUpdateCounter,
              1 AS AcceptedProposal, 0 AS ProposalsWithNoEstimates, COALESCE(P.PhaseID, '') AS PhaseID, COALESCE(CC.CostCodeID, '') AS CostCodeID 

            FROM jobest est INNER JOIN 
              (SELECT jrow.JobRecordNumber AS JobRecordNumber,jrow.PhaseRecordNumber AS PhaseRecordNumber,jrow.CostRecordNumber AS CostRecordNumber,
                SUM(-jrow.Amount) AS EstRevenue 
                FROM jrnlrow jrow INNER JOIN jrnlhdr hdr ON (jrow.PostOrder=hdr.PostOrder) 
                WHERE jrow.JobRecordNumber={0} AND hdr.ProposalAccepted=1
                GROUP BY jrow.JobRecordNumber,jrow.PhaseRecordNumber,jrow.CostRecordNumber) ppl
              ON (est.JobRecordNumber=ppl.JobRecordNumber AND est.PhaseRecordNumber=ppl.PhaseRecordNumber AND est.CostRecordNumber=ppl.CostRecordNumber) 
              LEFT JOIN Phase P on est.PhaseRecordNumber = P.PhaseRecordNumber
              LEFT JOIN CostCode CC on est.CostRecordNumber = CC.CostRecordNumber

            WHERE est.JobRecordNumber={0}";
        /// <summary>
        /// Proposal-only rows carry a NULL GUID and zero units, expenses and counter. Phase and
        /// cost code joins go through ppl, so both IDs come from the proposal's record numbers.
        /// </summary>
        const string PROPOSALS_WITHOUT_RELATED_JOB_ESTIMATES_SQL =
            @"
            SELECT ppl.JobRecordNumber AS JobRecordNumber,ppl.PhaseRecordNumber AS PhaseRecordNumber,ppl.CostRecordNumber AS CostRecordNumber,
              ppl.GUID AS GUID,ppl.Units AS Units,ppl.EstRevenue AS EstRevenue,ppl.EstExpenses AS EstExpenses,ppl.LastUpdateCounter AS LastUpdateCounter,
              1 AS AcceptedProposal, 1 AS ProposalsWithNoEstimates, COALESCE(P.PhaseID, '') AS PhaseID, COALESCE(CC.CostCodeID, '') AS CostCodeID 

            FROM 
              (SELECT jrow.JobRecordNumber AS JobRecordNumber,jrow.PhaseRecordNumber AS PhaseRecordNumber,jrow.CostRecordNumber AS CostRecordNumber,
                NULL AS GUID, CAST(0 AS DECIMAL(23,9))AS Units,SUM(-jrow.Amount) AS EstRevenue,
                CAST(0 AS DECIMAL(23,9)) AS EstExpenses,CAST(0 AS UINT) AS LastUpdateCounter 
                FROM jrnlhdr hdr INNER JOIN jrnlrow jrow ON (hdr.PostOrder=jrow.PostOrder) WHERE jrow.JobRecordNumber={0} AND hdr.ProposalAccepted=1 
                GROUP BY jrow.JobRecordNumber,jrow.PhaseRecordNumber,jrow.CostRecordNumber) ppl LEFT JOIN jobest est ON
              (ppl.JobRecordNumber=est.JobRecordNumber AND ppl.PhaseRecordNumber=est.PhaseRecordNumber AND ppl.CostRecordNumber=est.CostRecordNumber) 
              LEFT JOIN Phase P on ppl.PhaseRecordNumber = P.PhaseRecordNumber
              LEFT JOIN CostCode CC on ppl.CostRecordNumber = CC.CostRecordNumber

            WHERE ppl.JobRecordNumber={0} AND est.JobRecordNumber IS NULL AND est.PhaseRecordNumber IS NULL AND est.CostRecordNumber IS NULL";

        /// <summary>
        /// Unlike the other constructors, this calls the base parameterless constructor rather than
        /// chaining with async false.
        /// </summary>
        public JobEstWithAcceptedProposalsDHODataSource()
        {
        }

        public JobEstWithAcceptedProposalsDHODataSource(bool async)
            : base(async)
        {
        }

        public JobEstWithAcceptedProposalsDHODataSource(JobDHO parent)
            : base(parent)
        {
        }

        public JobEstWithAcceptedProposalsDHODataSource(JobDHO parent, bool async)
            : base(parent, async)
        {
        }
        /// <summary>
        /// Skips all three queries only when the source both has a parent and is for a new parent;
        /// that case returns an empty list. The filter argument is not used. Rows arrive grouped by
        /// query: plain estimates, then estimates with proposals, then proposal-only rows.
        /// </summary>
        public override IEnumerable GetAllData(EntitySortOrder filter)
        {
            List<JobEstDHO> jobEstDHOList = new List<JobEstDHO>();
            if (!HasAParent || !IsForNewParent)
            {
                GetDataWithQuery(JOB_ESTIMATES_WITHOUT_RELATED_PROPOSALS_SQL, jobEstDHOList);
                GetDataWithQuery(JOB_ESTIMATES_WITH_RELATED_PROPOSALS_SQL, jobEstDHOList);
                GetDataWithQuery(PROPOSALS_WITHOUT_RELATED_JOB_ESTIMATES_SQL, jobEstDHOList);
            }
            return jobEstDHOList;
        }
        /// <summary>
        /// Uses a separate operation context, disposed by the using block, rather than the source's
        /// Operation. Reader indices 0 to 11 follow the SELECT order shared by all three queries,
        /// so moving or adding a column means changing all three and the mapping below.
        /// </summary>
        protected void GetDataWithQuery(string sqlString, List<JobEstDHO> coll)
        {
            using (DbOperationContext context = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            {
                System.Data.IDbCommand command = context.CreateCommand();
                command.CommandType = System.Data.CommandType.Text;
                // The job record number is inserted as text into every {0} placeholder; the
                // command carries no parameters.
                command.CommandText = String.Format(sqlString, JobRecordNumberJob);
                ZenvatoLogFile.Instance.DebugFormat(default(LogFile.LogCategory), "DHODataSource.LoadKeys is using query {0}", Sage.DALRONO.RALNONO.Framework.Common.Helpers.DumpCommandAndParameters(command));
                context.Open();

                using (System.Data.IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        JobEstDHO dho = new JobEstDHO();
                        dho.JobRecordNumber = reader.GetInt32(0);
                        dho.PhaseRecordNumber = reader.GetInt32(1);
                        dho.CostRecordNumber = reader.GetInt32(2);
                        // Proposal-only rows have no GUID, so each load gives them a fresh random
                        // one that differs between calls.
                        if (reader.IsDBNull(3))
                        {
                            dho.Guid = Guid.NewGuid();
                        }
                        else
                        {
                            // The GUID column arrives as raw bytes, and the Guid constructor
                            // requires exactly 16 of them.
                            byte[] dBInstanceGUID = (byte[])reader[3];
                            dho.Guid = new Guid(dBInstanceGUID);
                        }
                        dho.Units = reader.GetDecimal(4);
                        dho.EstRevenue = reader.GetDecimal(5);
                        dho.Estexpenses = reader.GetDecimal(6);
                        // The cast needs a boxed uint, which is why the proposal-only query casts
                        // its zero to UINT.
                        dho.MyRevision.RevisionNumber = (uint)reader.GetValue(7);
                        // The SQL emits 0 or 1 here; any non-zero value converts to true.
                        dho.AcceptedProposals = Convert.ToBoolean(reader.GetInt32(8));
                        dho.AcceptedProposalWithNoEstimate = Convert.ToBoolean(reader.GetInt32(9));
                        dho.PhaseId = reader.GetString(10);
                        dho.CostCodeId = reader.GetString(11);
                        dho.IsUnchanged = true;
                        coll.Add(dho);
                    }
                }
            }
        }
    }
}
