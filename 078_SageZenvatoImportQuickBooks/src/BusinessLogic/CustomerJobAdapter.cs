/*
 * Imports QuickBooks customer/job rows from a typed data set as target customers and, when job
 * mapping is on, as jobs linked to those customers. GenerateUniqueIDs runs first and assigns each
 * top-level row a unique customer ID and each job row a unique job ID. It overwrites job rows'
 * Name with the new ID. ProcessCustomers builds and saves the customers, then ProcessSeparateJobs
 * and ProcessCustomersWithJobs create jobs that read the customers' record numbers. The resulting
 * lists and key maps are published to the base class dictionaries that other adapters read. ID
 * lists, original names and the suffix counter are static, so InitializeStaticValues must run
 * between imports to get fresh IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;

using Sage.Zenvato.Common;

using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;


namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// A row with Parent 0 is treated as a customer; a row with a nonzero Parent and NestLevel is a
    /// job nested under it.
    /// </summary>
    public class CustomerJobAdapter : ZenvatoEntityAdapter
    {
        /// <summary>
        /// Jobs built by both job passes, saved one by one and published under "Job".
        /// </summary>
        List<Job> m_jobList;
        /// <summary>
        /// Customers built from top-level rows, saved as one list and published under "Customer".
        /// </summary>
        CustomerList m_custList;

        // Keys of the rows that are imported as jobs.
        Dictionary<int, int> m_jobKeyHash;

        /// <summary>
        /// QuickBooks row key to Job. It is published as the "Job" key mapping and checked so a row
        /// never becomes two jobs.
        /// </summary>
        Dictionary<int, Job> m_jobKeyToJobObjectHash;
        /// <summary>
        /// QuickBooks row key to Customer, published as the "Customer" key mapping and used by
        /// GetCustomerForKey-style lookups.
        /// </summary>
        Dictionary<int, Customer> m_custJobKeyToCustomerObjectHash;
        /// <summary>
        /// New customer ID to Customer, published under "Customer" in EntityKeyBalances. Its Add
        /// throws if an ID repeats, so IDs must already be unique.
        /// </summary>
        Dictionary<string, Customer> m_customerIDToCustomerHash;

        /// <summary>
        /// New customer ID to its source row, compared ignoring case, so "SMITH" and "smith"
        /// collide and one gets a suffix.
        /// </summary>
        static SortedList s_customerIDSortedList;
        /// <summary>
        /// New job ID to its source row, also compared ignoring case. It is scanned by Parent to
        /// tell whether a row has jobs under it.
        /// </summary>
        static SortedList s_jobIDSortedList;

        /// <summary>
        /// Row key to the trimmed original name. ProcessCustomers uses it to warn when an ID
        /// differs from the name.
        /// </summary>
        static Dictionary<int, string> s_CustomerKeyToOldCustomerIDHash;
        /// <summary>
        /// Row key to the trimmed original job name, used by ProcessSeparateJobs for the same
        /// warning.
        /// </summary>
        static Dictionary<int, string> s_JobKeyToOldJobIDHash;

        /// <summary>
        /// One counter is shared by customer and job suffixes and rises on every collision attempt.
        /// Suffix numbers therefore run across all names rather than restarting per name.
        /// </summary>
        static int s_IdCount = 1;

        /// <summary>
        /// Number of per-row passes when jobs are mapped (customers, separate jobs, customers with
        /// jobs). It scales the progress length.
        /// </summary>
        const int TABLEPASSCOUNT = 3;
        /// <summary>
        /// Index into the array GenerateUniqueIDs returns.
        /// </summary>
        const int CUSTOMER_ID_LIST = 0;
        const int JOB_ID_LIST = 1;

        /// <summary>
        /// Per-import collections start empty for each adapter instance, while the static ID state
        /// stays as the static constructor or InitializeStaticValues left it.
        /// </summary>
        public CustomerJobAdapter()
            : base()
        {
            m_jobList = new List<Job>();
            m_custList = new CustomerList();

            m_jobKeyHash = new Dictionary<int, int>();
            m_jobKeyToJobObjectHash = new Dictionary<int, Job>();
            m_custJobKeyToCustomerObjectHash = new Dictionary<int, Customer>();
            m_customerIDToCustomerHash = new Dictionary<string, Customer>();
        }

        /// <summary>
        /// Gives the first import in the process empty static lists. Later imports must call
        /// InitializeStaticValues themselves.
        /// </summary>
        static CustomerJobAdapter()
        {
            InitializeStaticValues();
        }

        public override string ProgressName
        {
            get
            {
                return ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.ProgressText");
            }
        }

        /// <summary>
        /// Built lazily once per instance from the base m_dependencies field and returned as the
        /// same list afterwards.
        /// </summary>
        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // The list names five entities, including CustomerJob itself.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.CustomerJob);
                    m_dependencies.Add(QuickBooksEntities.Employee);
                    m_dependencies.Add(QuickBooksEntities.CustomerType);
                    m_dependencies.Add(QuickBooksEntities.JobType);
                    m_dependencies.Add(QuickBooksEntities.PaymentTerms);
                }
                return m_dependencies;
            }
        }

        #region IEntityImporter Members

        /// <summary>
        /// There are three different methods to import customers and jobs.  They are:
        ///     1 -- Jobs and Customers as a single list.  In this case, all the customers contain their jobs.
        ///     2 -- Jobs are separated.  In this case, All the records which are flagged 'Job' will be put in
        ///         the Jobs list and the other records will be put in the Customers list.
        ///     3 -- Jobs are mapped individually, like Location and Departments.
        /// </summary>
        public override void ImportRecords(DataSet customerJobDataset, params DataTable[] associatedData)
        {
            // The cast throws InvalidCastException unless the caller passes a CustomerJobDataSet.
            CustomerJobDataSet.CustomerJobDataTable customerJobTable = ((CustomerJobDataSet)customerJobDataset).CustomerJob;

            // Each pass calls InProgress once per row. Without job mapping only the customer pass
            // runs, so one row count is enough.
            int progressLength = customerJobTable.Rows.Count;

            if (QuickBooksConversionParameters.Instance.MapJobs)
            {
                progressLength *= TABLEPASSCOUNT;
            }

            // associatedData is indexed later as [1] customer types, [2] job types and [3] payment
            // terms, so callers must supply at least four tables in that order.
            StartProgress(progressLength);

            //Generate unique IDS for customers and jobs.
            SortedList[] uniqueIDLists = GenerateUniqueIDs(customerJobTable);

            // Any exception escaping the passes is logged as fatal and swallowed, so
            // CompleteProgress still runs. Anything registered before the failure stays
            // registered.
            try
            {
                // The customer pass must finish first, because both job passes look up customers
                // for their record numbers.
                ProcessCustomers(customerJobTable, associatedData, uniqueIDLists[CUSTOMER_ID_LIST]);

                // Lengths are clipped before the list save so that over-long values do not fail
                // it.
                foreach (Customer customer in m_custList)
                {
                    TruncateStringProperties(customer);
                }
                // Saving before the job passes is needed because jobs copy customer.RecordNumber.
                // Record numbers read before a save may not be final.
                m_custList.Save();
                // These Add calls throw if the keys already exist in the base dictionaries, which
                // the outer catch would log.
                EntityListHash.Add("Customer", m_custList);
                EntityKeyMappings.Add("Customer", m_custJobKeyToCustomerObjectHash);
                EntityKeyBalances.Add("Customer", m_customerIDToCustomerHash);

                if (QuickBooksConversionParameters.Instance.MapJobs)
                {
                    // Writes each job ID back onto its row's Name, which SetJobData uses as
                    // Job.ID. This also covers rows renamed in an earlier GenerateUniqueIDs call.
                    foreach (string jobID in uniqueIDLists[JOB_ID_LIST].Keys)
                    {
                        ((CustomerJobDataSet.CustomerJobRow)uniqueIDLists[JOB_ID_LIST][jobID]).Name = jobID;
                    }

                    // Separate jobs run before customers-with-jobs. That pass rewrites each nested
                    // job row's Parent to the root customer key, which the later has-jobs check
                    // relies on.
                    ProcessSeparateJobs(customerJobTable, associatedData);
                    ProcessCustomersWithJobs(customerJobTable, associatedData);

                    // Jobs are saved one at a time, so one failing job is logged with its ID and
                    // the rest are still saved.
                    foreach (Job j in m_jobList)
                    {
                        try
                        {
                            TruncateStringProperties(j);
                            j.Save();
                        }
                        catch (Exception ex)
                        {
                            QuickBooksConversionLogFile.Instance.FatalFormat(
                                LogCategory.Import,
                                ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.SingleJob.LogErrorText"),
                                j.ID,
                                ex.Message);
                        }
                    }
                }

                // Registered even when MapJobs is off, in which case the list and mapping are
                // empty.
                EntityListHash.Add("Job", m_jobList);
                EntityKeyMappings.Add("Job", m_jobKeyToJobObjectHash);
            }
            catch (Exception ex)
            {
                QuickBooksConversionLogFile.Instance.FatalFormat(
                    LogCategory.Import,
                    ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.AllCustomerJob.LogErrorText"),
                    ex.Message);
            }

            // Reached after success or after a logged failure, because the catch above does not
            // rethrow.
            CompleteProgress();
        }

        #endregion

        /// <summary>
        /// Clears both ID lists, both original-name maps and the suffix counter. Without this a
        /// later import reuses the previous IDs and does not regenerate them.
        /// </summary>
        public static void InitializeStaticValues()
        {
            s_jobIDSortedList = new SortedList(StringComparer.OrdinalIgnoreCase);
            s_customerIDSortedList = new SortedList(StringComparer.OrdinalIgnoreCase);
            s_JobKeyToOldJobIDHash = new Dictionary<int, string>();
            s_CustomerKeyToOldCustomerIDHash = new Dictionary<int, string>();
            // Restarting at 1 makes the suffixes of a new import start from 1 again.
            s_IdCount = 1;//Reset the counter for consecutive runs
        }

        /// <summary>
        /// This method goes through the Customer Jobs and figures out a unique ID for a Customer or Job based
        /// on the your record input.
        /// </summary>
        public SortedList[] GenerateUniqueIDs(DataTable customerJobData)
        {
            // IDs are generated only while both static lists are empty. Otherwise the existing
            // lists are returned unchanged and m_jobKeyHash of this instance stays empty.
            if (s_customerIDSortedList.Count == 0 && s_jobIDSortedList.Count == 0)
            {
                {
                    // store all your key's in the sorted list so that they can be matched upon later
                    foreach (CustomerJobDataSet.CustomerJobRow customerJobRow in customerJobData.Rows)
                    {
                        // The first pass handles top-level rows, which become customers.
                        if (customerJobRow.Parent == 0)
                        {
                            // Add throws if two rows share a Key, which would abort the whole
                            // generation.
                            s_CustomerKeyToOldCustomerIDHash.Add(customerJobRow.Key, customerJobRow.Name.Trim());

                            // The base ID is the cleaned name cut to 20 characters and trimmed.
                            // For example, "  Acme Corp  " becomes "Acme Corp".
                            string baseID = (StringUtilities.Head(RemoveInvalidCharacter(customerJobRow.Name.Trim()), 20)).Trim();
                            // A name that cleans down to nothing falls back to a fixed base. The
                            // loop below never accepts that bare base, so such rows always get a
                            // suffixed form.
                            if (baseID.Equals(string.Empty))
                            {
                                baseID = "QBConverted";
                            }
                            string candidateID = baseID;
                            // Loops until an unused ID is found. With two customers named "Acme",
                            // the second collides and takes AddSuffix("Acme", "-", s_IdCount, 20),
                            // then the counter moves on.
                            while (s_customerIDSortedList.ContainsKey(candidateID) || candidateID.Equals("QBConverted"))
                            {
                                candidateID = StringUtilities.AddSuffix(baseID, "-", s_IdCount, 20);
                                s_IdCount++;
                            }
                            // The customer list maps ID to row. SetCustomerData later finds the ID
                            // by locating this exact row object.
                            s_customerIDSortedList.Add((baseID = candidateID), customerJobRow);
                        }
                    }

                    // The second pass handles nested rows that become jobs. It has no empty-name
                    // fallback, unlike customers.
                    foreach (CustomerJobDataSet.CustomerJobRow customerJobRow in customerJobData.Rows)
                    {
                        if (customerJobRow.Parent != 0 && customerJobRow.NestLevel != 0)
                        {
                            // The original name is stored before Name is overwritten, so a renamed
                            // job can be logged.
                            s_JobKeyToOldJobIDHash.Add(customerJobRow.Key, customerJobRow.Name.Trim());

                            string baseID = (StringUtilities.Head(RemoveInvalidCharacter(customerJobRow.Name.Trim()), 20)).Trim();
                            string candidateID = baseID;

                            // Job IDs are unique only among jobs, so a job may share an ID with a
                            // customer.
                            while (s_jobIDSortedList.ContainsKey(candidateID))
                            {
                                candidateID = StringUtilities.AddSuffix(baseID, "-", s_IdCount, 20);
                                s_IdCount++;
                            }
                            // Note: We are overwriting the Job ID on our local copy here.
                            customerJobRow.Name = candidateID;
                            // The row object becomes the value, so later scans by Parent read the
                            // row's current Parent.
                            s_jobIDSortedList.Add(candidateID, customerJobRow);
                            // Marks the row as a job so the third pass does not give it a second
                            // ID.
                            m_jobKeyHash.Add(customerJobRow.Key, customerJobRow.Key);
                        }
                    }

                    // Any jobs that have estimates will show up as jobs, so we need to
                    // re-generate job ids for them here, before we import the jobs.
                    // Determine if any Job has values in the following properties or not.
                    // If NOT - then its Job information and not the Job for the selected Customer.
                    DateTime emptyDate = DateTime.MinValue;
                    // The third pass gives top-level rows that carry their own job data a job ID
                    // too, so they can be imported as jobs under themselves.
                    foreach (CustomerJobDataSet.CustomerJobRow jobRow in customerJobData.Rows)
                    {
                        // The job-data test must stay in step with the one in
                        // ProcessCustomersWithJobs, which decides whether these rows actually
                        // become jobs.
                        if (jobRow.Parent == 0)
                        {
                            // A row counts as having job data when any of description, status or
                            // the three dates is set. All empty (with MinValue dates) means plain
                            // customer data.
                            if (!(jobRow.JobDescription == string.Empty &&
                                  jobRow.JobStatus == string.Empty &&
                                  jobRow.JobStart == emptyDate &&
                                  jobRow.JobProjectedEnd == emptyDate &&
                                  jobRow.JobActualEnd == emptyDate))
                            {
                                // Skips rows already given a job ID by the second pass.
                                if (!m_jobKeyHash.ContainsKey(jobRow.Key))
                                {
                                    // A top-level row with direct child jobs is skipped. At this
                                    // point Parent still holds the immediate parent, not the root.
                                    bool hasSubJobs = false;
                                    for (int idx = 0; idx < s_jobIDSortedList.Count; idx++)
                                    {
                                        // A linear scan over all job rows for each candidate, so
                                        // the cost grows with rows times jobs.
                                        if (((CustomerJobDataSet.CustomerJobRow)s_jobIDSortedList.GetByIndex(idx)).Parent == jobRow.Key)
                                        {
                                            hasSubJobs = true;
                                            break;
                                        }
                                    }

                                    // Renaming Name does not change the customer ID, which comes
                                    // from the sorted-list key. SetCustomerData's company-name
                                    // fallback and error messages do read the new Name.
                                    if (!hasSubJobs)
                                    {
                                        string baseID = (StringUtilities.Head(RemoveInvalidCharacter(jobRow.Name.Trim()), 20)).Trim();
                                        string candidateID = baseID;

                                        while (s_jobIDSortedList.ContainsKey(candidateID))
                                        {
                                            candidateID = StringUtilities.AddSuffix(baseID, "-", s_IdCount, 20);
                                            s_IdCount++;
                                        }
                                        // Note: We are overwriting the Job ID on our local copy here.
                                        jobRow.Name = candidateID;
                                        // These rows are not recorded in s_JobKeyToOldJobIDHash,
                                        // so no rename warning is logged for them.
                                        s_jobIDSortedList.Add(candidateID, jobRow);
                                        // Marks the row as carrying a job, matching the keys the
                                        // second pass added.
                                        m_jobKeyHash.Add(jobRow.Key, jobRow.Key);
                                    }
                                }
                            }
                        }
                    }
                }
            } // End if

            // Ordered to match CUSTOMER_ID_LIST and JOB_ID_LIST.
            return new SortedList[] { s_customerIDSortedList, s_jobIDSortedList };
        }

        /// <summary>
        /// custHash must be the customer list built from this same table, because rows are matched
        /// by object. Non-customer rows still create and discard a Customer object.
        /// </summary>
        void ProcessCustomers(CustomerJobDataSet.CustomerJobDataTable customerJobTable, DataTable[] associatedData, SortedList custHash)
        {
            string customerIdModifiedText = ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.CustomerIDModified.LogInfoText");

            // One InProgress call per row, success or failure, keeps progress in step with the
            // progressLength set in ImportRecords.
            foreach (CustomerJobDataSet.CustomerJobRow customerJobRow in customerJobTable.Rows)
            {
                try
                {
                    Customer customer = new Customer();
                    customer.SkipPropertyLevelValidation = true;
                    customer.LoadDefaults();

                    // Only top-level rows become customers. Job rows fall through and just advance
                    // the progress.
                    if (customerJobRow.Parent == 0)
                    {
                        SetCustomerData(customerJobRow, customer, associatedData, custHash);
                        m_custList.Add(customer);
                        m_custJobKeyToCustomerObjectHash.Add(customerJobRow.Key, customer);
                        // IDs are case-insensitively unique in the sorted list, so this
                        // case-sensitive dictionary gets no duplicates from that source.
                        m_customerIDToCustomerHash.Add(customer.ID, customer);

                        string oldId;

                        // Check if customer's ID was changed in the import process.
                        if (s_CustomerKeyToOldCustomerIDHash.TryGetValue(customerJobRow.Key, out oldId))
                        {
                            // A warning is logged when truncation, character removal or a suffix
                            // changed the ID. For example, name "Acme" imported as "Acme-3".
                            if (oldId != customer.ID)
                            {
                                string id_modified_message = String.Format(customerIdModifiedText, oldId, customer.ID);
                                QuickBooksConversionLogFile.Instance.WarnFormat(
                                    LogCategory.Import,
                                    id_modified_message);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // A failing row is logged with its Name and skipped. If the failure was after
                    // the list adds, the customer stays in the lists.
                    QuickBooksConversionLogFile.Instance.FatalFormat(
                        LogCategory.Import,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.SingleCustomer.LogErrorText"),
                        customerJobRow.Name,
                        ex.Message);
                }
                finally
                {
                    InProgress();
                }
            }
        }

        /// <summary>
        /// Creates a Job for every nested job row, linked to the record number of its top-level
        /// customer.
        /// </summary>
        void ProcessSeparateJobs(CustomerJobDataSet.CustomerJobDataTable customerJobTable, DataTable[] associatedData)
        {
            string jobIdModifiedText = ResourceManager.Instance.GetString("Conversion.QuickBooks.QuickBooksToZenvato.JobIDModified.LogInfoText");

            foreach (CustomerJobDataSet.CustomerJobRow customerJobRow in customerJobTable.Rows)
            {
                try
                {
                    // Uses the same job-row test as GenerateUniqueIDs, so every row here has an ID
                    // in the job list.
                    if (customerJobRow.Parent != 0 && customerJobRow.NestLevel != 0)
                    {
                        int recordNumber = 0;
                        // Climbs one level per iteration, NestLevel times, by rewriting the row's
                        // own Parent. For a NestLevel-2 job under job P under customer C: step 0
                        // finds P and sets Parent to C, step 1 finds C and takes its record
                        // number.
                        for (int level = 0; level < customerJobRow.NestLevel; level++)
                        {
                            //This instance represents the parent of the root customer
                            DataRow[] rows = customerJobTable.Select("Key = " + customerJobRow.Parent.ToString());
                            // Key is expected to be unique, so Select gives at most one row. The
                            // break below leaves only this inner loop, and later levels re-find
                            // the same customer.
                            for (int i = 0; i < rows.Length; i++)
                            {
                                CustomerJobDataSet.CustomerJobRow cjRow = (CustomerJobDataSet.CustomerJobRow)rows[i];

                                //Is the parent a customer or a Job?
                                if (cjRow.Parent == 0)
                                {
                                    // The parent is top-level, so its customer should have been
                                    // built by ProcessCustomers.
                                    int key = cjRow.Key;
                                    Customer customer = GetCustomerForKey(key);

                                    //First find the parent customer and get the customer number for it
                                    //This information will be used to create an accurate job structure in ZenvaTo
                                    if (customer != null)
                                    {
                                        recordNumber = customer.RecordNumber;
                                        break;
                                    }
                                    else
                                    {
                                        // When the customer was not built, for instance because
                                        // its row failed, the error is logged and the job is still
                                        // created with record number 0.
                                        QuickBooksConversionLogFile.Instance.ErrorFormat(
                                                LogCategory.Import,
                                                ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.CustomerNotFoundForJob.LogErrorText"),
                                                customerJobRow.Name);
                                    }
                                }
                                else
                                {
                                    //The parent is actually a job.  
                                    //Keep going up until we hit the root node

                                    customerJobRow.Parent = cjRow.Parent;
                                }

                            }
                        }

                        // Reached after the climb. Parent now holds the root customer key, which
                        // ProcessCustomersWithJobs uses to spot customers with jobs at any depth.
                        Job job = new Job();
                        job.SkipPropertyLevelValidation = true;
                        job.LoadDefaults();

                        // associatedData[2] is the job-type table. The job ID comes from the row
                        // Name set by GenerateUniqueIDs.
                        SetJobData(customerJobRow, job, recordNumber, associatedData[2]);
                        m_jobList.Add(job);
                        // Add throws on a repeated key. The catch below logs it, but the job has
                        // already been added to m_jobList.
                        m_jobKeyToJobObjectHash.Add(customerJobRow.Key, job);

                        string oldId;
                        // Check if job's ID was changed in the import process.
                        if (s_JobKeyToOldJobIDHash.TryGetValue(customerJobRow.Key, out oldId))
                        {
                            // A warning is logged when the imported job ID differs from the
                            // original trimmed name.
                            if (oldId != job.ID)
                            {
                                string id_modified_message = String.Format(jobIdModifiedText, oldId, job.ID);
                                QuickBooksConversionLogFile.Instance.WarnFormat(
                                    LogCategory.Import,
                                    id_modified_message);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged per row, and the finally still advances progress.
                    QuickBooksConversionLogFile.Instance.FatalFormat(
                        LogCategory.Import,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.SingleJob.LogErrorText"),
                        customerJobRow.Name,
                        ex.Message);
                }
                finally
                {
                    InProgress();
                }
            }
        }

        /// <summary>
        /// Turns top-level rows that carry job data but have no jobs under them into jobs of their
        /// own customer.
        /// </summary>
        void ProcessCustomersWithJobs(CustomerJobDataSet.CustomerJobDataTable customerJobTable, DataTable[] associatedData)
        {
            foreach (CustomerJobDataSet.CustomerJobRow customerJobRow in customerJobTable.Rows)
            {
                // Checked for every row, not just top-level ones. A matching row only advances the
                // progress.
                bool customerHasJobs = false;
                // Job rows' Parent was rewritten to the root customer key by ProcessSeparateJobs,
                // so this also catches customers whose jobs are nested deeper.
                for (int idx = 0; idx < s_jobIDSortedList.Count; idx++)
                {
                    if (((CustomerJobDataSet.CustomerJobRow)s_jobIDSortedList.GetByIndex(idx)).Parent == customerJobRow.Key)
                    {
                        customerHasJobs = true;
                        break;
                    }
                }

                if (customerHasJobs)
                {
                    InProgress();
                    continue;
                }

                int recordNumber = 0;
                // Record numbers are looked up early only for customers with a nonzero balance.
                // Zero-balance rows are looked up inside the job branch below.
                if (customerJobRow.Balance != decimal.Zero && customerJobRow.Parent == 0)
                {
                    Customer customer = GetCustomerForKey(customerJobRow.Key);

                    //First find the parent customer and get the customer number for it
                    //This information will be used to create an accurate job structure in ZenvaTo
                    if (customer != null)
                    {
                        recordNumber = customer.RecordNumber;
                    }
                    else
                    {
                        QuickBooksConversionLogFile.Instance.ErrorFormat(
                                LogCategory.Import,
                                ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.CustomerNotFoundForJob.LogErrorText"),
                                customerJobRow.Name);
                    }
                }

                // Determine if any customer has values in the following properties or not.  
                // If NOT - then its customer information and not the Job for the
                // selected customer.
                DateTime emptyDate = DateTime.MinValue;
                // Jobs come only from top-level rows, and only with the same job-data test
                // GenerateUniqueIDs used to give them job IDs.
                if (customerJobRow.Parent == 0)
                {
                    if (!(customerJobRow.JobDescription == string.Empty &&
                          customerJobRow.JobStatus == string.Empty &&
                          customerJobRow.JobStart == emptyDate &&
                          customerJobRow.JobProjectedEnd == emptyDate &&
                          customerJobRow.JobActualEnd == emptyDate))
                    {
                        // Guards against a second Job for a row already created as a separate job.
                        if (!m_jobKeyToJobObjectHash.ContainsKey(customerJobRow.Key))
                        {
                            try
                            {
                                Job job = new Job();
                                job.SkipPropertyLevelValidation = true;
                                job.LoadDefaults();

                                // Zero means the balance branch did not run or did not find a
                                // customer, so the lookup is tried once more. If it still fails
                                // the job keeps 0.
                                if (recordNumber == 0)
                                {
                                    Customer customer = GetCustomerForKey(customerJobRow.Key);
                                    //First find the parent customer and get the customer number for it
                                    //This information will be used to create an accurate job structure in ZenvaTo
                                    if (customer != null)
                                    {
                                        recordNumber = customer.RecordNumber;
                                    }

                                }
                                // SetJobData sets the same value again from its custRecordNumber
                                // argument.
                                job.CustomerRecordNumber = recordNumber;
                                // The job ID comes from the row Name, which GenerateUniqueIDs
                                // replaced with a job ID for these rows.
                                SetJobData(customerJobRow, job, recordNumber, associatedData[2]);
                                m_jobList.Add(job);
                                m_jobKeyToJobObjectHash.Add(customerJobRow.Key, job);
                            }
                            catch (Exception ex)
                            {
                                // Failures here are logged at debug level, unlike the fatal
                                // logging of the other passes.
                                QuickBooksConversionLogFile.Instance.DebugFormat(
                                    LogCategory.Import,
                                    ResourceManager.Instance.GetString("Conversion.QuickBooks.CustomerJob.SingleJob.LogErrorText"),
                                    customerJobRow.Name,
                                    ex.Message);
                            }
                        }
                    }
                }
                // Advances progress once for rows that were not skipped above.
                InProgress();
            }
        }

        /// <summary>
        /// Fills one customer from a top-level row. It throws if the row is not in custHash, and
        /// ProcessCustomers then logs the row and skips it.
        /// </summary>
        void SetCustomerData(CustomerJobDataSet.CustomerJobRow currentRow, Customer customer, DataTable[] associatedData, SortedList custHash)
        {
            // Find out the new ID as generated by this converter or the source application's ID (QuickBooks).
            int index = custHash.IndexOfValue(currentRow);
            // IndexOfValue compares by equality. DataRow does not override Equals, so the row must
            // be the very object stored by GenerateUniqueIDs.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("SetCustomerData(),CurrentRow", "Row is not in keyed list.");
            }
            // The ID is the sorted-list key, not the row Name, so later renames of the row do not
            // change it.
            string id = (string)custHash.GetKey(index);
            customer.ID = id;

            customer.FormDeliveryFlags = 0;//None.
            // Only the exact string "T" marks the customer inactive.
            customer.IsInactive = (currentRow.InActive == "T" ? true : false);

            //Create a contact for this customer.
            string _tempCompanyName = currentRow.CompanyName.Trim();
            // An empty company name falls back to the row Name, which the job ID pass may already
            // have rewritten.
            if (_tempCompanyName == string.Empty)
            {
                _tempCompanyName = currentRow.Name.Trim();
            }

            // The address name and the description take the same 39-character text.
            customer.Addresses.GetByTypeCode(CustomerAddressType.Customer).Name = StringUtilities.Head(_tempCompanyName, 39).Trim();
            customer.Description = StringUtilities.Head(_tempCompanyName, 39).Trim();	//For QB Jobs

            // After Clear the collection is expected empty, so a fresh primary contact is added.
            customer.Contacts.Clear();
            Contact primaryContact = null;
            if (customer.Contacts.Count == 0)
            {
                primaryContact = (Contact)customer.Contacts.AddNew();
            }
            else
            {
                primaryContact = customer.Contacts[0];
            }

            primaryContact.LoadDefaultValuesPrimaryContact();
            primaryContact.IsPrimaryContact = true;

            // The contact's company uses the raw company name, not the fallback above, so it can
            // be empty here.
            primaryContact.CompanyName = StringUtilities.Head(currentRow.CompanyName.Trim(), 39).Trim();
            // With no contact name and no company, the customer ID fills the company, so the
            // contact has some identifying name.
            if (currentRow.Contact.Trim() == string.Empty && primaryContact.CompanyName == string.Empty)
            {
                primaryContact.CompanyName = StringUtilities.Head(customer.ID, 39).Trim();
            }

            // The parsed name parts are cut to fixed lengths: prefix 4, first 15, initial 1, last
            // 20, suffix 4.
            if (currentRow.Contact.Trim() != string.Empty)
            {
                StandardNameParser snp = new StandardNameParser();
                snp.Parse(currentRow.Contact.Trim());
                primaryContact.Prefix = StringUtilities.Head(snp.Prefix, 4).Trim();
                primaryContact.FirstName = StringUtilities.Head(snp.FirstName, 15).Trim();
                primaryContact.MiddleInitial = StringUtilities.Head(snp.MiddleInitial, 1).Trim();
                primaryContact.LastName = StringUtilities.Head(snp.LastName, 20).Trim();
                primaryContact.Suffix = StringUtilities.Head(snp.Suffix, 4).Trim();
            }

            //Import the phone numbers.
            string _tempHomePhone = currentRow.Phone.Trim();
            // Dashes are removed only when a number is longer than 20 characters. For example, a
            // 22-character number with 4 dashes becomes 18 characters and is then kept whole by
            // the 20-character cut.
            string _tempOfficePhone = currentRow.Phone2.Trim();
            string _tempFaxPhone = currentRow.PhoneFax.Trim();

            //Eliminate the dashes (-) in case there are 20 characters already.
            _tempHomePhone = (_tempHomePhone.Length > 20) ? _tempHomePhone.Replace("-", string.Empty) : _tempHomePhone;
            _tempOfficePhone = (_tempOfficePhone.Length > 20) ? _tempOfficePhone.Replace("-", string.Empty) : _tempOfficePhone;
            _tempFaxPhone = (_tempFaxPhone.Length > 20) ? _tempFaxPhone.Replace("-", string.Empty) : _tempFaxPhone;

            //Just head to max. 20 characters for the customer phone info.
            customer.PhoneNumber = StringUtilities.Head(_tempHomePhone.Trim(), 20).Trim();
            // The same cleaned numbers go to both the customer and the primary contact.
            customer.PhoneNumber2 = StringUtilities.Head(_tempOfficePhone.Trim(), 20).Trim();
            customer.FaxNumber = StringUtilities.Head(_tempFaxPhone.Trim(), 20).Trim();

            //Head to max 20 for the contact phone numbers.
            primaryContact.Telephone1 = StringUtilities.Head(_tempHomePhone.Trim(), 20).Trim();
            primaryContact.Telephone2 = StringUtilities.Head(_tempOfficePhone.Trim(), 20).Trim();
            primaryContact.Fax = StringUtilities.Head(_tempFaxPhone.Trim(), 20).Trim();

            //Truncate the email address to 64 max. chars if necessary.
            string _tempEMail = currentRow.Email.Trim();
            // Emails over 64 characters are cut to 64 and trimmed; shorter ones are kept as
            // trimmed.
            if (_tempEMail.Length > 64)
            {
                _tempEMail = StringUtilities.Head(_tempEMail, 64).Trim();
            }
            customer.Email = _tempEMail;

            //Head to max. 20 chars for Resale number.
            customer.SalesTaxResaleNumber = StringUtilities.Head(currentRow.ReSaleNumber.Trim(), 20).Trim();

            // The bill-to lines fill the customer address that the primary contact also points to
            // below.
            SetAddresses(customer.Addresses.GetByTypeCode(CustomerAddressType.Customer).AddressData,
                currentRow.BillAddress1,
                currentRow.BillAddress2,
                currentRow.BillAddress3,
                currentRow.BillAddress4,
                currentRow.BillAddress5,
                currentRow.BillCity,
                currentRow.BillState,
                currentRow.BillPostalCode);

            // The contact shares the customer's address object, so the emptiness check below sees
            // the address just set.
            primaryContact.ContactAddress = customer.Addresses.GetByTypeCode(CustomerAddressType.Customer);

            // With no first address line, no company and no last name, the customer ID becomes the
            // company name.
            if ((customer.Addresses.GetByTypeCode(CustomerAddressType.Customer).AddressData.Address1 == string.Empty) &&
                primaryContact.CompanyName == string.Empty && primaryContact.LastName == string.Empty)
            {
                primaryContact.CompanyName = StringUtilities.Head(customer.ID, 39).Trim();
            }

            string _tempShipToAddress1 = StringUtilities.Head(currentRow.ShipmentAddress1.Trim(), 39).Trim();

            bool setShipTo = false;
            // Any non-empty ship-to field enables the ship-to address. Only the first line is
            // trimmed before the test.
            if (_tempShipToAddress1 != string.Empty ||
                currentRow.ShipmentAddress2 != string.Empty ||
                currentRow.ShipmentAddress3 != string.Empty ||
                currentRow.ShipmentCity != string.Empty ||
                currentRow.ShipmentState != string.Empty ||
                currentRow.ShipmentPostalCode != string.Empty)
            {
                setShipTo = true;
            }

            // The ship-to address name is its first line, cut to 39 characters.
            if (setShipTo)
            {
                customer.Addresses.GetByTypeCode(CustomerAddressType.ShipTo).Name = _tempShipToAddress1;

                SetAddresses(customer.Addresses.GetByTypeCode(CustomerAddressType.ShipTo).AddressData,
                    currentRow.ShipmentAddress1,
                    currentRow.ShipmentAddress2,
                    currentRow.ShipmentAddress3,
                    currentRow.ShipmentAddress4,
                    currentRow.ShipmentAddress5,
                    currentRow.ShipmentCity,
                    currentRow.ShipmentState,
                    currentRow.ShipmentPostalCode);
            }

            // setShipTo decides whether the ship-to address also gets the tax code.
            SetCustomerSalesTaxInfo(associatedData, currentRow, customer, setShipTo);

            // A zero SalesRepKey leaves the default rep. An unknown key yields 0.
            if (currentRow.SalesRepKey != 0)
            {
                customer.SalesRepRecordNumber = GetEmployeeRecordNumber(currentRow.SalesRepKey);
            }

            // associatedData[3] is the payment-terms table.
            SetTerms(associatedData[3], customer, currentRow.Terms, currentRow.CreditLimit);

            // associatedData[1] is the customer-type table. With no matching key the category
            // keeps its default.
            DataRow[] customerTypeRows = associatedData[1].Select("Key = " + currentRow.CustomerType.ToString());
            if (customerTypeRows.Length > 0)
            {
                CustomerTypeDataSet.CustomerTypeRow customerTypeRow = (CustomerTypeDataSet.CustomerTypeRow)customerTypeRows[0];
                customer.Category = StringUtilities.Head(customerTypeRow.Name.Trim(), 8).Trim();//Char Max=8
            }

            customer.OurAccount = StringUtilities.Head(currentRow.Account.Trim(), 25).Trim();//Char Max=25

            // The default income account is applied only when configured (nonzero) and resolved to
            // an Account.
            if (DefaultQBAccountNumbers.Instance.IncomeAccountNumber != 0)
            {
                Account account = GetAccountForKey(DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
                if (account != null)
                {
                    customer.UsualSalesAccount = account.GLAccountNumber;
                }
            }
            customer.DateAdded = QuickBooksConversionParameters.Instance.ConversionDate;

            // All five custom fields are cut to 40 characters.
            customer.CustomField1 = StringUtilities.Head(currentRow.CustomField1.Trim(), 40).Trim();
            customer.CustomField2 = StringUtilities.Head(currentRow.CustomField2.Trim(), 40).Trim();
            customer.CustomField3 = StringUtilities.Head(currentRow.CustomField3.Trim(), 40).Trim();
            customer.CustomField4 = StringUtilities.Head(currentRow.CustomField4.Trim(), 40).Trim();
            customer.CustomField5 = StringUtilities.Head(currentRow.CustomField5.Trim(), 40).Trim();

            customer.PriceLevel = 0;//Retail
            customer.CreditStatus = CustomerCreditStatus.OK;
            customer.ReplaceItemIDFormOpt = ItemIDReplacement.Disabled;
            // A zero balance is seeded per row key. Add throws if the key is already present.
            CustomerBalancesDictionary.Add(currentRow.Key, (decimal)0.0);

        }

        void SetCustomerSalesTaxInfo(DataTable[] associatedData, CustomerJobDataSet.CustomerJobRow currentRow, Customer customer, bool setShipTo)
        {
            // A zero TaxItem leaves the default tax codes.
            if (currentRow.TaxItem != 0)
            {
                // The "SalesTaxCode" mapping must already be registered. A missing mapping or key
                // throws, and the customer is skipped by the caller's catch.
                Dictionary<int, SalesTaxCode> salesTaxHash = (Dictionary<int, SalesTaxCode>)(EntityKeyMappings["SalesTaxCode"]);
                SalesTaxCode code = salesTaxHash[currentRow.TaxItem];
                customer.Addresses.GetByTypeCode(CustomerAddressType.Customer).SalesTaxCode = code.ID;
                if (setShipTo)
                {
                    customer.Addresses.GetByTypeCode(CustomerAddressType.ShipTo).SalesTaxCode = code.ID;
                }
            }
        }

        /// <summary>
        /// A customer keeps standard terms only when its credit limit is zero and no usable terms
        /// row applies.
        /// </summary>
        void SetTerms(DataTable paymentTermsTable, Customer customer, int terms, decimal creditLimit)
        {
            // For example, a limit of 500 with no matching terms row sets UseStandardTerms to
            // false on the default terms.
            bool useStandardTerms = (creditLimit == decimal.Zero);

            // A terms key with no row leaves PaymentTerms as loaded by the defaults.
            DataRow[] rows = paymentTermsTable.Select("Key = " + terms.ToString());
            if (rows.Length > 0)
            {
                PaymentTermsDataSet.PaymentTermsRow row = (PaymentTermsDataSet.PaymentTermsRow)rows[0];

                bool isDateDriven = (row.DateDriven == "T");
                bool setTerms = true;

                // Date-driven terms with a discount-before day are not copied, so the customer
                // keeps its default terms.
                if ((row.DateDriven == "T") && (row.DiscountBefore > 0))
                {
                    setTerms = false;
                }

                if (setTerms)
                {
                    useStandardTerms = false;

                    // The percent text loses "%" and is parsed by Convert.ToDecimal in the current
                    // culture; empty text means 0. For example, "2%" becomes 2.
                    string discountPercentString = row.DiscountPercent.Trim();
                    if (discountPercentString.Length > 0)
                    {
                        discountPercentString = discountPercentString.Replace("%", string.Empty);
                    }
                    else
                    {
                        discountPercentString = "0";
                    }

                    // Date-driven terms mark the due day as a day of the next month.
                    if (row.DateDriven == "T")
                    {
                        customer.IsDueOnDayOfNextMonth = true;
                    }

                    // The first value is DueBefore for date-driven terms and DueDays otherwise,
                    // cast to ushort. A "Net 30" row that is not date-driven gives 30.
                    Sage.Zenvato.DataAccess.PaymentTermsData paymentTerms = new Sage.Zenvato.DataAccess.PaymentTermsData(
                        (isDateDriven ? (ushort)row.DueBefore : (ushort)row.DueDays),
                        (ushort)row.DiscountDays,
                        Convert.ToDecimal(discountPercentString),
                        (decimal)0.0,
                        false,
                        false,
                        false,
                        isDateDriven,
                        false);

                    customer.PaymentTerms = paymentTerms;
                }
            }

            // The credit limit is set on whichever PaymentTerms object the customer now holds, new
            // or default.
            customer.UseStandardTerms = useStandardTerms;
            customer.PaymentTerms.CreditLimit = creditLimit;
        }

        /// <summary>
        /// Fills a Job from a row. It relies on the row Name already holding the unique job ID, and
        /// on custRecordNumber, which is 0 when no customer was found.
        /// </summary>
        void SetJobData(CustomerJobDataSet.CustomerJobRow currentRow, Job job, int custRecordNumber, DataTable jobTypeDataTable)
        {
            job.ID = currentRow.Name;

            job.Description = StringUtilities.Head(currentRow.JobDescription.Trim(), 30).Trim();

            // new DateTime(0) equals DateTime.MinValue, the empty value used by the job-data
            // tests.
            DateTime emptyDate = new DateTime(0);

            // An empty start date leaves the job with no start.
            if (currentRow.JobStart == emptyDate)
            {
                job.ActiveDates.From = null;
            }
            else
            {
                job.ActiveDates.From = currentRow.JobStart;
            }

            // QB stores a "closed" or inactive date on the Job.
            // Zenvato stores an Active To date, which makes the job inactive
            // if it's past the current date when the job is saved or the current date is
            // on load of the job.  
            DateTime jobTo = currentRow.JobActualEnd;
            // The actual end wins when set; year 1 means empty. Otherwise the projected end is
            // used, and with neither date the job has no end.
            if (jobTo.Year != 1)
            {
                job.ActiveDates.To = jobTo;
            }
            else if (currentRow.JobProjectedEnd != emptyDate)
            {
                job.ActiveDates.To = currentRow.JobProjectedEnd;
            }
            else
            {
                job.ActiveDates.To = null;
            }

            job.CustomerRecordNumber = custRecordNumber;

            // Notes are cut to 2000 characters.
            job.Note = StringUtilities.Head(currentRow.Notes.Trim(), 2000).Trim();
            job.IsInactive = (currentRow.InActive == "T" ? true : false);

            job.PONumber = string.Empty;

            // An unknown job-type key leaves Type at its default.
            DataRow[] jobTypeRows = jobTypeDataTable.Select("Key = " + currentRow.JobType.ToString());
            if (jobTypeRows.Length > 0)
            {
                JobTypeDataSet.JobTypeRow jobTypeRow = (JobTypeDataSet.JobTypeRow)jobTypeRows[0];
                job.Type = StringUtilities.Head(jobTypeRow.Name.Trim(), 8).Trim();//Char Max=8
            }

            // Copies columns CustomField1..CustomField5 into CustomFields[0..4], each cut to 40
            // characters.
            for (int fieldNumber = 1; fieldNumber <= 5; fieldNumber++)
            {
                string fieldName = "CustomField" + fieldNumber.ToString();
                job.CustomFields[fieldNumber - 1] = StringUtilities.Head(((DataRow)currentRow)[fieldName].ToString().Trim(), 40).Trim();
            }

            // A zero balance is seeded per job row key. Add throws on a repeat, which the calling
            // pass logs.
            JobBalancesDictionary.Add(currentRow.Key, (decimal)0.0);

        }

        /// <summary>
        /// Returns 0 when the employee key does not resolve.
        /// </summary>
        int GetEmployeeRecordNumber(int key)
        {
            int recordNumber = 0;
            Employee employee = GetEmployeeForKey(key);

            if (employee != null)
            {
                recordNumber = employee.RecordNumber;
            }
            return recordNumber;
        }

    }
}
