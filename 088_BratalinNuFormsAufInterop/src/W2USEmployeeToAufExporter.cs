/*
 * Builds an AufFile for W-2 employees. The payer's non-PIM bindings produce records when export is
 * prepared. For each payee, standard bindings, PIM-coded bindings, box 12 and box 14 items, state
 * items and local items each add records, mostly ESI or ELI amount records that point at a PIM
 * record by its id. _getPimId finds or creates those PIM records in the same AufFile and draws new
 * ids from the PayeeToAufExportData passed into every step, so payees with the same tax type share
 * one PIM record. Finishing regroups the file into CMP records, then PIM records, then everything
 * else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees.W2US;

namespace Bratalin.NuForms.AufInterop
{
    public class W2USEmployeeToAufExporter : PayeeToAufExporter<W2USEmployee>
    {
        /// <summary>
        /// Parses the bindings from the embedded resource and registers the nonqualified plans and
        /// filing year resolvers; the second constructor takes the bindings list directly but
        /// registers the same two resolvers.
        /// </summary>
        public W2USEmployeeToAufExporter(Payer payer, int filingYear)
            : base(payer,
                   new PayeeToAufExportBindingsFileReader().Parse(Properties.Resources.W2_US_IMPORT_2010_nuform_auf_export_bindings).ToList(),
                   new List<IValueResolver<Entity, string>>()
                    {
                        new NonqualifiedPlansCalculator(),
                        new FilingYearCalculator(filingYear)
                    },
                    filingYear
                   ) { }


        public W2USEmployeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear)
            : base(payer,
                   bindings,
                   new List<IValueResolver<Entity, string>>()
                    {
                        new NonqualifiedPlansCalculator(),
                        new FilingYearCalculator(filingYear)
                    }, filingYear
                   ) { }


        #region PayeeToAufExporter Overrides

        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            exportData = new PayeeToAufExportData();
            result = new AufFile();

            _addStandardRecords(Payer, result, PayerBindings);
        }


        /// <summary>
        /// The order of these calls decides which item first creates each PIM record, and so which
        /// description, state and state id that shared PIM record keeps.
        /// </summary>
        protected override void ExportPayee(W2USEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            _addStandardRecords(payee, result, PayeeBindings);
            _addSimplePimRecords(payee, result, PayeeBindings, exportData);
            _addBox12Records(payee, result, exportData);
            _addBox14Records(payee, result, exportData);
            _addStateRecords(payee, result, exportData);
            _addLocalRecords(payee, result, exportData);
        }


        protected override void FinishExport(AufFile result)
        {
            List<AufRecord> newRecords = new List<AufRecord>();
            newRecords.AddRange(result.Records.Where(r => r.RecordType == "CMP"));
            // Each group keeps its original relative order, so PIM records stay in the order they
            // were created.
            newRecords.AddRange(result.Records.Where(r => r.RecordType == "PIM"));
            newRecords.AddRange(result.Records.Where(r => r.RecordType != "CMP" && r.RecordType != "PIM"));
            result.Records = newRecords;
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Splits each BindTo on '-' into record type and field id, keeps one record per type for
        /// this entity and appends them all after the loop; a BindTo without '-' throws.
        /// </summary>
        private void _addStandardRecords(Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
        {
            var standardBindings = bindings.Where(b => string.IsNullOrEmpty(b.PimCode)).ToList();
            var aufRecords = new List<AufRecord>();
            foreach (var binding in standardBindings)
            {
                string aufValue = _getAufValue(entity, binding);

                string[] bindToParts = binding.BindTo.Split("-".ToCharArray());

                string recordType = bindToParts[0];
                string fieldId = bindToParts[1];

                AufRecord aufRecord = aufRecords.Where(r => r.RecordType == recordType).SingleOrDefault();
                if (aufRecord == null)
                {
                    aufRecord = new AufRecord
                    {
                        RecordType = recordType
                    };
                    aufRecords.Add(aufRecord);
                }

                aufRecord[fieldId] = (aufValue);
            }
            result.Records.AddRange(aufRecords);
        }

        /// <summary>
        /// Handles bindings that carry a PimCode. The resolved value must parse as a non-zero
        /// decimal, so "", "abc" and "0.00" are skipped while "150.25" produces an ESI record. The
        /// PimCode serves as the PIM tax type code, with state "FE".
        /// </summary>
        private void _addSimplePimRecords(Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings, PayeeToAufExportData exportData)
        {
            var pimBindings = bindings.Where(b => !string.IsNullOrEmpty(b.PimCode)).ToList();

            foreach (var binding in pimBindings)
            {
                string aufValue = _getAufValue(entity, binding);

                decimal aufAmount = 0M;
                if (!decimal.TryParse(aufValue, out aufAmount) || aufAmount == 0)
                    continue;

                string pimId = _getPimId(result, binding.PimCode, "", "FE", "", "", exportData);

                AufRecord aufRecord = new AufRecord
                {
                    RecordType = "ESI"
                };
                aufRecord["3"] = pimId;
                // The resolved text is written as is, not reformatted with F2 as _createEsiRecord
                // does, so "150.5" stays "150.5".
                aufRecord["7"] = aufValue;
                aufRecord["1"] = "FE";
                // With FilingYear 2010 this gives "01/01/2010".
                aufRecord["2"] = "01/01/" + FilingYear.ToString();
                result.Records.Add(aufRecord);
            }
        }


        private void _addBox12Records(W2USEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var box12Item in payee.Box12Items)
            {
                // A zero amount creates neither an ESI record nor a PIM record.
                if (box12Item.Value == 0)
                    continue;

                // Single throws unless exactly one W2 Box12 tax type has this item's code as its
                // W2Name.
                TaxTypeItem taxType = TaxTypes.Instance
                    .Where(tt => tt.Category == "W2"
                        && tt.SubCategory == "Box12"
                        && tt.W2Name == box12Item.Code)
                    .Single();

                string pimId = _getPimId(result, taxType.TaxTypeCode.ToString(), "", "FE", "", "", exportData);

                // Box 12 amounts go in the withholding field with wages 0, under state code "FE".
                AufRecord aufRecord = _createEsiRecord(
                    "FE",
                    0,
                    box12Item.Value,
                    pimId);

                result.Records.Add(aufRecord);
            }
        }


        private void _addBox14Records(W2USEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var box14Item in payee.Box14Items)
            {
                if (box14Item.Value == 0)
                    continue;

                // A code with no matching Box14 tax type falls back to the Box14 entry whose
                // W2Name is empty.
                TaxTypeItem taxType = TaxTypes.Instance
                    .Where(tt => tt.Category == "W2" && tt.SubCategory == "Box14" && tt.W2Name == box14Item.Code)
                    .SingleOrDefault();
                if (taxType == null)
                    taxType = TaxTypes.Instance
                        .Where(tt => tt.Category == "W2" && tt.SubCategory == "Box14" && tt.W2Name == "")
                        .SingleOrDefault();

                // The item code becomes the PIM description, but _getPimId separates PIM records
                // by description only for codes 2000 and 3401; for any other code, items with
                // different codes reuse the first PIM record created for that tax type.
                string pimId = _getPimId(result, taxType.TaxTypeCode.ToString(), box14Item.Code, "FE", "", "", exportData);

                AufRecord aufRecord = _createEsiRecord(
                    "FE",
                    0,
                    box14Item.Value,
                     pimId);

                result.Records.Add(aufRecord);
            }
        }

        private void _addStateRecords(W2USEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            // Items whose state code is in this set are skipped even when they carry wages or
            // withholding.
            var uiOnlyStates = new HashSet<string> { "AK", "FL", "NH", "NV", "SD", "TN", "TX", "WA", "WY" };

            foreach (var stateItem in payee.StateItems)
            {
                // An item is kept when either amount is non-zero; e.g. wages 5000 with withholding
                // 0 still gets a record.
                if (stateItem.Wages == 0 && stateItem.Withheld == 0)
                    continue;

                if (uiOnlyStates.Contains(stateItem.StateCode))
                    continue;

                // Single throws unless exactly one State Withholding tax type exists for the state
                // code.
                TaxTypeItem taxType = TaxTypes.Instance
                    .Where(tt => tt.Category == "State" && tt.SubCategory == "Withholding" && tt.State == stateItem.StateCode)
                    .Single();

                // The state id goes to field 7 only when a new PIM record is created; an existing
                // PIM for the same tax type keeps its first state id.
                string pimId = _getPimId(result, taxType.TaxTypeCode.ToString(), "", stateItem.StateCode, stateItem.StateId, "", exportData);

                AufRecord aufRecord = _createEsiRecord(
                    stateItem.StateCode,
                    stateItem.Wages,
                    stateItem.Withheld,
                    pimId);

                result.Records.Add(aufRecord);
            }
        }

        private void _addLocalRecords(W2USEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var localItem in payee.LocalItems)
            {
                if (localItem.Wages == 0 && localItem.Withheld == 0)
                    continue;

                // Matches the item's TaxType text against each tax type code. When none matches,
                // code 2000 is used with the description "<LocalCode> Withholding", e.g. LocalCode
                // "X1" gives "X1 Withholding".
                TaxTypeItem taxType = TaxTypes.Instance.Where(tt => tt.TaxTypeCode.ToString() == localItem.TaxType).SingleOrDefault();
                string description = "";
                if (taxType == null)
                {
                    taxType = TaxTypes.Instance.Where(tt => tt.TaxTypeCode == 2000).SingleOrDefault();
                    description = localItem.LocalCode + " Withholding";
                }
                else if (localItem.TaxType == "2000")
                {
                    // A matched code 2000 uses the bare local code as description, so each
                    // locality under 2000 gets its own PIM record in _getPimId.
                    description = localItem.LocalCode;
                }
                else
                {
                    // Other matched codes use the tax type's name as the description.
                    description = taxType.Name;
                }

                // Maps the tax type's SubCategory to a locality letter; any SubCategory not listed
                // also gives "F".
                var subCategoryCrosswalk = new Dictionary<string, string>
                    {
                        {"City", "C"},
                        {"County", "D"},
                        {"School", "E"},
                        {"Other", "F"}
                    };
                string localityTaxTypeCode = "";
                if (subCategoryCrosswalk.ContainsKey(taxType.SubCategory))
                {
                    localityTaxTypeCode = subCategoryCrosswalk[taxType.SubCategory];
                }
                else
                {
                    localityTaxTypeCode = "F";
                }

                // Only the tax type with code 9999 named State Disability Insurance, for CA items,
                // is written as an ESI record under PIM tax type code "1095"; every other local
                // item becomes an ELI record under its own tax type code.
                if (taxType.TaxTypeCode == 9999 && taxType.Name == "State Disability Insurance" && localItem.StateCode == "CA")
                {
                    string pimId = _getPimId(result, "1095", description, localItem.StateCode, "", localityTaxTypeCode, exportData);

                    AufRecord aufRecord = _createEsiRecord(
                        localItem.StateCode,
                        localItem.Wages,
                        localItem.Withheld,
                        pimId);

                    result.Records.Add(aufRecord);
                }
                else
                {
                    string pimId = _getPimId(result, taxType.TaxTypeCode.ToString(), description, localItem.StateCode, "", localityTaxTypeCode, exportData);

                    AufRecord aufRecord = _createEliRecord(
                        localItem.StateCode,
                        localItem.Wages,
                        localItem.Withheld,
                        pimId);

                    result.Records.Add(aufRecord);
                }
            }
        }

        /// <summary>
        /// Builds an ESI record dated January 1 of FilingYear, with wages in field 5, withholding
        /// in field 7 and the PIM id in field 3.
        /// </summary>
        private AufRecord _createEsiRecord(string stateCode, decimal wages, decimal withholding, string pimId)
        {
            AufRecord aufRecord = new AufRecord
            {
                RecordType = "ESI"
            };
            aufRecord["1"] = stateCode;
            aufRecord["2"] = "01/01/" + FilingYear.ToString();
            // Wages and withholding both use F2 with no group separator. For 1234.5 this gives
            // "1234.50".
            aufRecord["5"] = string.Format("{0:F2}", wages);
            aufRecord["7"] = string.Format("{0:F2}", withholding);
            aufRecord["3"] = pimId;
            return aufRecord;
        }

        /// <summary>
        /// Uses the same field layout as _createEsiRecord; only the record type ELI differs.
        /// </summary>
        private AufRecord _createEliRecord(string stateCode, decimal wages, decimal withholding, string pimId)
        {
            AufRecord aufRecord = new AufRecord
            {
                RecordType = "ELI"
            };
            aufRecord["1"] = stateCode;
            aufRecord["2"] = "01/01/" + FilingYear.ToString();
            aufRecord["5"] = string.Format("{0:F2}", wages);
            aufRecord["7"] = string.Format("{0:F2}", withholding);
            aufRecord["3"] = pimId;
            return aufRecord;
        }

        /// <summary>
        /// Return the value rendered from this for AUF export for this Entity
        /// </summary>
        private string _getAufValue(IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            IValueResolver<Entity, string> resolver = null;

            // Property bindings need exactly one resolver with an empty ResolverName, or Single throws.
            // Otherwise an unmatched PropertyExpr yields "".
            if (bindingDef.BindingType == PayeeToAufBindingType.Property)
            {
                resolver = PropertyResolvers.Where(r => r.ResolverName == "").Single();
            }
            else
            {
                resolver = PropertyResolvers.Where(r => r.ResolverName == bindingDef.PropertyExpr).SingleOrDefault();
            }

            if (resolver == null)
                return "";

            // The cast requires dataSource to be an Entity at run time; the callers pass the Payer
            // or a payee.
            return resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
        }

        /// <summary>
        /// Finds or creates the PIM record for a tax type and returns its id from field 2. Codes
        /// 2000 and 3401 are keyed by code and description, so locals described "X1" and "X2" under
        /// 2000 get two PIM records. Every other code is keyed by code alone, so later calls reuse
        /// the first record whatever description, state or state id they pass.
        /// </summary>
        private string _getPimId(AufFile aufFile, string taxTypeCode, string description, string state, string stateId, string localityTaxTypeCode, PayeeToAufExportData exportData)
        {
            // Pipes are replaced with '/', so "A|B" is stored and matched as "A/B".
            description = description.Replace('|', '/');
            AufRecord pimRecord;
            if (taxTypeCode == "2000" || taxTypeCode == "3401")
            {
                // Field 1 holds the description for these two codes, since the fixed labels below
                // replace it only for other codes.
                pimRecord = aufFile.Records.Where(r => r.RecordType == "PIM" && r["4"] == taxTypeCode && r["1"] == description).SingleOrDefault();
            }
            else
            {
                pimRecord = aufFile.Records.Where(r => r.RecordType == "PIM" && r["4"] == taxTypeCode).SingleOrDefault();
            }

            if (pimRecord == null)
            {
                // New ids come from the exportData shared by the whole export, and the record is
                // added to aufFile so later lookups in this export find it.
                pimRecord = new AufRecord()
                {
                    {"1", description},
                    {"3", description},
                    {"4", taxTypeCode},
                    {"5", state},
                    {"6", localityTaxTypeCode},
                    {"2", exportData.GetNextPimId().ToString()},
                    {"7", stateId}
                };
                // For these four codes field 1 gets a fixed label while field 3 keeps the passed
                // description; their lookup ignores field 1, so reuse is unaffected.
                if (taxTypeCode == "3001")
                {
                    pimRecord["1"] = "Box 8 - Alloc Tips";
                }
                else if (taxTypeCode == "3101")
                {
                    pimRecord["1"] = "Box 10 - Dep Care";
                }
                else if (taxTypeCode == "3201")
                {
                    pimRecord["1"] = "Box 11 - Nonqualified Plan (N)";
                }
                else if (taxTypeCode == "3202")
                {
                    pimRecord["1"] = "Box 11 - 457 Plan (G)";
                }
                pimRecord.RecordType = "PIM";
                aufFile.Records.Add(pimRecord);
            }

            return pimRecord["2"];
        }

        #endregion Private Methods
    }
}
