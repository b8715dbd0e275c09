/*
 * Extends PayrollField for the tax categories and adds two jobs: reading a rate back out of stored
 * formula text, and building a user tax table whose formula is generated from a resource template.
 * DecodeValue chooses one of four static decoders by PayrollTaxType and turns a
 * FormulaRateParseException into null. CreateTaxFormula chooses the formula ID, name and template
 * by tax type, company or employee side, and state. It fills the template with the limit and rate,
 * then reuses the current year's table of that name or builds a new one seeded from last year's.
 * The Update methods set accounts, formula name, W-2 box and status in one call.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.BusinessLogic;
    using Sage.Zenvato.Common;
    using Sage.Zenvato.DataTypes;
    using System;
    using System.Text.RegularExpressions;

    public class TaxPayrollField : PayrollField
    {
        /// <summary>
        /// After the base constructor has run, a field whose Status is Update must belong to one of
        /// five categories: FITWithheld, FUTA, SUIWithheld, LITWithheld or SITWithheld. Any other
        /// category throws InvalidPayrollTaxException, so such an index cannot be wrapped as a tax
        /// field while it is being updated.
        /// </summary>
        public TaxPayrollField(int index) : base(index)
        {
            if ((base.Status == Sage.Zenvato.DataTypes.PRStatusTracking.Update) && ((((base.PayrollFieldCategory != Sage.Zenvato.DataTypes.PayrollFieldCategory.FITWithheld) && (base.PayrollFieldCategory != Sage.Zenvato.DataTypes.PayrollFieldCategory.FUTA)) && ((base.PayrollFieldCategory != Sage.Zenvato.DataTypes.PayrollFieldCategory.SUIWithheld) && (base.PayrollFieldCategory != Sage.Zenvato.DataTypes.PayrollFieldCategory.LITWithheld))) && (base.PayrollFieldCategory != Sage.Zenvato.DataTypes.PayrollFieldCategory.SITWithheld)))
            {
                throw new InvalidPayrollTaxException("Invalid Payroll Tax for this payroll field!");
            }
        }

        public TaxPayrollField(Sage.Zenvato.DataTypes.PayrollFieldCategory payrollFieldCategory, Sage.Zenvato.DataTypes.PayrollTaxType payrollTaxType, string taxName, bool isCompanyTax) : base(payrollFieldCategory, payrollTaxType, taxName, isCompanyTax)
        {
        }

        /// <summary>
        /// Equal only to another TaxPayrollField or a subclass of it that the base comparison also
        /// accepts. A plain PayrollField with the same data compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TaxPayrollField field = obj as TaxPayrollField;
            if ((field != null) && base.Equals(field))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates to the base hash, which keeps it consistent with Equals, since Equals adds
        /// only a type test.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Builds a new field from Index alone rather than copying this instance's properties. It
        /// also reruns the index constructor, including its Update-status category check.
        /// </summary>
        public override object Clone()
        {
            return new TaxPayrollField(base.Index);
        }

        /// <summary>
        /// Create, Load, SaveForLater and Finish pass straight through to PayrollField with the
        /// same argument.
        /// </summary>
        public override bool Create()
        {
            return base.Create();
        }

        public override bool Load()
        {
            return base.Load();
        }

        public override bool SaveForLater(bool singletonsSavedByParent)
        {
            return base.SaveForLater(singletonsSavedByParent);
        }

        public override bool Finish(bool singletonsSavedByParent)
        {
            return base.Finish(singletonsSavedByParent);
        }

        /// <summary>
        /// The base delete runs first, and Clear then resets this in-memory object. Later reads of
        /// the instance see cleared values, not the deleted record's.
        /// </summary>
        public override void Delete(bool singletonsUpdatedByParent)
        {
            base.Delete(singletonsUpdatedByParent);
            base.Clear();
        }

        /// <summary>
        /// Quick setup for a new tax field. It is always calculable, with a zero default amount,
        /// and is neither memo nor running balance. Only the accounts, formula, company flag, W-2
        /// box and status come from the caller.
        /// </summary>
        public virtual void UpdateNewPayrollTaxField(uint glAccount, string formulaName, bool isCompanyTax, uint glContraAccout, W2BoxIndex W2Box, Sage.Zenvato.DataTypes.PRStatusTracking status)
        {
            base.Account = (int)glAccount;
            base.Calculateable = true;
            base.FormulaName = formulaName;
            base.DefaultAmount = (Currency)0.0M;
            base.Memo = false;
            base.RunningBalance = false;
            base.CompanyTax = isCompanyTax;
            base.ContraAccount = (int)glContraAccout;
            base.ShowPayrollFieldInW2Box = (int)W2Box;
            base.Status = status;
        }

        /// <summary>
        /// Same as UpdateNewPayrollTaxField, but the caller also supplies calculable, default
        /// amount, memo and running-balance values.
        /// </summary>
        public virtual void UpdateNewPayrollTaxFieldExt(uint glAccount, bool calculateable, string formulaName, Currency defaultAmount, bool memo, bool runningBalance, bool isCompanyTax, uint glContraAccout, W2BoxIndex W2Box, Sage.Zenvato.DataTypes.PRStatusTracking status)
        {
            base.Account = (int)glAccount;
            base.Calculateable = calculateable;
            base.FormulaName = formulaName;
            base.DefaultAmount = defaultAmount;
            base.Memo = memo;
            base.RunningBalance = runningBalance;
            base.CompanyTax = isCompanyTax;
            base.ContraAccount = (int)glContraAccout;
            base.ShowPayrollFieldInW2Box = (int)W2Box;
            base.Status = status;
        }

        /// <summary>
        /// Returns null when formulaString is null, when the tax type is not SUI, SecondarySUI or
        /// LIT, or when the decoder throws FormulaRateParseException. For example, an SUI field
        /// with "PERCENT = (2.7);" yields 2.7.
        /// </summary>
        public decimal? DecodeValue(string formulaString, string stateAbbreviation)
        {
            decimal? rate = null;
            if (formulaString != null)
            {
                try
                {
                    switch (base.PayrollTaxType)
                    {
                        case Sage.Zenvato.DataTypes.PayrollTaxType.SUI:
                            rate = new decimal?(DecodeSUIPercentage(formulaString));
                            break;

                        case Sage.Zenvato.DataTypes.PayrollTaxType.SecondarySUI:
                            // Secondary SUI in Oregon stores its rate under R instead of PERCENT,
                            // so the state selects the decoder.
                            if (PayrollSetupWizardUtils.IsOregonState(stateAbbreviation))
                            {
                                rate = new decimal?(DecodeOregonSecondarySUIPercentage(formulaString));
                            }
                            else
                            {
                                rate = new decimal?(DecodeSecondarySUIPercentage(formulaString));
                            }
                            break;

                        case Sage.Zenvato.DataTypes.PayrollTaxType.LIT:
                            rate = new decimal?(DecodeLITPercentage(formulaString));
                            break;
                    }
                }
                catch (FormulaRateParseException)
                {
                    rate = null;
                }
            }
            return rate;
        }

        public static decimal DecodeSUIPercentage(string formulaString)
        {
            decimal rate = 0.0M;
            // Case-insensitive. It finds the first "PERCENT = n;" with optional spaces and an
            // optional pair of parentheses around n, anywhere in the text.
            Regex regex = new Regex("PERCENT *= *\\(? *(?<rate>[0-9.]+) *\\)? *;", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match match = regex.Match(formulaString);
            // Groups.Count counts the groups the pattern defines, not successful captures, so a
            // failed match also enters this block. Parsing its capture then fails and is rethrown
            // as FormulaRateParseException.
            if (match.Groups.Count > 1)
            {
                try
                {
                    // The pattern admits any run of digits and dots. "1.2.3" matches, but
                    // decimal.Parse rejects it, and the catch turns that into
                    // FormulaRateParseException.
                    rate = decimal.Parse(match.Groups["rate"].Value);
                    return rate;
                }
                catch
                {
                    throw new FormulaRateParseException();
                }
            }
            throw new FormulaRateParseException();
        }

        public static decimal DecodeSecondarySUIPercentage(string formulaString)
        {
            decimal rate = 0.0M;
            Regex regex = new Regex("PERCENT *= *\\(? *(?<rate>[0-9.]+) *\\)? *;", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match match = regex.Match(formulaString);
            if (match.Groups.Count > 1)
            {
                try
                {
                    rate = decimal.Parse(match.Groups["rate"].Value);
                    return rate;
                }
                catch
                {
                    throw new FormulaRateParseException();
                }
            }
            throw new FormulaRateParseException();
        }

        public static decimal DecodeOregonSecondarySUIPercentage(string formulaString)
        {
            decimal rate = 0.0M;
            // The pattern has no word boundary before R. It takes the first "R = n;" in the text,
            // even when R ends a longer name.
            Regex regex = new Regex("R *= *\\(? *(?<rate>[0-9.]+) *\\)? *;", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match match = regex.Match(formulaString);
            if (match.Groups.Count > 1)
            {
                try
                {
                    rate = decimal.Parse(match.Groups["rate"].Value);
                    return rate;
                }
                catch
                {
                    throw new FormulaRateParseException();
                }
            }
            throw new FormulaRateParseException();
        }

        public static decimal DecodeLITPercentage(string formulaString)
        {
            decimal rate = 0.0M;
            Regex regex = new Regex("PERCENT *= *\\(? *(?<rate>[0-9.]+) *\\)? *;", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match match = regex.Match(formulaString);
            if (match.Groups.Count > 1)
            {
                try
                {
                    rate = decimal.Parse(match.Groups["rate"].Value);
                    return rate;
                }
                catch
                {
                    throw new FormulaRateParseException();
                }
            }
            throw new FormulaRateParseException();
        }

        public UserTaxTable CreateTaxFormula(string stateAbbreviation, bool isCompanyField, decimal? userRate, decimal limit, GovernmentType govrmtType, string locality, bool showOnReport)
        {
            // The current GL period's year selects which year's tax table is looked up, and it
            // also goes into the full formula name.
            uint yearOfCurrentPeriod = GLPeriods.Instance.YearOfCurrentPeriod;
            string formulaID = null;
            string baseFormulaName = null;
            string formulaTemplate = null;
            string[] formulaArguments = null;
            bool takesLimit = false;
            decimal rate = 0.0M;
            // A missing user rate is written into the formula as 0.
            if (userRate.HasValue)
            {
                rate = userRate.Value;
            }
            switch (base.PayrollTaxType)
            {
                case Sage.Zenvato.DataTypes.PayrollTaxType.SUI:
                    formulaID = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_FormulaID;
                    baseFormulaName = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_FormulaName;
                    formulaTemplate = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_StateUnempIns_Formula;
                    // takesLimit marks templates that take the wage limit as {0} and the rate as
                    // {1}. The others take only the rate as {0}.
                    takesLimit = true;
                    break;

                case Sage.Zenvato.DataTypes.PayrollTaxType.SecondarySUI:
                    // Employee-side secondary SUI always uses the Oregon employee template,
                    // whatever the state, and does not take the limit.
                    if (!isCompanyField)
                    {
                        formulaID = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_FormulaID;
                        baseFormulaName = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_SecondaryStateUnempIns_FormulaName;
                        formulaTemplate = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_OregonSecondaryStateUnempIns_Formula;
                    }
                    else if (PayrollSetupWizardUtils.IsOregonState(stateAbbreviation))
                    {
                        formulaID = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaID;
                        baseFormulaName = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaName;
                        formulaTemplate = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_OregonSecondaryStateUnempIns_Formula;
                    }
                    else
                    {
                        formulaID = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaID;
                        baseFormulaName = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_FormulaName;
                        formulaTemplate = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Company_SecondaryStateUnempIns_Formula;
                        takesLimit = true;
                    }
                    break;

                case Sage.Zenvato.DataTypes.PayrollTaxType.LIT:
                    formulaID = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_LocalIncome_FormulaID;
                    baseFormulaName = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_LocalIncome_FormulaName;
                    formulaTemplate = Properties.Resources.PayrollSetup_SetupPayrollTaxes_Employee_LocalIncome_Formula;
                    break;
            }
            // A nonblank formula name already set on the field replaces the resource name.
            // Surrounding spaces are trimmed off.
            if (base.FormulaName.Trim() != string.Empty)
            {
                baseFormulaName = base.FormulaName.Trim();
            }
            if (takesLimit)
            {
                // With limit 7000 and rate 2.7, the arguments become "7000.00" and "2.70000",
                // which the template receives as {0} and {1}.
                formulaArguments = new string[] { limit.ToString("#0.00"), rate.ToString("#0.00000") };
            }
            else
            {
                formulaArguments = new string[] { rate.ToString("#0.00000") };
            }
            // The ID and the name are both prefixed with the state, so each state gets its own
            // table for the same tax.
            string newFormulaID = PayrollSetupWizardUtils.PrefixStringWithState(stateAbbreviation, formulaID);
            string formulaName = PayrollSetupWizardUtils.PrefixStringWithState(stateAbbreviation, baseFormulaName);
            string formula = string.Format(formulaTemplate, formulaArguments);
            // When this year's table already exists, it keeps its type, classification, residence,
            // filing status and report flag. Only Name and Formula are overwritten below.
            var taxTable = Sage.Zenvato.BusinessLogic.UserTaxTable.GetUserTaxTableByName(formulaName, yearOfCurrentPeriod);
            if (taxTable == null)
            {
                taxTable = new Sage.Zenvato.BusinessLogic.UserTaxTable();
                taxTable.GenerateUniqueId(newFormulaID);
                // A new table copies its settings from last year's table of the same name when one
                // exists. Otherwise it gets the defaults from the caller's arguments.
                UserTaxTable lastYearTable = Sage.Zenvato.BusinessLogic.UserTaxTable.GetUserTaxTableByName(formulaName, yearOfCurrentPeriod - 1);
                if (lastYearTable == null)
                {
                    taxTable.TaxType = TaxType.Payroll;
                    taxTable.Classification = FormulaClassification.Employer;
                    taxTable.GovernmentType = (short)govrmtType;
                    taxTable.Residence.State = stateAbbreviation;
                    taxTable.Residence.Locality = locality;
                    taxTable.FilingStatus = 3;
                    taxTable.TaxReport = showOnReport;
                }
                else
                {
                    taxTable.TaxType = lastYearTable.TaxType;
                    taxTable.Classification = lastYearTable.Classification;
                    taxTable.GovernmentType = lastYearTable.GovernmentType;
                    taxTable.Residence.State = lastYearTable.Residence.State;
                    taxTable.Residence.Locality = lastYearTable.Residence.Locality;
                    taxTable.FilingStatus = lastYearTable.FilingStatus;
                    taxTable.TaxReport = lastYearTable.TaxReport;
                }
            }
            // Name is set to the full year-qualified form on both new and existing tables. The
            // formula text always reflects the current rate and limit.
            string fullFormulaName = Sage.Zenvato.BusinessLogic.UserTaxTable.CreateFullFormulaName(formulaName, yearOfCurrentPeriod);
            taxTable.Name = fullFormulaName;
            taxTable.Formula = formula;
            return taxTable;
        }
    }
}
