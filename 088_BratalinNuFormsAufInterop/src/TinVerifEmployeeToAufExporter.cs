/*
 * Builds an AufFile for TIN verification employees from binding definitions. The payer's bindings
 * produce records when export is prepared, and each payee's bindings add records for that
 * employee. The finish step moves every CMP record ahead of the rest. Bindings come from an
 * embedded resource or from a list the caller supplies, and _getAufValue picks the resolver that
 * produces each binding's value. Only bindings with an empty PimCode are written here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees.TinVerif;

namespace Bratalin.NuForms.AufInterop
{
    public class TinVerifEmployeeToAufExporter : PayeeToAufExporter<TinVerifEmployee>
    {
        /// <summary>
        /// Parses the bindings from the embedded resource and registers the TIN type and filing
        /// year resolvers; the second constructor takes the bindings list directly but registers
        /// the same two resolvers.
        /// </summary>
        public TinVerifEmployeeToAufExporter(Payer payer, int filingYear)
            : base(payer,
                   new PayeeToAufExportBindingsFileReader().Parse(Properties.Resources.TIN_VERIF_IMPORT_2010_nuform_auf_export_bindings).ToList(),
                   new List<IValueResolver<Entity, string>>()
                    {
                        new TinVerifTinTypeCalculator(),
                        new FilingYearCalculator(filingYear)
                    },
                    filingYear
                   ) { }


        public TinVerifEmployeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear)
            : base(payer,
                   bindings,
                   new List<IValueResolver<Entity, string>>()
                    {
                        new TinVerifTinTypeCalculator(),
                        new FilingYearCalculator(filingYear)
                    }, filingYear
                   ) { }


        #region PayeeToAufExporter Overrides

        /// <summary>
        /// Starts a new file that holds only the payer's records, which payee records are then
        /// appended to.
        /// </summary>
        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            exportData = new PayeeToAufExportData();
            result = new AufFile();

            _addStandardRecords(Payer, result, PayerBindings);
        }


        protected override void ExportPayee(TinVerifEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            _addStandardRecords(payee, result, PayeeBindings);
        }


        protected override void FinishExport(AufFile result)
        {
            List<AufRecord> newRecords = new List<AufRecord>();
            // Where keeps source order, so both groups keep their relative order; e.g. [A, CMP1,
            // B, CMP2] becomes [CMP1, CMP2, A, B].
            newRecords.AddRange(result.Records.Where(r => r.RecordType == "CMP"));
            newRecords.AddRange(result.Records.Where(r => r.RecordType != "CMP"));
            result.Records = newRecords;
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Each BindTo is split on '-', e.g. "CMP-4" gives record type CMP and field 4. BindTo must
        /// contain a '-' or indexing bindToParts[1] throws, and parts after the second are ignored.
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

                // Only one record per record type is kept within one call, so SingleOrDefault
                // finds it; a second binding to the same field overwrites the first value.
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
            // Records are appended only after every binding is processed, so an exception in a
            // resolver leaves result without any of this entity's records.
            result.Records.AddRange(aufRecords);
        }

        /// <summary>
        /// Return the value rendered from this for AUF export for this Entity
        /// </summary>
        private string _getAufValue(IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            IValueResolver<Entity, string> resolver = null;

            // Property bindings need exactly one resolver whose ResolverName is empty, or Single throws.
            // Other bindings use the resolver named by PropertyExpr and yield "" when none
            // matches.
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

            // The cast requires dataSource to be an Entity at run time; _addStandardRecords passes
            // either the Payer or a payee.
            return resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
        }

        #endregion Private Methods

    }
}
