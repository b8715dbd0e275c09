/*
 * Builds, for one state, a table that links each wage or benefit field to the tax fields whose
 * adjusted gross it feeds, then writes those links into payroll field bitmaps. The constructor
 * resolves the state, loads federal and state generic tax definitions, records which generic
 * fields are in use, and fills the table through AddTaxabilityTableEntry. Hardwired tax keys get
 * their components from TaxInfoDefaults strings, while generic taxes get them from their own
 * AdjustedGrossComponents. The two Apply methods then read the table from either side: from a
 * component field, or from a tax field. PayrollFieldProxy is the key type, and its equality
 * ignores names except for generic extended taxes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Defines a class that encapsulates calculation taxability rules
    /// </summary>
    public class TaxabilityRules : IEqualityComparer<PayrollFieldProxy>
    {
        /// <summary>
        /// Keys are component fields (wages, tips, benefits, generic taxes); each value lists the
        /// tax proxies that named that component. Lists may hold the same tax more than once,
        /// because UpdateTaxabilityTable appends without checking.
        /// </summary>
        private Dictionary<PayrollFieldProxy, List<PayrollFieldProxy>> m_benefitTaxibilityTable;
        private string m_state;

        /// <summary>
        /// Generic tax definitions for the federal authority and for m_state. Every loop that reads
        /// them runs up to GenericFieldW2Indexes.Length, so each array must have at least that many
        /// entries.
        /// </summary>
        private GenericTaxFieldInfo[] m_genericsFederal = null;
        private GenericTaxFieldInfo[] m_genericsState = null;

        /// <summary>
        /// Names of all generic fields marked FieldUsed, federal and state together; a name used by
        /// both appears twice. LookupGenericTaxInfoExtFieldName checks this list with a
        /// case-sensitive Contains to decide whether a component is a generic field or a hardwired
        /// one.
        /// </summary>
        List<string> m_strGenericFieldsFoundInJSON;

        /// <summary>
        /// Get state abbreviation.
        /// </summary>
        public string StateAbbreviation
        {
            [DebuggerStepThrough]
            get { return m_state; }
        }

        /// <summary>
        /// Defines a class that encapsulates calculation taxability rules
        /// </summary>
        /// <param name="state">Specifies the state for which data file that will be read.</param>
        public TaxabilityRules(string state, bool b_genericFieldsOnly=false)
        {
            // Passing this as the comparer makes the dictionary hash and compare keys through
            // PayrollFieldProxy's own Equals and GetHashCode, so two proxies with different names
            // but the same employee flag, category and subcategory share one key.
            m_benefitTaxibilityTable = new Dictionary<PayrollFieldProxy, List<PayrollFieldProxy>>(this);

            m_strGenericFieldsFoundInJSON = new List<string>();

            // Trim and ToUpper normalise input such as " ca" to "CA" before the support check; an
            // unsupported code silently falls back to the default state, and StateAbbreviation
            // reports the state actually used.
            string s_stateCode = state.Trim().ToUpper();
            if (TaxInfoDefaults.IsStateSupported(s_stateCode))  
                m_state = s_stateCode;
            else
                m_state = TaxInfoDefaults.DefaultState;

            // One controller serves both lookups; the state lookup uses the resolved m_state, so a
            // fallback state also decides which state generics load.
            ExtendedTaxInfo.ExtendedTaxInfoController m_cTaxInfoCont = new ExtendedTaxInfo.ExtendedTaxInfoController();
            m_genericsFederal = m_cTaxInfoCont.GetGenericTaxesForTaxAuthority("Federal");
            // add all custom generic fields found in j.S.o.n. to m_strGenericFieldsFoundInJSON
            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                // Only entries flagged FieldUsed are recorded; unused slots are skipped here and
                // again when the table is built.
                if (m_genericsFederal[i].FieldUsed)
                {
                    // got one
                    GenericTaxFieldInfo genericField = m_genericsFederal[i];
                    m_strGenericFieldsFoundInJSON.Add(genericField.FieldName);
                }
            }


            // The state generics are loaded after the federal ones and their names are appended to
            // the same list.
            m_genericsState = m_cTaxInfoCont.GetGenericTaxesForTaxAuthority(m_state);
            // add all custom generic fields found in j.S.o.n. to m_strGenericFieldsFoundInJSON (don't clear them when new state is used)
            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                if (m_genericsState[i].FieldUsed)
                {
                    // got one
                    GenericTaxFieldInfo genericField = m_genericsState[i];
                    m_strGenericFieldsFoundInJSON.Add(genericField.FieldName);
                }
            }


            // Fill the table with all the valid rules
            // Every rule is defined by a key/value pair where the value can have
            // multiple elements associated to the key. The key and all of the 
            // related elements must not be taxable by the current tax field.
            BuildTaxabilityTable(b_genericFieldsOnly);
        }

        /// <summary>
        /// Builds all the taxability rules into a table that can be referenced
        /// </summary>
        private void BuildTaxabilityTable(bool b_genericFieldsOnly)
        {
            // With b_genericFieldsOnly set, none of the hardwired tax rules are added and the
            // table holds only links for used generic fields.
            if (!b_genericFieldsOnly)
            {
                // First, taxes
                // Federal Income Tax	
                AddTaxabilityTableEntry("FIT_CAG", true, PayrollFieldCategory.FederalTax, (int)PayrollTaxType.Federal);
                // FICA
                AddTaxabilityTableEntry("FICA_CAG", true, PayrollFieldCategory.FederalTax, (int)PayrollTaxType.FICA);
                // Each tax gets an employee entry (true) and, where it exists, an employer entry
                // (false) keyed by the _ER_ name; the flag becomes IsEmployee on the tax proxy, so
                // the two sides never share table keys.
                AddTaxabilityTableEntry("FICA_ER_CAG", false, PayrollFieldCategory.FederalTax, (int)PayrollTaxType.FICA);
                // Medicare
                AddTaxabilityTableEntry("Medicare_CAG", true, PayrollFieldCategory.FederalTax, (int)PayrollTaxType.Medicare);
                AddTaxabilityTableEntry("Medicare_ER_CAG", false, PayrollFieldCategory.FederalTax, (int)PayrollTaxType.Medicare);
                // State Income Tax
                AddTaxabilityTableEntry("SIT_CAG", true, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateIncome);
                // Local Income Tax
                AddTaxabilityTableEntry("LIT_CAG", true, PayrollFieldCategory.LocalTax, (int)PayrollTaxType.LocalIncome);
                AddTaxabilityTableEntry("LIT_ER_CAG", false, PayrollFieldCategory.LocalTax, (int)PayrollTaxType.LocalIncome);
                // SUI
                AddTaxabilityTableEntry("SUI_CAG", true, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateUnemployment);
                AddTaxabilityTableEntry("SUI_ER_CAG", false, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateUnemployment);
                // SDI
                AddTaxabilityTableEntry("SDI_CAG", true, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateDisability);
                AddTaxabilityTableEntry("SDI_ER_CAG", false, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateDisability);

                // Unique wage categories such as HC (health care)
                AddTaxabilityTableEntry("HC_CAG", true, PayrollFieldCategory.None, (int)BenefitTypes.None);
                // Keys with no category or subcategory map to PayrollFieldCategory.None with
                // subcategory BenefitTypes.None; their proxies are told apart from each other only
                // by the employee flag, since names are not compared outside extended taxes.
                AddTaxabilityTableEntry("HC_ER_CAG", false, PayrollFieldCategory.None, (int)BenefitTypes.None);
                AddTaxabilityTableEntry("WF_CAG", true, PayrollFieldCategory.None, (int)BenefitTypes.None);
                AddTaxabilityTableEntry("WF_ER_CAG", false, PayrollFieldCategory.None, (int)BenefitTypes.None);
                // State employment training
                AddTaxabilityTableEntry("SETT_CAG", true, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateEmploymentTraining);
                AddTaxabilityTableEntry("SETT_ER_CAG", false, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateEmploymentTraining);
                // FUTA
                AddTaxabilityTableEntry("FUTA_ER_CAG", false, PayrollFieldCategory.FederalTax, (int)PayrollTaxType.FUTA);
                // Secondary SUI
                AddTaxabilityTableEntry("SecondarySUIEe_CAG", true, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateSecondaryUnemployment);
                AddTaxabilityTableEntry("SecondarySUIEr_CAG", false, PayrollFieldCategory.StateTax, (int)PayrollTaxType.StateSecondaryUnemployment);
            }

            // Federal generics are added before state generics; both use ExtendedTax with
            // SpecialTax, so their proxies are told apart by name.
            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                if (m_genericsFederal[i].FieldUsed)
                {
                    // got one
                    GenericTaxFieldInfo genericField = m_genericsFederal[i];
                    // CompanyTax is negated so a company-paid generic tax becomes an employer
                    // proxy (IsEmployee false), the same convention the hardwired _ER_ keys use.
                    AddTaxabilityTableEntry(genericField.FieldName, !genericField.CompanyTax, PayrollFieldCategory.ExtendedTax, (int)PayrollTaxType.SpecialTax);
                }
            }

            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                if (m_genericsState[i].FieldUsed)
                {
                    // got one
                    GenericTaxFieldInfo genericField = m_genericsState[i];
                    AddTaxabilityTableEntry(genericField.FieldName, !genericField.CompanyTax, PayrollFieldCategory.ExtendedTax, (int)PayrollTaxType.SpecialTax);
                }
            }
        }
        
        /// <summary>
        /// Add a single entry to the taxability table based on the taxinfokey, category and subcategory.
        /// </summary>
        /// <param name="taxinfoKey"></param>
        /// <param name="employee"></param>
        /// <param name="category"></param>
        /// <param name="subcategory"></param>
        private void AddTaxabilityTableEntry (string taxinfoKey, bool employee, PayrollFieldCategory category, int subcategory)
        {
            // The string from TaxInfoDefaults is split on '+', so a value like "Gross+K401" yields
            // two component names. A missing key yields the not-found default, which adds nothing
            // unless it names a known field. For ExtendedTax entries this result is not used.
            string[] applies = TaxInfoDefaults.ReadString (m_state, taxinfoKey, TaxInfoDefaults.DefaultValueNotFound).Split ('+');
            PayrollFieldProxy taxProxy = new PayrollFieldProxy (taxinfoKey, employee, category, subcategory);
            List<PayrollFieldProxy> appliesToList = new List<PayrollFieldProxy> ();
            // Generic taxes take their components from their own definitions rather than from
            // TaxInfoDefaults, searching federal generics first and then state generics.
            if (category == PayrollFieldCategory.ExtendedTax)
            {
                List<PayrollFieldProxy> foundProxies = new List<PayrollFieldProxy> ();
                // generic categories are data-driven
                foundProxies.AddRange (LookupGenericTaxInfoExtFieldName (taxinfoKey, m_genericsFederal));
                foreach (PayrollFieldProxy proxy in foundProxies)
                    appliesToList.Add (proxy);
                foundProxies.Clear ();
                foundProxies.AddRange (LookupGenericTaxInfoExtFieldName (taxinfoKey, m_genericsState));
                foreach (PayrollFieldProxy proxy in foundProxies)
                    appliesToList.Add (proxy);
            }
            else
            {
                // Each piece is tried both as a generic field name and as a hardwired name, so one
                // string may mix the two kinds; a piece matching neither adds nothing. Example:
                // "Gross+K401" adds a BaseIncome employee proxy and a k401 employee benefit proxy.
                foreach (string appliesTo in applies)
                {
                    // hardwired fields can be mixed
                    appliesToList.AddRange (MatchTaxInfoExtFieldName (appliesTo));
                    List<PayrollFieldProxy> foundProxies = new List<PayrollFieldProxy> ();
                    foundProxies.AddRange (ConvertTaxInfoFieldName (appliesTo));
                    foreach (PayrollFieldProxy proxy in foundProxies)
                        appliesToList.Add (proxy);
                }
            }

            // The links are inverted here: each component becomes a key and the tax proxy is
            // appended to its list, so the table answers "which taxes does this field feed".
            this.UpdateTaxabilityTable (taxProxy, appliesToList);
        }

        /// <summary>
        /// Converts the fieldName from.SWT to the proper names used for the taxability table
        /// </summary>
        /// <param name="fieldName">Specifies the field name to convert.</param>
        /// <returns>The new field name</returns>
        private List<PayrollFieldProxy> ConvertTaxInfoFieldName (string fieldName)
        {
            // Returns a list with at most one proxy; names not in the switch, including "None",
            // yield an empty list.
            List<PayrollFieldProxy> returnVal = new List<PayrollFieldProxy> ();

            // The match is exact and case-sensitive. Plain names give employee proxies, while
            // names ending in _C or _SC give employer proxies with the same category and
            // subcategory.
            switch (fieldName)
            {
                case "Gross":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.BaseIncome, 0));
                    break;
                case "Tips":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.TipIncome, 0));
                    break;
                case "Meals":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.MealsIncome, 0));
                    break;
                case "Adopt":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.CoveredByAdoptionAssistance));
                    break;
                case "Adopt_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.CoveredByAdoptionAssistance));
                    break;
                // The "All...Plans" names are stored under shorter names, but for non-extended
                // proxies the name plays no part in equality, so only the Name property differs.
                case "AllMedicalPlans":
                    returnVal.Add (new PayrollFieldProxy ("Medical", true, PayrollFieldCategory.Benefit, (int)BenefitTypes.Medical));
                    break;
                case "AllMedicalPlans_C":
                    returnVal.Add (new PayrollFieldProxy ("Medical_C", false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Medical));
                    break;
                case "AllDentalPlans":
                    returnVal.Add (new PayrollFieldProxy ("Dental", true, PayrollFieldCategory.Benefit, (int)BenefitTypes.Dental));
                    break;
                case "AllDentalPlans_C":
                    returnVal.Add (new PayrollFieldProxy ("Dental_C", false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Dental));
                    break;
                case "AllVisionPlans":
                    returnVal.Add (new PayrollFieldProxy ("Vision", true, PayrollFieldCategory.Benefit, (int)BenefitTypes.Vision));
                    break;
                case "AllVisionPlans_C":
                    returnVal.Add (new PayrollFieldProxy ("Vision_C", false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Vision));
                    break;
                case "DepFSA":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.DependentCareFSA));
                    break;
                case "DepFSA_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.DependentCareFSA));
                    break;
                case "LT_Dis":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.LongTermDisability));
                    break;
                case "LT_Dis_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.LongTermDisability));
                    break;
                case "MedFSA":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.MedicalFSA));
                    break;
                case "MedFSA_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.MedicalFSA));
                    break;
                case "HealthSav":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.HealthSavingsAccount));
                    break;
                case "HealthSav_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.HealthSavingsAccount));
                    break;
                case "K401":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.k401));
                    break;
                case "K401_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.k401));
                    break;
                // K401_C and K401_SC produce proxies that are equal under
                // PayrollFieldProxy.Equals, since names are ignored here, so both land on the same
                // table key.
                case "K401_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.k401));
                    break;
                case "RET_403b":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.P403b));
                    break;
                case "RET_403b_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.P403b));
                    break;
                case "RET_403b_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.P403b));
                    break;
                case "RET_457b":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.P457b));
                    break;
                case "RET_457b_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.P457b));
                    break;
                case "RET_457b_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.P457b));
                    break;
                case "RET_IRA":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.IRA));
                    break;
                case "RET_IRA_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.IRA));
                    break;
                case "RET_IRA_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.IRA));
                    break;
                case "Roth_401k":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.Roth401k));
                    break;
                case "Roth_401k_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Roth401k));
                    break;
                case "Roth_401k_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Roth401k));
                    break;
                case "Roth_403b":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.Roth403b));
                    break;
                case "Roth_403b_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Roth403b));
                    break;
                case "Roth_403b_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.Roth403b));
                    break;
                case "Roth_IRA":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.RothIRA));
                    break;
                case "Roth_IRA_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.RothIRA));
                    break;
                case "Roth_IRA_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.RothIRA));
                    break;
                case "SEP":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.SEP));
                    break;
                case "SEP_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.SEP));
                    break;
                case "SEP_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.SEP));
                    break;
                case "SIMPLE":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.SIMPLE));
                    break;
                case "SIMPLE_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.SIMPLE));
                    break;
                case "SIMPLE_SC":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.SIMPLE));
                    break;
                case "ST_Dis":
                    returnVal.Add (new PayrollFieldProxy (fieldName, true, PayrollFieldCategory.Benefit, (int)BenefitTypes.ShortTermDisability));
                    break;
                case "ST_Dis_C":
                    returnVal.Add (new PayrollFieldProxy (fieldName, false, PayrollFieldCategory.Benefit, (int)BenefitTypes.ShortTermDisability));
                    break;
                case "None":
                    break;
            }
            // Returning an empty list instead of null lets callers pass the result straight to
            // AddRange.
            return returnVal;
        }
        
        /// <summary>
        /// Returns a list of appliesto fields for tax info extended tax category fields based on the taxinfo key
        /// </summary>
        /// <param name="taxinfoKey">The key used to find the extended tax category fields property from json.</param>
        /// <param name="generics">We lookup the taxinfo key in this array of generic fields</param>
        /// <returns>A list of appliesto fields</returns>
        private List<PayrollFieldProxy> LookupGenericTaxInfoExtFieldName (string taxinfoKey, GenericTaxFieldInfo[] generics)
        {
            List<PayrollFieldProxy> returnVal = new List<PayrollFieldProxy> ();
            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                GenericTaxFieldInfo genericField = generics [i];
                // The generic name is matched case-insensitively against the key; only the first
                // match is used, because of the break below.
                if (String.Compare (genericField.FieldName, taxinfoKey, true) == 0)
                {
                    // Each component of a generic tax is routed by membership in the used-generic
                    // list: a used generic name resolves through MatchTaxInfoExtFieldName, and
                    // anything else goes through the hardwired switch.
                    string[] applies = genericField.AdjustedGrossComponents.Split ('+');
                    foreach (string appliesTo in applies)
                    {
                        if (m_strGenericFieldsFoundInJSON.Contains(appliesTo)) { 
                            returnVal.AddRange (MatchTaxInfoExtFieldName (appliesTo));
                        }
                        else { 
                            returnVal.AddRange (ConvertTaxInfoFieldName (appliesTo));
                        }
                    }
                    // If no generic matches the key, the loop ends and an empty list is returned,
                    // so the tax gets no component links.
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Method that is used to compare employee or company payroll fields and return a match. This is usually used to return
        /// and employee field if a company name is passed.
        /// </summary>
        /// <param name="fieldName">The name to try to match. The existing name will be matched against the 
        /// cooresponding employee or company fields. 
        /// </param>
        /// <returns>
        /// A list of the matching fields; the list is empty if no match is found.
        /// </returns>
        private List<PayrollFieldProxy> MatchTaxInfoExtFieldName (string fieldName)
        {
            // Can return up to two proxies: one for the first federal generic with this name and
            // one for the first state generic with it. The search is case-insensitive, but each
            // proxy carries the stored FieldName, which keeps later case-sensitive equality checks
            // consistent.
            List<PayrollFieldProxy> returnVal = new List<PayrollFieldProxy> ();
            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                // Use the generic fields from the first available state to get the references
                if (string.Compare (m_genericsFederal [i].FieldName, fieldName, true) == 0)
                {
                    // The employee flag comes from the generic's CompanyTax, so a name shared by
                    // federal and state generics with different CompanyTax values yields two
                    // distinct proxies.
                    returnVal.Add (new PayrollFieldProxy (m_genericsFederal [i].FieldName, !m_genericsFederal [i].CompanyTax, PayrollFieldCategory.ExtendedTax, (int)PayrollTaxType.SpecialTax));
                    break;
                }
            }

            for (int i = 0; i < ExtendedTaxInfo.ExtendedTaxField.GenericFieldW2Indexes.Length; i++)
            {
                // Use the generic fields from the first available state to get the references
                if (string.Compare (m_genericsState [i].FieldName, fieldName, true) == 0)
                {
                    returnVal.Add (new PayrollFieldProxy (m_genericsState [i].FieldName, !m_genericsState [i].CompanyTax, PayrollFieldCategory.ExtendedTax, (int)PayrollTaxType.SpecialTax));
                    break;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Update the list of fields that apply to this field.. 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="appliesToList"></param>
        private void UpdateTaxabilityTable (PayrollFieldProxy fieldName, List<PayrollFieldProxy> appliesToList)
        {
            // ContainsKey and the indexer use the dictionary comparer, so equal proxies from
            // different source names extend the same list rather than creating a new key.
            foreach (PayrollFieldProxy applicableField in appliesToList)
            {
                // Check to see if the fieldname has already been added for the appliesTo.strField field.
                if (m_benefitTaxibilityTable.ContainsKey (applicableField))
                    m_benefitTaxibilityTable [applicableField].Add (fieldName);
                else
                {
                    List<PayrollFieldProxy> fieldNameAdd = new List<PayrollFieldProxy> ();
                    fieldNameAdd.Add (fieldName);
                    m_benefitTaxibilityTable.Add (applicableField, fieldNameAdd);
                }
            }
        }

        /// <summary>
        /// Clears and applies the adjusted gross taxability rules based on the supplied field.
        /// </summary>
        /// <param name="field">The payroll field used to determine and apply the adjusted gross taxability rules.</param>
        public void ApplyAdjustedGrossTaxabilityRules (PayrollField field)
        {
            // Clear any existing adjusted gross from the field we are going to be updating
            if (field.PayrollFieldCategory == PayrollFieldCategory.ExtendedTax)
                // Other extended taxable fields won't have any influence on this extended field
                field.ClearAdjustBitMap ();
            else
            // Handle out of the box categories
                field.ClearThisFieldFromAllOtherFieldsBitMap ();

            // Go through our table to find a match to this field
            PayrollFieldProxy key = new PayrollFieldProxy (field.PayrollFieldName, !field.CompanyTax, field.PayrollFieldCategory, (int)field.BenefitType);
            // A field that no tax names as a component is left cleared, with no links added.
            if (m_benefitTaxibilityTable.ContainsKey (key))
            {
                // Since this is a related field to the passed in field, add related fields to the adjusted gross
                List<PayrollFieldProxy> matchList = m_benefitTaxibilityTable [key];
                // Extended fields are linked to each tax by name, while other fields are linked
                // through employee flag, category and subcategory, since the name does not
                // identify hardwired taxes.
                if (field.PayrollFieldCategory == PayrollFieldCategory.ExtendedTax)
                {
                    foreach (PayrollFieldProxy helper in matchList)
                        field.IncludeCurrentFieldinAdjustBitMapOf (helper.Name, true);
                }
                else
                {
                    foreach (PayrollFieldProxy helper in matchList)
                        field.IncludeCurrentFieldinAdjustBitMapOf (helper.IsEmployee, (int)helper.Category, helper.Subcategory, true);
                }
            }
        }

        /// <summary>
        /// Works from the tax side: it scans every table entry and, for each component whose list
        /// contains this tax, adds that component to the tax's own adjust bitmap. With
        /// b_genericFieldsOnly, a non-extended tax keeps its existing bitmap.
        /// </summary>
        public void ApplyAdjustedGrossTaxabilityRulesForTax (TaxPayrollField field, bool b_genericFieldsOnly=false)
        {
            // Clear any existing adjusted gross from the field we are going to be updating
            if (field.PayrollFieldCategory == PayrollFieldCategory.ExtendedTax)
                // Other extended taxable fields won't have any influence on this extended field
                field.ClearAdjustBitMap ();
            else if(!b_genericFieldsOnly)
                // Handle out of the box categories
                field.ClearThisFieldFromAllOtherFieldsBitMap ();

            // The key is built from the tax field the same way UpdateTaxabilityTable built tax
            // proxies (employee means not CompanyTax), so it matches entries in the value lists
            // rather than the keys.
            PayrollFieldProxy key = new PayrollFieldProxy (field.PayrollFieldName, !field.CompanyTax, field.PayrollFieldCategory, (int)field.BenefitType);

            // The full table is walked in order because the lookup runs against the values; the
            // cost grows with the total number of links.
            foreach (KeyValuePair<PayrollFieldProxy, List<PayrollFieldProxy>> kvp in m_benefitTaxibilityTable) {
                foreach (PayrollFieldProxy helper in kvp.Value) { 
                    if (key.Equals(helper))
                    {
                        if (field.PayrollFieldCategory == PayrollFieldCategory.ExtendedTax)
                        {
                            // The component's subcategory is cast to PayrollTaxType whatever its
                            // category, and only extended taxes pass the component name.
                            field.IncludeInAdjustBitMap (kvp.Key.Category, (PayrollTaxType)kvp.Key.Subcategory, kvp.Key.Name);
                            // Breaking after the first hit means a tax listed twice under one
                            // component is still added only once for that component.
                            break;
                        }
                        else
                        {
                            field.IncludeInAdjustBitMap (kvp.Key.Category, (PayrollTaxType)kvp.Key.Subcategory, null);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both comparer methods delegate to the proxy so the dictionary and direct Equals calls
        /// always agree.
        /// </summary>
        bool IEqualityComparer<PayrollFieldProxy>.Equals (PayrollFieldProxy left, PayrollFieldProxy right)
        {
            return left.Equals (right);
        }

        int IEqualityComparer<PayrollFieldProxy>.GetHashCode (PayrollFieldProxy obj)
        {
            return obj.GetHashCode ();
        }
    }

    /// <summary>
    /// Lightweight key describing a payroll field by name, employee flag, category and subcategory;
    /// all four are set once in the constructor and exposed read-only.
    /// </summary>
    class PayrollFieldProxy : IEquatable<PayrollFieldProxy>
    {
        string m_name;
        bool m_employeeField;
        PayrollFieldCategory m_category;
        int m_subcategory;

        public PayrollFieldProxy (string name, bool employee, PayrollFieldCategory cat, int subcat){
            m_name = name;
            m_employeeField = employee;
            m_category = cat;
            m_subcategory = subcat;
        }

        public string Name
        {
            get { return m_name; }
        }

        public bool IsEmployee
        {
            get { return m_employeeField; }
        }

        public PayrollFieldCategory Category
        {
            get { return m_category; }
        }

        public int Subcategory
        {
            get { return m_subcategory; }
        }

        /// <summary>
        /// Generic extended taxes (ExtendedTax with SpecialTax) compare all four values, with a
        /// case-sensitive name check; every other proxy ignores the name. Because the category is
        /// compared too, an extended proxy never equals a non-extended one.
        /// </summary>
        public override bool Equals (object obj)        
        {
            PayrollFieldProxy proxy = obj as PayrollFieldProxy;
            if (proxy == null)
                return false;

            // Extended tax field - compare everything
            if (Category == PayrollFieldCategory.ExtendedTax && Subcategory == (int)PayrollTaxType.SpecialTax)
                return (IsEmployee == proxy.IsEmployee &&
                        Category == proxy.Category &&
                        Subcategory == proxy.Subcategory &&
                        String.Compare (Name, proxy.Name, false) == 0);

            // Otherwise don't compare names because it won't matter
            return (IsEmployee == proxy.IsEmployee &&
                    Category == proxy.Category &&
                    Subcategory == proxy.Subcategory);
        }

        /// <summary>
        /// Hashes follow the same split as Equals so equal proxies hash alike. Employer proxies use
        /// a multiplier of 2000000 instead of 1000000; for example, category 3 with subcategory 5
        /// gives 3000005 for an employee and 6000005 for an employer. Collisions between different
        /// proxies are resolved by Equals.
        /// </summary>
        public override int GetHashCode ()
        {
            // Extended tax field - compare everything
            if (Category == PayrollFieldCategory.ExtendedTax && Subcategory == (int)PayrollTaxType.SpecialTax)
            {
                if (IsEmployee)
                    return (int)Category * 1000000 + Subcategory + Name.GetHashCode ();
                else
                    return (int)Category * 2000000 + Subcategory + Name.GetHashCode ();
            }
            else
            {
                if (IsEmployee)
                    return (int)Category * 1000000 + Subcategory;
                else
                    return (int)Category * 2000000 + Subcategory;
            }
        }

        /// <summary>
        /// Explicit implementation routes typed comparisons to the object override, so both paths
        /// share one rule.
        /// </summary>
        bool IEquatable<PayrollFieldProxy>.Equals (PayrollFieldProxy toCompare)
        {
            return this.Equals (toCompare);
        }
    }
}
