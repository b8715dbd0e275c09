using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees.T99Div;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.AufInterop
{
    /// <summary>
    /// Exports 1099-DIV payees. It works like the 1099-K exporter, but state records are RDS, an
    /// RDF record is added when the payee has a foreign country, and there are only two resolvers.
    /// </summary>
    public class T99DivEmployeeToAufExporter : PayeeToAufExporter<T99DivEmployee>
    {

        // Constructor
        public T99DivEmployeeToAufExporter(Payer payer, int filingYear) :
            base(payer, new PayeeToAufExportBindingsFileReader().Parse(Bratalin.NuForms.AufInterop.Properties.Resources.T99_DIV_IMPORT_2010_nuform_auf_export_bindings).ToList(), new List<IValueResolver<Entity, string>>
                {
                    new TinTypeCalculator(),
                    new FilingYearCalculator(filingYear)                    
                }, filingYear)
        { }

        // Constructor
        public T99DivEmployeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear) :
            base(payer, bindings, new List<IValueResolver<Entity, string>>
                {
                    new TinTypeCalculator(),
                    new FilingYearCalculator(filingYear)                    
                }, filingYear)
        { }

        // Prepare to export, result will be passed in later methods
        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            // Start up new export
            exportData = new PayeeToAufExportData();
            // The exportData made here carries the PIM ID counter through every payee, so PIM IDs
            // stay unique.
            result = new AufFile();

            // Add standard records from Payer
            _addStandardRecords(Payer, result, this.PayerBindings);
        }

        // Export PayeeItem to result
        protected override void ExportPayee(T99DivEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            // Add standard records from Payee
            _addStandardRecords(payee, result, this.PayeeBindings);

            // Add custom RDS records for payee's states
            _addStateRecords(payee, result, exportData);
           
            // A null or blank country gives no RDF record. The country is trimmed before it is
            // written.
            if(payee.DivForeignCountry != null && payee.DivForeignCountry.Trim() != "")
            {
                AufRecord rdf = this._createRdfRecord(payee.DivForeignCountry.Trim(), payee.DivForeignTaxPaid);
                result.Records.Add(rdf);
            }
        }

        // Finish the Export
        protected override void FinishExport(AufFile result)
        {
            // CMP records come first, then PIM, then the rest, and each group keeps the order it
            // was added in.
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
            // Bindings with the same record type fill one record. "PAY-1" and "PAY-2" give one PAY
            // record.
            foreach (PayeeToAufExportBinding bindingDef in bindingsToAdd)
            {
                // Get the value
                string auf_value = this._getAufValue(entity, bindingDef);

                // Add the value to the correct AUF Record
                string[] binding = bindingDef.BindTo.Split("-".ToCharArray());
                // A BindTo value with no dash throws IndexOutOfRangeException.
                string record_type = binding[0];
                string field_name = binding[1];

                // Find record...if not found, add new one
                AufRecord rec = recordsToAdd.Where(r => r.RecordType == record_type).SingleOrDefault();
                // A fresh list per call means each entity gets its own records, with at most one
                // of each type.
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



        // Add these custom RDS Payee State records into the result
        private void _addStateRecords(T99DivEmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            // For each state on item, generate a RDS record for that custodian state...skip states with no values in any field
            foreach (StateItem stateItem in payee.StateItems)
            {
                // A state with zero wages and zero withholding gives no RDS or PIM record.
                if (stateItem.Wages == 0 && stateItem.Withheld == 0)
                {
                    continue;
                }

                // No RDS Custodial records for TX, FL, WA, WY, NH, NV, SD, TN, and AK
                if (stateItem.StateCode == "AK") continue;
                // These state codes never get an RDS record or a PIM entry.
                if (stateItem.StateCode == "FL") continue;
                if (stateItem.StateCode == "NH") continue;
                if (stateItem.StateCode == "NV") continue;
                if (stateItem.StateCode == "SD") continue;
                if (stateItem.StateCode == "TN") continue;
                if (stateItem.StateCode == "TX") continue;
                if (stateItem.StateCode == "WA") continue;
                if (stateItem.StateCode == "WY") continue;


                // Single throws if there is not exactly one state withholding tax type for this
                // state.
                TaxTypeItem taxType = TaxTypes.Instance.Where(tt => tt.Category == "State" && tt.SubCategory == "Withholding" && tt.State == stateItem.StateCode).Single();
                // Payees in one state share one PIM record, keyed by tax type code.
                string pim_id = this._getPimId(result, taxType.TaxTypeCode.ToString(), "", stateItem.StateCode, stateItem.StateId, "", exportData);

                // Field 5 links this RDS record to its PIM record.
                AufRecord rds = this._createRdsRecord(stateItem.StateCode, stateItem.Wages, stateItem.Withheld, stateItem.StateId, pim_id);
                result.Records.Add(rds);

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
                // Lookup uses field 4 only, so a later payee with a different state ID for the
                // same tax type keeps the first payee's field 7.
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
                // This must be PIM before it is added, or later lookups will not find it.
                pimRecord.RecordType = "PIM";
                aufFile.Records.Add(pimRecord);
            }

            // The first ID issued is "2", since the counter starts at 1.
            return pimRecord["2"];
        }

        // Create a RDS record (Used for State Custodial data)
        private AufRecord _createRdsRecord(string stateCode, decimal wages, decimal withholding, string statenumber, string pimid)
        {
            // Amounts use decimal.ToString(), so they follow the current culture and the stored
            // scale.
            AufRecord record = new AufRecord
            {
                { "1"					, stateCode },
                { "2"			, statenumber },
                { "3"					, wages.ToString() },
                { "4"			, withholding.ToString() },
                { "5"					, pimid }
            };
            // The fields match RKS. Only the record type differs.
            record.RecordType = "RDS";
            return record;
        }

        // Create a RDF record (Used for Foreign Government data)
        private AufRecord _createRdfRecord(string countryOrPossession, decimal withholding)
        {
            // Field 2 is never set. An amount of 1234.5 becomes "1234.50", with no group
            // separator.
            AufRecord record = new AufRecord
            {
                { "1", countryOrPossession },
                { "3"          , String.Format("{0:F2}",withholding) },
            };
            record.RecordType = "RDF";
            return record;
        }



        // Return value of binded property
        private string _getAufValue(IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            // IGL bindings use the resolver with the empty name. Other bindings use the resolver
            // named by PropertyExpr.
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
                // An unmatched name gives an empty field. PSETYPECALC is not registered here, so a
                // binding that names it gives "".
                resolver = this.PropertyResolvers.Where(r => r.ResolverName == bindingDef.PropertyExpr).SingleOrDefault();
            }

            // Use results from resolver method
            if (resolver != null)
            {
                // The cast throws if dataSource is not an Entity.
                return resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
            }

            // No resolver
            return "";
        }

    }
}
