/*
 * Turns payers and payees of two form types into AUF files made of typed records with numbered
 * fields. Each exporter writes the payer's records when an export starts and each payee's records
 * as that payee is exported, then reorders the file so CMP records come first. Field values come
 * from bindings. Each binding names a record type and a field, and its value comes from either the
 * empty-named property resolver or a named calculator. The T99R exporter also writes state and
 * local withholding records, links each one by id to a PIM record that it finds or creates in the
 * same file, and moves all PIM records ahead of the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.AufInterop.Properties;
using Bratalin.NuForms.Payees;
using Bratalin.NuForms.Payees.T99Patr;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees.T99R;
using System.Data.SQLite;

namespace Bratalin.NuForms.AufInterop
{
    #region T99Patr

    /// <summary>
    /// Writes payer and payee records purely from bindings; unlike the T99R exporter it adds no
    /// state, local or PIM records.
    /// </summary>
    public class T99PatrEmployeeToAufExporter : PayeeToAufExporter<T99PatrEmployee>
    {
        #region Constructors (1) 

        /// <summary>
        /// Reads the bindings from the embedded resource for this form; the only named resolver
        /// supplied is the filing-year calculator.
        /// </summary>
        public T99PatrEmployeeToAufExporter(Payer payer, int filingYear)
            : base(
                payer,
                new PayeeToAufExportBindingsFileReader().Parse(Resources.T99_PATR_IMPORT_2010_nuform_auf_export_bindings).ToList(),
                new List<IValueResolver<Entity, string>>
                                {
                                    new FilingYearCalculator(filingYear)
                                },
                                filingYear)
        { }

        /// <summary>
        /// Uses the same resolvers as the resource-based constructor but takes the bindings from
        /// the caller, so another layout can replace the embedded one.
        /// </summary>
        public T99PatrEmployeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear)
            : base(
                payer,
                bindings,
                new List<IValueResolver<Entity, string>>
                                {
                                    new FilingYearCalculator(filingYear)
                                },
                                filingYear)
        { }

        #endregion Constructors 

        #region Protected Methods (3) 

        /// <summary>
        /// Starts a fresh file and writes the payer's records first from PayerBindings; this
        /// exporter creates exportData but never reads it.
        /// </summary>
        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            exportData = new PayeeToAufExportData();
            result = new AufFile();
            _addStandardRecords(Payer, result, PayerBindings);
        }

        protected override void ExportPayee(T99PatrEmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            // Each payee gets its own records, at most one per record type in PayeeBindings,
            // appended after whatever result already holds.
            _addStandardRecords(payee, result, PayeeBindings);
        }

        protected override void FinishExport(AufFile result)
        {
            // Where keeps the original order inside each group, so CMP records move to the front
            // and the others keep their relative order, e.g. [A, CMP, B] becomes [CMP, A, B].
            var reordered = new List<AufRecord>();

            // Grant payer information is to come before any other element
            reordered.AddRange(result.Records.Where(r => r.RecordType == "CMP"));

            // The rest of the layout is up to you
            reordered.AddRange(result.Records.Where(r => r.RecordType != "CMP"));

            result.Records = reordered;
        }

        #endregion Protected Methods 

        #region Private Methods (2) 

        private void _addStandardRecords(Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
        {
            // Bindings that carry a PimCode are left out; only bindings with an empty or null
            // PimCode produce records here.
            var standardBindings = bindings.Where(b => string.IsNullOrEmpty(b.PimCode)).ToList();
            var newRecords = new List<AufRecord>();

            foreach (var binding in standardBindings)
            {
                var aufValue = _getAufValue(entity, binding);

                // BindTo is read as record type and field separated by a dash, e.g. "CMP-3" fills
                // field "3" of the CMP record; a value with no dash makes ar[1] throw, and any
                // text after a second dash is ignored.
                var ar = binding.BindTo.Split("-".ToCharArray());
                var recordType = ar[0];
                var field = ar[1];

                // Bindings that share a record type fill one record within this call, because a
                // record is only created when none of that type exists yet; SingleOrDefault
                // therefore never sees two matches.
                var record = newRecords.Where(r => r.RecordType == recordType).SingleOrDefault();
                if (record == null)
                {
                    record = new AufRecord
                    {
                        RecordType = recordType
                    };

                    newRecords.Add(record);
                }

                // If a later binding targets the same field, it overwrites the earlier value.
                record[field] = aufValue;
            }

            // Records are added to the file only after every binding has resolved, in the order
            // their types first appear in the bindings.
            result.Records.AddRange(newRecords);
        }

        private string _getAufValue(IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            IValueResolver<Entity, string> resolver = null;
            // Property bindings all go through the single resolver whose name is empty; Single
            // throws if there is none or more than one.
            if (bindingDef.BindingType == PayeeToAufBindingType.Property)
            {
                resolver = PropertyResolvers.Where(r => r.ResolverName == "").Single();
            }
            else
            {
                // Other bindings use the resolver whose name equals PropertyExpr, such as the
                // filing-year calculator.
                resolver = PropertyResolvers.Where(r => r.ResolverName == bindingDef.PropertyExpr).SingleOrDefault();
            }

            // An unknown resolver name yields an empty field rather than an error.
            if (resolver == null)
                return "";

            // The cast requires dataSource to be an Entity at runtime; PropertyExpr is passed on
            // so the resolver knows which property or calculation to produce.
            return resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);

        }

        #endregion Private Methods 
    }
    #endregion


    #region T99R

    /// <summary>
    /// Extends the standard record export with state (RRS) and local (RRL) withholding records,
    /// each carrying the id of a PIM record that describes its tax type.
    /// </summary>
    public class T99REmployeeToAufExporter : PayeeToAufExporter<T99REmployee>
    {
        #region Constructors (1) 

        /// <summary>
        /// Adds TinTypeCalculator beside the filing-year calculator, so calculator bindings can
        /// name either one.
        /// </summary>
        public T99REmployeeToAufExporter(Payer payer, int filingYear)
            : base(
                payer,
                new PayeeToAufExportBindingsFileReader().Parse(Resources.T99_R_IMPORT_2010_nuform_auf_export_bindings).ToList(),
                new List<IValueResolver<Entity, string>>
                                {
                                    // Property resolver for Tin_Type_Ind	        
									new TinTypeCalculator(),
                                    new FilingYearCalculator(filingYear)
                                },
                                filingYear)

        { }


        /// <summary>
        /// Takes the bindings from the caller but uses the same two resolvers as the resource-based
        /// constructor.
        /// </summary>
        public T99REmployeeToAufExporter(Payer payer, List<PayeeToAufExportBinding> bindings, int filingYear)
            : base(
                payer,
                bindings,
                new List<IValueResolver<Entity, string>>
                                {
                                    // Properety resolver for Tin_Type_Ind	        
									new TinTypeCalculator(),
                                    new FilingYearCalculator(filingYear)
                                },
                                filingYear)
        { }

        #endregion Constructors 

        #region Protected Methods (3) 

        /// <summary>
        /// The exportData created here is what _getPimId draws new PIM ids from.
        /// </summary>
        protected override void PrepareForExport(out PayeeToAufExportData exportData, out AufFile result)
        {
            exportData = new PayeeToAufExportData();
            result = new AufFile();

            // Create grant level records
            _addStandardRecords(Payer, result, PayerBindings);
        }

        protected override void ExportPayee(T99REmployee payee, PayeeToAufExportData exportData, AufFile result)
        {
            // Add standard records

            _addStandardRecords(payee, result, PayeeBindings);

            // Add state and local records
            _addStateRecords(payee, result, exportData);
            // State records are written before local ones, so a payee's state PIMs enter the file
            // before its local PIMs.
            _addLocalRecords(payee, result, exportData);
        }

        protected override void FinishExport(AufFile result)
        {
            // Works in three passes: CMP records first, then every PIM, including those created
            // between payee records during export, then all the rest in their original order.
            var reordered = new List<AufRecord>();

            // Grant payer information is to come before any other element
            reordered.AddRange(result.Records.Where(r => r.RecordType == "CMP"));

            // State Detail record should lead employee state and local juristictions
            reordered.AddRange(result.Records.Where(r => r.RecordType == "PIM"));

            // The rest of the layout is up to you
            reordered.AddRange(result.Records.Where(r => r.RecordType != "CMP" && r.RecordType != "PIM"));

            result.Records = reordered;
        }

        #endregion Protected Methods 

        #region Private Methods (8) 

        private void _addStandardRecords(Entity entity, AufFile result, List<PayeeToAufExportBinding> bindings)
        {
            var standardBindings = bindings.Where(b => string.IsNullOrEmpty(b.PimCode)).ToList();
            var newRecords = new List<AufRecord>();

            foreach (var binding in standardBindings)
            {
                var aufValue = _getAufValue(entity, binding);

                var ar = binding.BindTo.Split("-".ToCharArray());
                var recordType = ar[0];
                var field = ar[1];

                var record = newRecords.Where(r => r.RecordType == recordType).SingleOrDefault();
                if (record == null)
                {
                    record = new AufRecord
                    {
                        RecordType = recordType
                    };

                    newRecords.Add(record);
                }
                record[field] = aufValue;
            }

            result.Records.AddRange(newRecords);
        }

        /// <summary>
        /// Writes one RRS record per qualifying state item and links it to the PIM of its state
        /// withholding tax type; items whose tax type codes match share that PIM.
        /// </summary>
        private void _addStateRecords(T99REmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var stateItem in payee.StateItems)
            {
                // An item is skipped only when both wages and withholding are zero; a nonzero
                // value in either one writes a record.
                if (stateItem.Wages != 0 || stateItem.Withheld != 0)
                {
                    // These nine state codes never produce a PIM or RRS record, whatever the
                    // amounts. For every other code, Single below needs exactly one
                    // State/Withholding tax type for the state and throws if it finds none or
                    // several.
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
                        // Need to find Tax Type (w2Name) that corresponds with state code.
                        // If it doesn't exist, exclude, throw exception, issue unknown message
                        var requestedTaxType = TaxTypes.Instance.Where(tt => tt.Category == "State"
                                                                             && tt.SubCategory == "Withholding"
                                                                             && tt.State == stateItem.StateCode).Single();

                        // Helper method to find or create the PIM
                        var pimId = _getPimId(result, requestedTaxType.TaxTypeCode.ToString(), "", stateItem.StateCode,
                                              stateItem.StateId, "", exportData);

                        // Manually create the state/withholding RRS record
                        var newRecord = _createRrsRecord(stateItem.StateCode, stateItem.Wages, stateItem.Withheld,
                                                         stateItem.StateId, pimId);

                        // Append record to result
                        result.Records.Add(newRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one RRL record per local item with a nonzero amount. The tax type is looked up by
        /// W2Name and state, and the user-defined code 2000 is the fallback.
        /// </summary>
        private void _addLocalRecords(T99REmployee payee, AufFile result, PayeeToAufExportData exportData)
        {
            foreach (var localItem in payee.LocalItems)
            {
                if (localItem.Wages != 0 || localItem.Withheld != 0)
                {
                    // Find TaxType that matches category State, name locale, subcategory LocalityWithholding, State, and localItem.State
                    var requestedTaxType = TaxTypes.Instance.Where(tt => tt.Category == "Local"
                                                                         && tt.W2Name == localItem.LocalCode
                                                                         && tt.State == localItem.StateCode).SingleOrDefault();

                    // Build PimCode field and Name based on if taxType is found
                    string pimName = "";
                    // The code 2000 entry has to be in the table: if it is absent,
                    // requestedTaxType stays null and the SubCategory read below fails. For
                    // example, LocalCode "XYZ" with no table match gets the PIM name "XYZ
                    // Withholding".
                    if (requestedTaxType == null)
                    {
                        // This tax type does not exist on the tax table, so create a user defined TaxType
                        // and a PIM in the import with the local item name appended (with 'Withholding')
                        requestedTaxType = TaxTypes.Instance.Where(tt => tt.TaxTypeCode == 2000).SingleOrDefault();
                        pimName = localItem.LocalCode + " Withholding";
                    }
                    // If user defined Name, don't alter
                    else if (localItem.TaxType == "2000")
                        pimName = localItem.LocalCode;
                    else
                        pimName = requestedTaxType.Name;

                    // Maps a tax type SubCategory to its one-letter locality code; the dictionary
                    // is rebuilt for every local item.
                    var subCats = new Dictionary<string, string> 
                    {
                        {"City", "C"},
                        {"County", "D"},
                        {"School", "E"},
                        {"Other", "F"}
                    };

                    // At this point, we have a TaxType object. Need to translate SubCategory back into single character tags
                    string localityTypeCode = "";
                    // Unlisted subcategories fall back to "F". For example, the added CASDI entry,
                    // whose SubCategory is DisabilityInsuranceEmployee, yields "F".
                    if (subCats.ContainsKey(requestedTaxType.SubCategory))
                        localityTypeCode = subCats[requestedTaxType.SubCategory];
                    else
                        localityTypeCode = "F";

                    // Helper method to find or create the PIM
                    var pimId = _getPimId(result, requestedTaxType.TaxTypeCode.ToString(), pimName,
                                          localItem.StateCode, "", localityTypeCode, exportData);

                    // Manually create the locality/withholding RRL record
                    var newRecord = _createRrlRecord(localItem.StateCode, localItem.Wages, localItem.Withheld, localItem.LocalCode, pimId);

                    // Append record to result
                    result.Records.Add(newRecord);
                }
            }
        }

        /// <summary>
        /// Returns field "2", the PIM id, of a matching PIM record in aufFile, adding a new PIM
        /// with the next id from exportData when none matches. In a new PIM, fields 1 and 3 hold
        /// the description, 4 the tax type code, 5 the state, 6 the locality code and 7 the state
        /// id.
        /// </summary>
        private string _getPimId(AufFile aufFile, string taxTypeCode, string description, string state, string stateId,
                                 string localityTaxTypeCode, PayeeToAufExportData exportData)
        {
            // For code 2000 the match also requires field 1 to equal the description, so each
            // user-defined locality name gets its own PIM; "XYZ Withholding" and "ABC Withholding"
            // both use code 2000 but get separate ids.
            AufRecord result;

            // This user defined PIM for locality needs to be considered an exception
            if (taxTypeCode == "2000")
            {
                // Match Description to field "1" instead of "3" to ensure only user defined PIM is matched
                result = aufFile.Records.Where(r => r.RecordType == "PIM"
                                                    && r["4"] == taxTypeCode
                                                    && r["1"] == description).SingleOrDefault();

                if (result == null)
                {
                    // We have found that we need to create a PIM
                    result = new AufRecord
                                 {
                                     {"1", description},
                                     {"3", description},
                                     {"4", taxTypeCode},
                                     {"5", state},
                                     {"6", localityTaxTypeCode},
                                     {"2", exportData.GetNextPimId().ToString()},
                                     {"7", stateId}
                                 };
                    result.RecordType = "PIM";
                    aufFile.Records.Add(result);
                }

                return result["2"];
            }

            // Any other code is matched on tax type code alone. The PIM therefore keeps the
            // description, state and state id of the item that created it, and later items with
            // the same code reuse its id; SingleOrDefault throws if two PIMs already share the
            // code.
            result = aufFile.Records.Where(r => r.RecordType == "PIM" && r["4"] == taxTypeCode).SingleOrDefault();
            if (result == null)
            {
                // We have found that we need to create a PIM
                result = new AufRecord
                             {
                                 {"1", description},
                                 {"3", description},
                                 {"4", taxTypeCode},
                                 {"5", state},
                                 {"6", localityTaxTypeCode},
                                 {"2", exportData.GetNextPimId().ToString()},
                                 {"7", stateId}
                             };
                result.RecordType = "PIM";
                aufFile.Records.Add(result);
            }

            return result["2"];
        }

        /// <summary>
        /// Wages and withholding both use F2 with no grouping, e.g. 1234.5 becomes "1234.50".
        /// </summary>
        private AufRecord _createRrsRecord(string stateCode, decimal wages, decimal withholding, string statenumber, string pimid)
        {
            // Field 5 holds the PIM id from _getPimId, which ties this record to its PIM.
            // string.Format here uses the current culture, which decides the decimal separator.
            return new AufRecord
                       {
                           RecordType = "RRS",
                           ["1"] = stateCode,
                           ["2"] = statenumber,
                           ["3"] = string.Format("{0:F2}", wages),
                           ["4"] = string.Format("{0:F2}", withholding),
                           ["5"] = pimid
                       };
        }

        /// <summary>
        /// Same layout as RRS, except that field 2 holds the local code instead of the state id;
        /// the amounts use the same F2 formatting.
        /// </summary>
        private AufRecord _createRrlRecord(string stateCode, decimal wages, decimal withholding, string localname, string pimid)
        {
            return new AufRecord
                       {
                           RecordType = "RRL",
                           ["1"] = stateCode,
                           ["2"] = localname,
                           ["3"] = string.Format("{0:F2}", wages),
                           ["4"] = string.Format("{0:F2}", withholding),
                           ["5"] = pimid
                       };
        }

        /// <summary>
        /// Works the same way as the T99Patr lookup: property bindings use the empty-named
        /// resolver, calculator bindings use the resolver named by PropertyExpr, and an unknown
        /// name gives an empty string.
        /// </summary>
        private string _getAufValue(IEntity dataSource, PayeeToAufExportBinding bindingDef)
        {
            IValueResolver<Entity, string> resolver = null;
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

            return resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr);
        }

        #endregion Private Methods 
    }

    #endregion
}
