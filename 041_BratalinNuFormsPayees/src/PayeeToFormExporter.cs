/*
 * Writes payees onto pages of one form. PrepareForExport starts the form, splits payee bindings by
 * the form's field types into first-page-only and every-page lists, and groups repeater bindings
 * by collection and slot. ExportPayee gives each payee as many pages as its longest repeated
 * collection needs. Each page gets the payer fields, the payee's own fields and the next run of
 * collection entries. The page counter in the shared export data keeps numbering across payees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Interfaces.Forms;
using System.Reflection;

namespace Bratalin.NuForms.Payees
{
    public class PayeeToFormExporter<T1> : PayeeExporterBase<T1, PayeeToFormExportBinding, string, PayeeToFormExportData, Form> where T1 : IPayee
    {
        #region Private Members

        /// <summary>
        /// Supplies the form name, the field data types that decide how bindings are split, and the
        /// types that decide how values are formatted.
        /// </summary>
        private FormDefinition m_formDefinition;
        private List<string> m_textFieldNames;
        /// <summary>
        /// Non-repeater payee bindings to non-string fields or to fields absent from the
        /// definition; they are written only on a payee's first page.
        /// </summary>
        private List<PayeeToFormExportBinding> m_firstPageOnlyPayeeBindings;
        /// <summary>
        /// Non-repeater payee bindings to string fields; they are repeated on every page of a
        /// payee.
        /// </summary>
        private List<PayeeToFormExportBinding> m_everyPagePayeeBindings;
        /// <summary>
        /// Repeater groups keyed by the first segment of their property path, which names the
        /// payee's collection property.
        /// </summary>
        private Dictionary<string, RepeaterBindingInfo> m_repeaterInfos;

        #endregion

        public PayeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, List<IValueResolver<Entity, string>> propertyResolvers, FormDefinition formDef)
            : base(payer, bindings, propertyResolvers)
        {
            m_formDefinition = formDef;

        }

        protected override void PrepareForExport(out PayeeToFormExportData exportData, out Form result)
        {
            result = new Form() { FormName = m_formDefinition.FormName };
            exportData = new PayeeToFormExportData();

            m_textFieldNames = m_formDefinition.FormFieldDefinitions.Where(fd => fd.DataType == typeof(string)).Select(fd => fd.FieldName).ToList();

            m_firstPageOnlyPayeeBindings = PayeeBindings.Where(b => !(m_textFieldNames.Contains(b.BindTo)) && b.BindingType != PayeeToFormBindingType.Repeater).ToList();
            m_everyPagePayeeBindings = PayeeBindings.Where(b => m_textFieldNames.Contains(b.BindTo) && b.BindingType != PayeeToFormBindingType.Repeater).ToList();

            m_repeaterInfos = _summarizeRepeaterBindings();
        }

        /// <summary>
        /// Example: a repeater with 2 slots over a 5-entry collection needs ceil(5/2) = 3 pages.
        /// Page 1 gets entries 0 and 1, page 2 gets entries 2 and 3, and page 3 gets entry 4 and
        /// nothing for the second slot.
        /// </summary>
        protected override void ExportPayee(T1 payee, PayeeToFormExportData exportData, Form result)
        {
            int pagesNeeded = 0;

            foreach (RepeaterBindingInfo info in m_repeaterInfos.Values)
            {
                int numItems = _getNumItems(payee, info.BindingName);
                // Repeats.Count is at least 1, since a group is only created while adding a slot
                // to it. The double cast keeps the division from truncating before the ceiling is
                // taken.
                int pages = (int)Math.Ceiling((double)numItems / info.Repeats.Count);

                if (pages > pagesNeeded)
                    pagesNeeded = pages;
            }

            // A payee with no repeaters, or with only empty collections, still gets one page.
            if (pagesNeeded == 0)
                pagesNeeded = 1;

            // Counts the entries each group has consumed; the count carries over between this
            // payee's pages.
            Dictionary<RepeaterBindingInfo, int> repeaterProgress = m_repeaterInfos.Values.ToDictionary(k => k, v => 0);

            for (int i = 0; i < pagesNeeded; i++)
            {
                // The counter lives in the shared export data, so page and item numbers keep
                // rising through the whole export.
                exportData.CurrentPage++;

                FormPage page = new FormPage() { PageNumber = exportData.CurrentPage };
                result.FormPages.Add(page);

                // Payer fields go on every page with item number 0; payee fields take the current
                // page number as their item number.
                _addFieldsToPage(page, PayerBindings, Payer, 0);
                if (i == 0)
                    _addFieldsToPage(page, m_firstPageOnlyPayeeBindings, (IEntity)payee, exportData.CurrentPage);
                _addFieldsToPage(page, m_everyPagePayeeBindings, (IEntity)payee, exportData.CurrentPage);

                // The keys are copied first because the loop below writes dictionary values while
                // it iterates.
                List<RepeaterBindingInfo> repeaterInfoKeys = repeaterProgress.Keys.ToList();

                foreach (RepeaterBindingInfo info in repeaterInfoKeys)
                {
                    int numItems = _getNumItems(payee, info.BindingName);

                    foreach (RepeaterIter repeater in info.Repeats)
                    {
                        // Slots fill in the order they were first seen in the bindings, not by
                        // Index. Once the entries run out, a slot adds no field but still advances
                        // the count.
                        int rp = repeaterProgress[info];
                        if (rp < numItems)
                        {
                            foreach (RepeaterField field in repeater.Fields)
                            {
                                _addFormField(page, field.FieldName, exportData.CurrentPage, _getPathValue((IEntity)payee, field.SourcePath, rp));
                            }
                        }

                        repeaterProgress[info]++;
                    }
                }
            }
        }

        /// <summary>
        /// The first path segment names the collection on the payee, the index picks an entry
        /// through the default indexer, and the third segment names the entry property to format.
        /// </summary>
        private string _getPathValue(IEntity dataSource, List<string> sourcePath, int index)
        {
            PropertyInfo prop = dataSource.GetType().GetProperty(sourcePath[0]);
            object collection = prop.GetValue(dataSource, null);
            string indexerPropertyName = ((DefaultMemberAttribute)collection.GetType().GetCustomAttributes(typeof(DefaultMemberAttribute), true)[0]).MemberName;
            PropertyInfo indexerProp = collection.GetType().GetProperty(indexerPropertyName);
            object item = indexerProp.GetValue(collection, new object[] { index });
            return item.GetType().GetValueAsNuFormFormattedString(item, sourcePath[2]);
        }

        private void _addFieldsToPage(FormPage page, List<PayeeToFormExportBinding> bindingDefs, IEntity dataSource, int itemNumber)
        {
            foreach (PayeeToFormExportBinding bindingDef in bindingDefs)
            {
                _addFormField(page, dataSource, itemNumber, bindingDef);
            }
        }

        /// <summary>
        /// Field bindings use the resolver with an empty name; other types pick the resolver whose
        /// name equals PropertyExpr, or write an empty value if none.
        /// </summary>
        private void _addFormField(FormPage page, IEntity dataSource, int itemNumber, PayeeToFormExportBinding bindingDef)
        {
            IValueResolver<Entity, string> resolver = null;

            if (bindingDef.BindingType == PayeeToFormBindingType.Field)
            {
                // Single throws unless exactly one resolver matches.
                resolver = PropertyResolvers.Single(r => r.ResolverName == "");
            }
            else
            {
                resolver = PropertyResolvers.Where(r => r.ResolverName == bindingDef.PropertyExpr).SingleOrDefault();
            }

            if (resolver == null)
            {
                _addFormField(page, bindingDef.BindTo, itemNumber, "");
            }
            else
            {
                _addFormField(page, bindingDef.BindTo, itemNumber, resolver.GetValue((Entity)dataSource, bindingDef.PropertyExpr));
            }

        }

        /// <summary>
        /// Stores one field on the page after normalizing its value, and returns the new field.
        /// </summary>
        private FormField _addFormField(FormPage page, string fieldName, int itemNumber, string value)
        {
            value = value.Replace('|', '/');

            IFormFieldDefinition def = m_formDefinition.FormFieldDefinitions.Where(fd => fd.FieldName == fieldName).SingleOrDefault();

            // Only fields found in the definition and non-empty values are converted; other values
            // are stored as given.
            if (def != null && value != "")
            {
                if (def.DataType == typeof(decimal))
                {
                    try
                    {
                        // Rewrites the number with two decimal places in the current culture, so
                        // 12.5 becomes 12.50; text that does not parse is kept unchanged.
                        value = decimal.Parse(value).ToString("0.00");
                    }
                    catch
                    {
                    }
                }
                else if (def.DataType == typeof(bool))
                {
                    try
                    {
                        // True becomes X and false becomes an empty value; text that does not
                        // parse is kept unchanged.
                        value = bool.Parse(value) ? "X" : "";
                    }
                    catch
                    {
                    }
                }
            }

            FormField field = new FormField() { FieldName = fieldName, ItemNumber = itemNumber, Value = value };
            page.FormFields.Add(field);
            return field;
        }

        private int _getNumItems(T1 dataSource, string collectionPropertyName)
        {
            PropertyInfo prop = dataSource.GetType().GetProperty(collectionPropertyName);
            object collection = prop.GetValue(dataSource, null);
            PropertyInfo countProp = collection.GetType().GetProperty("Count");
            object count = countProp.GetValue(collection, null);

            return (int)count;
        }

        /// <summary>
        /// Example: A/x/B and A/x/C, both with ItemNumber 1, share group A and slot 1, which then
        /// holds two fields. Every repeater binding needs an ItemNumber.
        /// </summary>
        private Dictionary<string, RepeaterBindingInfo> _summarizeRepeaterBindings()
        {
            Dictionary<string, RepeaterBindingInfo> infos = new Dictionary<string, RepeaterBindingInfo>();
            List<PayeeToFormExportBinding> repeaterBindings = PayeeBindings.Where(b => b.BindingType == PayeeToFormBindingType.Repeater).ToList();


            foreach (PayeeToFormExportBinding repeaterBinding in repeaterBindings)
            {
                string[] parts = repeaterBinding.PropertyExpr.Split("/".ToCharArray());
                string name = parts[0];

                RepeaterBindingInfo info = infos.Select(kv => kv.Value).Where(kv => kv.BindingName == name).SingleOrDefault();

                if (info == null)
                {
                    info = new RepeaterBindingInfo() { BindingName = name };
                    infos.Add(name, info);
                }

                RepeaterIter iter = info.Repeats.Where(r => r.Index == repeaterBinding.ItemNumber.Value).SingleOrDefault();

                if (iter == null)
                {
                    iter = new RepeaterIter() { Index = repeaterBinding.ItemNumber.Value };
                    info.Repeats.Add(iter);
                }

                // The whole split path is kept so that _getPathValue can read its first and third
                // segments.
                iter.Fields.Add(new RepeaterField() { FieldName = repeaterBinding.BindTo, SourcePath = parts.ToList() });
            }

            return infos;
        }

        class RepeaterField
        {
            public string FieldName { get; set; }
            public List<string> SourcePath { get; set; }
        }

        /// <summary>
        /// One slot of a group: its ItemNumber and the fields written for each entry placed in it.
        /// </summary>
        class RepeaterIter
        {
            public int Index { get; set; }
            public List<RepeaterField> Fields { get; set; }

            public RepeaterIter()
            {
                Fields = new List<RepeaterField>();
            }
        }

        class RepeaterBindingInfo
        {
            public string BindingName { get; set; }
            public List<RepeaterIter> Repeats { get; set; }

            public RepeaterBindingInfo()
            {
                Repeats = new List<RepeaterIter>();
            }
        }

        protected override void FinishExport(Form result)
        {
        }
    }
}
