/*
 * Builds an AufFile from a payer and its T99IntEmployee payees by way of parsed field bindings.
 * PrepareForExport creates the exportData and result that ExportPayee and FinishExport then
 * receive, and writes the payer's bound records first. ExportPayee appends each payee's bound
 * records, an RIS record for each state item that is taxed, with a PIM record shared per tax type,
 * and an RIF record when a foreign country is given. FinishExport then moves CMP records to the
 * front and PIM records after them. PIM lookup searches result and takes ids from exportData, so
 * both must stay the instances made for the whole run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees.T99Int;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.AufInterop.Properties;

namespace Bratalin.NuForms.AufInterop
{
    public class T99IntEmployeeToAufExporter : PayeeToAufExporter<T99IntEmployee>
    {
        /// <summary>
        /// Parses the bindings from the embedded T99 INT bindings resource, and registers a
        /// TinTypeCalculator and a FilingYearCalculator built with the same filingYear as value
        /// resolvers.
        /// </summary>
        public T99IntEmployeeToAufExporter(Bratalin.NuForms.Payees.Payer payer, int filingYear) : 
            base(payer,
            new PayeeToAufExportBindingsFileReader().Parse(Resources.T99_INT_IMPORT_2010_nuform_auf_export_bindings).ToList(),
            new List<Interfaces.Payees.IValueResolver<Payees.Entity, string>>{ new TinTypeCalculator(), new FilingYearCalculator(filingYear)}, filingYear)
        {}
        
        /// <summary>
        /// Uses the caller's binding list in place of the resource; the resolver list matches the
        /// other constructor's.
        /// </summary>
        public T99IntEmployeeToAufExporter(Bratalin.NuForms.Payees.Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear) : 
            base(payer, bindings, new List<Interfaces.Payees.IValueResolver<Payees.Entity, string>>{ new TinTypeCalculator(), new FilingYearCalculator(filingYear) }, filingYear)
        { }

        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            exportData = new PayeeToAufExportData();
            result = new AufFile();
            // The payer's records use PayerBindings, not PayeeBindings, and enter result before
            // any payee's records.
            _addStandardRecords(Payer, result, PayerBindings);
        }

        protected override void ExportPayee(T99IntEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            // Each call builds new records, so every payee gets its own set, appended after those
            // of earlier payees.
            _addStandardRecords(payee, result, PayeeBindings);
            // This can also append a PIM record to result the first time a state's tax type is
            // met.
            _addStateRecords(payee, result, exportData);

            // A null, empty or whitespace-only country yields no RIF record; otherwise the country
            // is written trimmed, e.g. "  X " becomes "X".
            if (payee.IntForeignCountry != null && payee.IntForeignCountry.Trim() != "")
            {
                AufRecord rifRecord = this._createRifRecord(payee.IntForeignCountry.Trim(), payee.IntForeignTax);
                result.Records.Add(rifRecord);
            }
        }

        protected override void FinishExport(AufFile result)
        {
			var newRecords = new List<AufRecord>();
			// Where keeps source order, so each group stays in insertion order; records typed CMP,
			// X, PIM, RIS, PIM come out as CMP, PIM, PIM, X, RIS.
			newRecords.AddRange(result.Records.Where(r => r.RecordType == "CMP"));
			newRecords.AddRange(result.Records.Where(r => r.RecordType == "PIM"));
			newRecords.AddRange(result.Records.Where(r => r.RecordType != "CMP" && r.RecordType != "PIM"));
			result.Records = newRecords;
		}
        
        private void _addStandardRecords(Payees.Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
        {
            // Bindings that carry a PimCode are skipped; only a null or empty PimCode produces a
            // record here.
            var standardBindings = bindings.Where(b => string.IsNullOrEmpty(b.PimCode)).ToList();
            var recordsList = new List<AufRecord>();

            foreach (var binding in standardBindings)
            {
                var val = this._getAufValue(entity, binding);
                // BindTo has the form type-field, e.g. "CMP-3" gives type "CMP" and field "3";
                // text after a second dash is ignored, and a BindTo with no dash makes the [1]
                // index throw.
                var recordType = binding.BindTo.Split('-')[0];
                var fieldName = binding.BindTo.Split('-')[1];
                // recordsList is local to this call and holds at most one record per type, so
                // SingleOrDefault cannot throw and records from earlier calls are never reused.
                var rec = recordsList.Where(r => r.RecordType == recordType).SingleOrDefault();
                if (rec == null)
                {
                    rec = new AufRecord { RecordType = recordType };
                    recordsList.Add(rec);
                }
                rec[fieldName] = val;
            }
            // Records land in the order their type first appears among the bindings.
            result.Records.AddRange(recordsList);
        }

        private void _addStateRecords(T99IntEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var stateItem in payee.StateItems)
            {
                // An item with both Wages and Withheld at zero produces nothing, not even a PIM
                // record.
                if (stateItem.Wages != 0m || stateItem.Withheld != 0m)
                {
                    // The nine listed state codes never get an RIS or PIM record, whatever their
                    // amounts.
                    if (stateItem.StateCode != "AK" &&
                        stateItem.StateCode != "FL" &&
                        stateItem.StateCode != "NH" &&
                        stateItem.StateCode != "NV" &&
                        stateItem.StateCode != "SD" &&
                        stateItem.StateCode != "TN" &&
                        stateItem.StateCode != "TX" &&
                        stateItem.StateCode != "WA" &&
                        stateItem.StateCode != "WY")
                    {
                        // Single throws unless exactly one state withholding tax type exists for
                        // the code, which stops the export.
                        var taxType = TaxTypes.Instance.Where(tt => tt.Category == "State" && tt.SubCategory == "Withholding" && tt.State == stateItem.StateCode).Single();
                        // Description and locality code are passed empty, so PIM fields 1, 3 and 6
                        // hold empty strings.
                        var pimId = this._getPimId(result, taxType.TaxTypeCode.ToString(), "", stateItem.StateCode, stateItem.StateId, "", exportData);
                        var risRecord = this._createRisRecord(stateItem.StateCode, stateItem.Wages, stateItem.Withheld, stateItem.StateId, pimId);

                        result.Records.Add(risRecord);
                    }
                }
            }
        }

        private string _getPimId(AufFile aufFile, string taxTypeCode, string description, string state, string stateId, string localityTaxTypeCode, PayeeToAufExportData exportData)
        {
            // Searches all of result, including PIMs added for earlier payees, so one PIM per tax
            // type code is shared across the file; a second is never added, so SingleOrDefault
            // sees at most one.
            var pimRecord = aufFile.Records.Where(r => r.RecordType == "PIM" && r["4"] == taxTypeCode).SingleOrDefault();
            if (pimRecord == null)
            {
                // GetNextPimId is called only when a new PIM is made; field 7 keeps the stateId of
                // the first item for this tax type, and later items with another stateId reuse the
                // record unchanged.
                pimRecord = new AufRecord
                {
                    { "1", description },
                    { "3", description },
                    { "4", taxTypeCode },
                    { "5", state },
                    { "6", localityTaxTypeCode },
                    { "2", exportData.GetNextPimId().ToString() },
                    { "7", stateId }
                };
				pimRecord.RecordType = "PIM";
                aufFile.Records.Add(pimRecord);
            }

            return pimRecord["2"];
        }

        private AufRecord _createRisRecord(string stateCode, decimal wages, decimal withholding, string statenumber, string pimid)
        {
            // Amounts use decimal.ToString, which follows the current culture and keeps the
            // value's scale, e.g. 1234.5m gives "1234.5", unlike the fixed two decimals of the RIF
            // record.
            return new AufRecord
            {
                RecordType = "RIS",
                ["1"] = stateCode,
                ["2"] = statenumber,
                ["3"] = wages.ToString(),
                ["4"] = withholding.ToString(),
                ["5"] = pimid
            };
        }

        /// <summary>
        /// Field 2 is left unset; the tax is written with two decimals and no group separator,
        /// e.g. 1234.5 becomes "1234.50".
        /// </summary>
        private AufRecord _createRifRecord(string countryOrPossession, decimal withholding)
        {
            return new AufRecord
            {
                RecordType = "RIF",
                ["1"] = countryOrPossession,
                ["3"] = string.Format("{0:F2}", withholding)
            };
        }

        /// <summary>
        /// Property bindings use the resolver registered under an empty name, and Single throws if
        /// none or several exist; an explicit binding with no resolver by its expression yields "".
        /// </summary>
        private string _getAufValue(Interfaces.Payees.IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            Interfaces.Payees.IValueResolver<Payees.Entity, string> propResolver = null;
            if (bindingDef.BindingType == PayeeToAufBindingType.Property)
                propResolver = PropertyResolvers.Where(r => r.ResolverName == "").Single();
            else
                propResolver = PropertyResolvers.Where(r => r.ResolverName == bindingDef.PropertyExpr).SingleOrDefault();


            if (propResolver == null)
                return "";

            // The explicit cast throws if dataSource is an IEntity that is not an Entity;
            // PropertyExpr goes to the resolver as-is.
            return propResolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
        }
    }
}
