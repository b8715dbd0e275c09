using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees.T99K;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Interfaces.Payees;
namespace Bratalin.NuForms.AufInterop
{
    /// <summary>
    /// Exports 1099-K payees. Payer records are built once in PrepareForExport, then each payee
    /// adds its own records plus RKS state records, and FinishExport moves CMP and PIM records to
    /// the front.
    /// </summary>
    public class T99KEmployeeToAufExporter : PayeeToAufExporter<T99KEmployee>
    {

        // Constructor
        public T99KEmployeeToAufExporter(Payer payer, int filingYear) :
            base(payer, new PayeeToAufExportBindingsFileReader().Parse(Bratalin.NuForms.AufInterop.Properties.Resources.T99_K_IMPORT_2010_nuform_auf_export_bindings).ToList(), new List<IValueResolver<Entity, string>>
                {
                    new TinTypeCalculator(),
                    new FilingYearCalculator(filingYear),
                    new PSETypeCalculator(),
                    new TransactionTypeCalculator(),
                }, filingYear)
        { }

        // Constructor
        public T99KEmployeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear) :
            base(payer, bindings, new List<IValueResolver<Entity, string>>
                {
                    new TinTypeCalculator(),
                    new FilingYearCalculator(filingYear),
                    new PSETypeCalculator(),
                    new TransactionTypeCalculator(),
                }, filingYear)
        { }

        // Prepare to export, result will be passed in later methods
        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            // Start up new export
            exportData = new PayeeToAufExportData();
            // The exportData made here carries the PIM ID counter through every ExportPayee call,
            // so IDs stay unique across the whole file.
            result = new AufFile();

            // Add standard records from Payer
            _addStandardRecords(Payer, result, this.PayerBindings);
        }

        // Export PayeeItem to result
        protected override void ExportPayee(T99KEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            // Add standard records from Payee
            _addStandardRecords(payee, result, this.PayeeBindings);

            // Add custom RKS records for payee's states
            _addStateRecords(payee, result, exportData);
        }

        // Finish the Export
        protected override void FinishExport(AufFile result)
        {
            // Where keeps relative order, so records of each group stay in the order they were
            // added. Any record type other than CMP and PIM keeps its place after them.
            List<AufRecord> newRecs = new List<AufRecord>();

            // Reorder the records: CMP first, then PIM, then all others
            newRecs.AddRange(result.Records.Where(r => r.RecordType == "CMP"));
            newRecs.AddRange(result.Records.Where(r => r.RecordType == "PIM"));
            newRecs.AddRange(result.Records.Where(r => r.RecordType != "CMP" && r.RecordType != "PIM"));
            result.Records = newRecs;
        }

        /*
         * Private export methods
         */

        // Adds the standard AUF records (non PIM) to the AUF file result
        private void _addStandardRecords(Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
        {
            // Get the records to add via static bindings (Remove all bindings that have to do with PIM records)
            List<PayeeToAufExportBinding> bindingsToAdd = bindings.Where(b => string.IsNullOrEmpty(b.PimCode)).ToList();

            // For each of about property, add correct field to correct record
            List<AufRecord> recordsToAdd = new List<AufRecord>();
            // Bindings naming the same record type fill one shared record. Bindings "CMP-1" and
            // "CMP-2" give one CMP record with fields 1 and 2.
            foreach (PayeeToAufExportBinding bindingDef in bindingsToAdd)
            {
                // Get the value
                string auf_value = this._getAufValue(entity, bindingDef);

                // Add the value to the correct AUF Record
                string[] binding = bindingDef.BindTo.Split("-".ToCharArray());
                // BindTo must have the form "TYPE-FIELD". A value with no dash makes binding[1]
                // throw IndexOutOfRangeException.
                string record_type = binding[0];
                string field_name = binding[1];

                // Find record...if not found, add new one
                AufRecord rec = recordsToAdd.Where(r => r.RecordType == record_type).SingleOrDefault();
                // recordsToAdd holds at most one record per type, so SingleOrDefault cannot find
                // two. Each call starts a fresh list, so the payer and every payee get their own
                // records.
                if (rec == null)
                {
                    rec = new AufRecord { RecordType = record_type };
                    recordsToAdd.Add(rec);
                }

                // Set value
                rec[field_name] = auf_value;
            }

            // Add records to result
            result.Records.AddRange(recordsToAdd);
        }



        // Add these custom RKS Payee State records into the result
        private void _addStateRecords(T99KEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            // For each state on item, generate a RKS record for that custodian state...skip states with no values in any field
            foreach (StateItem stateItem in payee.StateItems)
            {
                // A state with zero wages and zero withholding gives no RKS record and no PIM
                // record.
                if (stateItem.Wages == 0 && stateItem.Withheld == 0)
                {
                    continue;
                }

                // 2010 AUF - No RKS Custodial records for TX, FL, WA, WY, NH, NV, SD, TN, and AK
                if (stateItem.StateCode == "AK") continue;
                // These state codes never get an RKS record or a PIM entry, whatever their
                // amounts.
                if (stateItem.StateCode == "FL") continue;
                if (stateItem.StateCode == "NH") continue;
                if (stateItem.StateCode == "NV") continue;
                if (stateItem.StateCode == "SD") continue;
                if (stateItem.StateCode == "TN") continue;
                if (stateItem.StateCode == "TX") continue;
                if (stateItem.StateCode == "WA") continue;
                if (stateItem.StateCode == "WY") continue;


                // Single throws if TaxTypes holds no state withholding type for this code, or more
                // than one, and that stops the export.
                TaxTypeItem taxType = TaxTypes.Instance.Where(tt => tt.Category == "State" && tt.SubCategory == "Withholding" && tt.State == stateItem.StateCode).Single();
                // Payees in the same state share one PIM record, keyed by tax type code, so the
                // RKS records point to the same PIM ID.
                string pim_id = this._getPimId(result, taxType.TaxTypeCode.ToString(), "", stateItem.StateCode, stateItem.StateId, "", exportData);

                // Field 5 links this RKS record to its PIM record through the PIM ID.
                AufRecord rks = this._createRksRecord(stateItem.StateCode, stateItem.Wages, stateItem.Withheld, stateItem.StateId, pim_id);
                result.Records.Add(rks);

            }
        }

        // Get a PIM ID (if the PIM id doesn't exist it adds the corresponding PIM record)
        private string _getPimId(AufFile aufFile, string taxTypeCode, string description, string state, string stateId, string localityTaxTypeCode, PayeeToAufExportData exportData)
        {
            // See if PIM record already exists with this taxTypeCode
            AufRecord pimRecord = aufFile.Records.Where(r => r.RecordType == "PIM" && r["4"] == taxTypeCode).SingleOrDefault(); ;

            // If not, create one with these properties
            if (pimRecord == null)
            {
                // The PIM record is keyed by field 4 only. If a later payee has a different state
                // ID for the same tax type, it reuses the first payee's record and field 7 keeps
                // the first state ID.
                pimRecord = new AufRecord
                {
                    { "1", description },   
                    { "3", description },   // description2 and description are the same 
                    { "4", taxTypeCode },
                    { "5", state},
                    { "6", localityTaxTypeCode},
                    { "2", exportData.GetNextPimId().ToString() },
                    { "7", stateId },
                };
                // RecordType is set after the initializer, and the lookup above matches on it, so
                // the record must be PIM before it is added to the file.
                pimRecord.RecordType = "PIM";
                aufFile.Records.Add(pimRecord);
            }

            // Field 2 holds the PIM ID as a string. The first ID issued is "2".
            return pimRecord["2"];
        }

        // Create a RKS record (Used for State Custodial data)
        private AufRecord _createRksRecord(string stateCode, decimal wages, decimal withholding, string statenumber, string pimid)
        {
            // Amounts use decimal.ToString(), so they follow the current culture and keep the
            // scale they were stored with.
            AufRecord record = new AufRecord
            {
                { "1"					, stateCode },
                { "2"			, statenumber },
                { "3"					, wages.ToString() },
                { "4"			, withholding.ToString() },
                { "5"					, pimid }
            };
            record.RecordType = "RKS";
            return record;
        }

        // Return value of binded property
        private string _getAufValue(IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            // IGL bindings always use the resolver with the empty name. Other bindings use the
            // resolver whose name equals PropertyExpr.
            IValueResolver<Entity, string> resolver = null;

            // If this is from the IGL (fixed) binding type
            if (bindingDef.BindingType == PayeeToAufBindingType.Property)
            {
                // Single throws unless exactly one resolver has the empty name. This class's
                // constructors do not add one.
                resolver = this.PropertyResolvers.Where(r => r.ResolverName == "").Single();
            }
            else // BOUND_METHOD or BOUND_PROPERTY explicit resolver
            {
                // If no resolver has this name, the field is written as "".
                resolver = this.PropertyResolvers.Where(r => r.ResolverName == bindingDef.PropertyExpr).SingleOrDefault();
            }

            // Use results from resolver method
            if (resolver != null)
            {
                // The cast throws InvalidCastException if dataSource is an IEntity that is not an
                // Entity.
                return resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
            }

            // No resolver
            return "";
        }

    }
}
