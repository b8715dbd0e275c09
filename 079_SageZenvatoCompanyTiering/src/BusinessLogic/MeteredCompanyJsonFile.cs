/*
 * Stores metered companies and one tiering plan together in a single JSON file under the data
 * path, with companies held in a dictionary keyed by ID. Every public method reads the whole file
 * through LoadAllInternal. Writes load the object, change one part of it and hand all of it to
 * UpdateJson. Failures are logged under the upgrade category, and callers get false or null
 * instead of an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.JsonSerialization;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.CompanyTiering.BusinessLogic
{
    public class MeteredCompanyJsonFile : IMeteredCompanyDataSource
    {
        private const string DATA_FILENAME = @"Intset.DAT";

        public MeteredCompany Load(Guid companyId)
        {
            MeteredCompany company = null;

            // TryGetValue leaves company null when the ID is absent, so a missing or unreadable
            // file also yields null.
            LoadAllInternal().Companies.TryGetValue(companyId, out company);

            return company;
        }

        public IList LoadAll(bool countOnly = false, object accessLevelFilter = null)
        {
            // Copies the dictionary values into a new list, so callers get the companies without
            // their keys.
            return LoadAllInternal(countOnly, accessLevelFilter).Companies.Values.ToList();
        }

        public bool Save(MeteredCompany company)
        {
            var success = true;

            try
            {
                // The whole file is reread and rewritten, so other companies and the stored plan
                // are kept, and an existing entry with the same ID is replaced.
                var json = LoadAllInternal();
                json.Companies[company.ID] = company;
                UpdateJson(json);
            }
            catch (Exception ex)
            {
                success = false;
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Upgrade, "Unexpected failure saving metered company:\n" + ex.ToString());
            }

            return success;
        }

        public bool DeleteAll()
        {
            var success = true;

            try
            {
                var json = LoadAllInternal();
                // Only the company dictionary is cleared, and the stored plan is written back
                // unchanged.
                json.Companies = new Dictionary<Guid, MeteredCompany>();
                UpdateJson(json);
            }
            catch(Exception ex)
            {
                success = false;
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Upgrade, "Unexpected failure deleting metered companies:\n" + ex.ToString());
            }

            return success;
        }

        public bool SavePlan(TieringPlan plan)
        {
            var success = true;

            try
            {
                var json = LoadAllInternal();
                // Replaces the single stored plan and keeps the saved companies.
                json.Plan = plan;
                UpdateJson(json);
            }
            catch (Exception ex)
            {
                success = false;
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Upgrade, "Unexpected failure saving plan:\n" + ex.ToString());
            }

            return success;
        }

        public TieringPlan LoadPlan()
        {
            TieringPlan plan = null;

            try
            {
                plan = LoadAllInternal().Plan;
            }
            catch (System.Exception ex)
            {
                var message = "Unexpected failure loading plan:\n" + ex.ToString();
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Upgrade, message);
            }

            return plan;
        }

        #region protected

        /// <summary>
        /// Returns an empty company set and a null plan when the file is missing, deserializes to
        /// null or fails to read, so callers never receive null data.
        /// </summary>
        protected MeteredCompanyJsonData LoadAllInternal(bool countOnly = false, object accessLevelFilter = null)
        {
            var data = new MeteredCompanyJsonData() { Companies = new Dictionary<Guid, MeteredCompany>(),
                                                      Plan = null };

            try
            {
                var json = JsonUtility.ReadFromJsonFile<MeteredCompanyJsonData>(DataFilePath);

                if (json != null)
                {
                    data = json;
                }
                // A filter must be an AccessLevel, and the company set is replaced by a new
                // dictionary holding only entries whose Status equals it.
                if (accessLevelFilter != null)
                {
                    data.Companies = (from x in data.Companies
                                      where x.Value.Status == (Sage.Zenvato.DataTypes.AccessLevel)accessLevelFilter
                                      select x).ToDictionary(x => x.Key, x => x.Value);
                }
            }
            catch (System.IO.FileNotFoundException) {} // no problem
            catch (Exception ex)
            {
                // A filter of another type throws here, and the data read so far is still returned
                // after logging.
                string message = "Unexpected failure loading metered companies:\n" + ex.ToString();
                ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Upgrade, message);
            }

            return data;
        }

        private void UpdateJson(MeteredCompanyJsonData json)
        {
            // Serializes the whole object over the file. Exceptions are not caught here but in the
            // public callers, which log them and return false.
            JsonUtility.WriteToJsonFile<MeteredCompanyJsonData>(DataFilePath, json, false);
            ZenvatoPaths.ToggleHiddenFlag(DataFilePath, false);
        }

        private string DataFilePath
        {
            get
            {
                return System.IO.Path.Combine(ZenvatoPaths.DataPath, DATA_FILENAME);
            }
        }

        #endregion
    }
}
