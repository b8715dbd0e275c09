/*
 * Builds an AufFile from a payer and its T99NecEmployee payees by way of parsed field bindings.
 * PrepareForExport creates the exportData and result that the other hooks receive and writes the
 * payer's bound records. ExportPayee adds each payee's bound records and an RNS record per state
 * item with wages or withholding, referring to a PIM record made once per tax type code.
 * FinishExport puts CMP records first and PIM records second. PIM records are looked up in result
 * and numbered through exportData, so those instances must persist across all payees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees.T99Nec;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.AufInterop.Properties;

namespace Bratalin.NuForms.AufInterop
{
    public class T99NecEmployeeToAufExporter : PayeeToAufExporter<T99NecEmployee>
    {
        /// <summary>
        /// Bindings are parsed from the embedded T99 NEC bindings resource; both resolvers share
        /// filingYear.
        /// </summary>
        public T99NecEmployeeToAufExporter(Bratalin.NuForms.Payees.Payer payer, int filingYear) : 
            base(payer,
            new PayeeToAufExportBindingsFileReader().Parse(Resources.T99_NEC_IMPORT_2010_nuform_auf_export_bindings).ToList(),
            new List<Interfaces.Payees.IValueResolver<Payees.Entity, string>>{ new TinTypeCalculator(), new FilingYearCalculator(filingYear)}, filingYear)
        {}
        
        /// <summary>
        /// Uses the given binding list; the resolvers match the other constructor's.
        /// </summary>
        public T99NecEmployeeToAufExporter(Bratalin.NuForms.Payees.Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear) : 
            base(payer, bindings, new List<Interfaces.Payees.IValueResolver<Payees.Entity, string>>{ new TinTypeCalculator(), new FilingYearCalculator(filingYear) }, filingYear)
        { }

        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            exportData = new PayeeToAufExportData();
            result = new AufFile();
            // The payer's records precede every payee's and come from PayerBindings.
            _addStandardRecords(Payer, result, PayerBindings);
        }

        protected override void ExportPayee(T99NecEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            // Each payee gets new records built from PayeeBindings.
            _addStandardRecords(payee, result, PayeeBindings);
            _addStateRecords(payee, result, exportData);
        }

        protected override void FinishExport(AufFile result)
        {
			// Groups CMP, then PIM, then all other records, keeping insertion order within each
			// group.
			var newRecords = new List<AufRecord>();
			newRecords.AddRange(result.Records.Where(r => r.RecordType == "CMP"));
			newRecords.AddRange(result.Records.Where(r => r.RecordType == "PIM"));
			newRecords.AddRange(result.Records.Where(r => r.RecordType != "CMP" && r.RecordType != "PIM"));
			result.Records = newRecords;
		}
        
        private void _addStandardRecords(Payees.Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
        {
            // Bindings with a non-empty PimCode produce no field here.
            var standardBindings = bindings.Where(b => string.IsNullOrEmpty(b.PimCode)).ToList();
            var recordsList = new List<AufRecord>();

            foreach (var binding in standardBindings)
            {
                var val = this._getAufValue(entity, binding);
                // The part of BindTo before the first dash is the record type and the part after
                // it the field, e.g. "CMP-3"; with no dash the [1] index throws.
                var recordType = binding.BindTo.Split('-')[0];
                var fieldName = binding.BindTo.Split('-')[1];
                // One record per type lives in this local list, so bindings sharing a type fill
                // the same record.
                var rec = recordsList.Where(r => r.RecordType == recordType).SingleOrDefault();
                if (rec == null)
                {
                    rec = new AufRecord { RecordType = recordType };
                    recordsList.Add(rec);
                }
                rec[fieldName] = val;
            }
            result.Records.AddRange(recordsList);
        }

        private void _addStateRecords(T99NecEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var stateItem in payee.StateItems)
            {
                // Items with zero wages and zero withholding produce neither RNS nor PIM records.
                if (stateItem.Wages != 0m || stateItem.Withheld != 0m)
                {
                    // The nine listed codes are skipped whatever their amounts.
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
                        // Single throws if no tax type, or more than one, matches the state code.
                        var taxType = TaxTypes.Instance.Where(tt => tt.Category == "State" && tt.SubCategory == "Withholding" && tt.State == stateItem.StateCode).Single();
                        var pimId = this._getPimId(result, taxType.TaxTypeCode.ToString(), "", stateItem.StateCode, stateItem.StateId, "", exportData);
                        var rnsRecord = this._createRnsRecord(stateItem.StateCode, stateItem.Wages, stateItem.Withheld, stateItem.StateId, pimId);

                        result.Records.Add(rnsRecord);
                    }
                }
            }
        }

        private string _getPimId(AufFile aufFile, string taxTypeCode, string description, string state, string stateId, string localityTaxTypeCode, PayeeToAufExportData exportData)
        {
            // PIM records from earlier payees are found too, so each tax type code gets one PIM in
            // the file and SingleOrDefault never sees two.
            var pimRecord = aufFile.Records.Where(r => r.RecordType == "PIM" && r["4"] == taxTypeCode).SingleOrDefault();
            if (pimRecord == null)
            {
                // Only a new record draws an id from exportData; field 7 keeps the first stateId
                // seen for this tax type.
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

        private AufRecord _createRnsRecord(string stateCode, decimal wages, decimal withholding, string statenumber, string pimid)
        {
            // Field order differs from the RIS and RMS layouts: PIM id in 1, state code in 2,
            // withholding in 3, state id in 4 and wages in 5, amounts formatted by
            // decimal.ToString.
            return new AufRecord
            {
                RecordType = "RNS",
                ["2"] = stateCode,
                ["4"] = statenumber,
                ["5"] = wages.ToString(),
                ["3"] = withholding.ToString(),
                ["1"] = pimid
            };
        }

        /// <summary>
        /// Property bindings require exactly one resolver with an empty name; an explicit binding
        /// with no matching resolver yields "".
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

            // The cast throws for an IEntity that is not an Entity; PropertyExpr is passed through
            // unchanged.
            return propResolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
        }
    }
}
