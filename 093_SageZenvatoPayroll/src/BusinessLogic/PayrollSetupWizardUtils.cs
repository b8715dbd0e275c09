using System;
using System.Collections.Generic;
using System.Text;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Payroll.UI;
using Sage.Zenvato.DataTypes;
using System.Collections;
using Sage.Zenvato.UI;


namespace Sage.Zenvato.Payroll.BusinessLogic {
  /// <summary>
  /// Static helpers for the payroll setup wizard: formula naming, default GL accounts, name checks,
  /// benefit category tests and filing and direct deposit flags.
  /// </summary>
  public class PayrollSetupWizardUtils {
    #region Fields

    /// <summary>
    /// Suffix that HasCompanySuffix, RemoveCompanySuffix and AddCompanySuffix match or append,
    /// compared without regard to case.
    /// </summary>
    public const string COMPANY = "_C";

    public const string OLD_COMPANY = "_ER";
    public const string OLD_EMPLOYEE = "_EE";

    // Combo lists for 'Depends On' field.
    public static readonly string[] COMBO_ITEMS_EMPLOYEE = new string[] { "Pre-tax", "Taxable" };
    /// <summary>
    /// Items for the 'Depends On' combo when the field belongs to the company.
    /// </summary>
    public static readonly string[] COMBO_ITEMS_COMPANY = new string[] { "Taxable", "Non-taxable" };

    #endregion
    #region Properties

    /// <summary>
    /// Returns an ArrayList of the current user defined tax tables and the zenvato base tax tables
    /// filtered to include only unique values.
    /// </summary>
    public static ArrayList TaxFormulaList {
      get {
        // The user list is the one returned and extended. Base tax names already in it are
        // skipped, so each name appears once.
        ArrayList taxList = UserTaxTable.GetUniqueTaxNames();
        ArrayList zenvatoBaseTaxesList = ZenvatoTaxTable.GetUniqueTaxNames();

        // IndexOf is case-sensitive, so names that differ only in case are both kept.
        foreach(string taxName in zenvatoBaseTaxesList) if(taxList.IndexOf(taxName) == -1) taxList.Add(taxName);

        // Sorted after merging, so user and base names are interleaved alphabetically.
        taxList.Sort();

        return taxList;
      }
    }

    #endregion
    #region Methods

    #region Helpers 

    #region Name decorators
    /// <summary>
    /// Determine if a string contains the company suffix.
    /// </summary>
    /// <param name="str">string to check</param>
    /// <returns>True/False if string contains compsny suffix.</returns>
    public static bool HasCompanySuffix(string str) {
      // A string that is only the suffix, such as "_C", does not count; the length test requires
      // at least one character before it.
      string temp = str.Trim();

      return (temp.Length > COMPANY.Length) && (String.Compare(temp.Substring(temp.Length - COMPANY.Length), COMPANY, true) == 0);
    }

    /// <summary>
    /// Determine if a string contains the old company suffix.
    /// </summary>
    /// <param name="str">string to check</param>
    /// <returns>True/False if string contains old compsny suffix.</returns>
    public static bool HasOldCompanySuffix(string str) {
      string temp = str.Trim();

      return (temp.Length > OLD_COMPANY.Length) && (String.Compare(temp.Substring(temp.Length - OLD_COMPANY.Length), OLD_COMPANY, true) == 0);
    }

    /// <summary>
    /// Determine if a string contains the old employee suffix.
    /// </summary>
    /// <param name="str">string to check</param>
    /// <returns>True/False if string contains old employee suffix.</returns>
    public static bool HasOldEmployeeSuffix(string str) {
      string temp = str.Trim();

      return (temp.Length > OLD_EMPLOYEE.Length) && (String.Compare(temp.Substring(temp.Length - OLD_EMPLOYEE.Length), OLD_EMPLOYEE, true) == 0);
    }

    /// <summary>
    /// Removes suffixes until none remain, in any mix and order. For example, "Tax_EE_C" becomes
    /// "Tax_EE" and then "Tax". The loop ends because each pass shortens the string.
    /// </summary>
    public static string RemoveAllPayrollFieldSuffix(string name) {
      string temp = name;
      do {
        temp = RemoveCompanySuffix(temp);
        temp = RemoveOldCompanySuffix(temp);
        temp = RemoveOldEmployeeSuffix(temp);
      } while(HasCompanySuffix(temp) || HasOldCompanySuffix(temp) || HasOldEmployeeSuffix(temp));

      return temp;
    }

    /// <summary>
    /// Remove the company suffix from the string passed in.
    /// </summary>
    /// <param name="str">string that maybe the company suffix</param>
    /// <returns>string without suffix</returns>
    public static string RemoveCompanySuffix(string str) {
      // The result is always trimmed, even when there is no suffix to remove.
      string temp = str.Trim();

      if(temp.Length > COMPANY.Length && HasCompanySuffix(temp)) temp = temp.Remove(temp.Length - COMPANY.Length);

      return temp;
    }

    /// <summary>
    /// Remove the old company suffix from the string passed in.
    /// </summary>
    /// <param name="str">string that maybe the old company suffix</param>
    /// <returns>string without suffix</returns>
    public static string RemoveOldCompanySuffix(string str) {
      string temp = str.Trim();

      if(temp.Length > OLD_COMPANY.Length && HasOldCompanySuffix(temp)) temp = temp.Remove(temp.Length - OLD_COMPANY.Length);

      return temp;
    }

    /// <summary>
    /// Remove the old employee suffix from the string passed in.
    /// </summary>
    /// <param name="str">string that maybe the old employee suffix</param>
    /// <returns>string without suffix</returns>
    public static string RemoveOldEmployeeSuffix(string str) {
      string temp = str.Trim();

      if(temp.Length > OLD_EMPLOYEE.Length && HasOldEmployeeSuffix(temp)) temp = temp.Remove(temp.Length - OLD_EMPLOYEE.Length);

      return temp;
    }

    /// <summary>
    /// Add the compay suffix to the string.
    /// </summary>
    /// <param name="str">string to add company suffix to</param>
    /// <returns>returns a string with the company suffix</returns>
    public static string AddCompanySuffix(string str) {
      // No trimming and no check for an existing suffix, so calling it twice gives "X_C_C".
      return str + COMPANY;
    }

    /// <summary>
    /// Add the old compay suffix to the string.
    /// </summary>
    /// <param name="str">string to add old company suffix to</param>
    /// <returns>returns a string with the old company suffix</returns>
    public static string AddOldCompanySuffix(string str) {
      return str + OLD_COMPANY;
    }
    #endregion

    /// <summary>
    /// Add appropriate suffix to the string to indicate if the field is used for
    /// defining an employee field or a company field.
    /// </summary>
    /// <param name="entityType">enum indicating the type of entity</param>
    /// <param name="str">name of the field (formula ID)</param>
    /// <returns>returns a string with the formula id suffix</returns>
    public static string AddFormulaIDSuffix(PayrollFieldsEntityType entityType, string str) {
      // The trimmed value is returned only for None. For Company and Employee the untrimmed str is
      // formatted with a space before the resource suffix, so trailing spaces in str are kept.
      string result = str.TrimEnd(' ');

      if(entityType != PayrollFieldsEntityType.None) {
        if(entityType == PayrollFieldsEntityType.Company) result = string.Format("{0} {1}", str, Sage.Zenvato.Payroll.Properties.Resources.Payroll_FormulaID_Company_Suffix);
        if(entityType == PayrollFieldsEntityType.Employee) result = string.Format("{0} {1}", str, Sage.Zenvato.Payroll.Properties.Resources.Payroll_FormulaID_Employee_Suffix);
      }

      return result;
    }

    /// <summary>
    /// Add appropriate suffix to the string to indicate if the field is used for
    /// defining an employee field or a company field.
    /// </summary>
    /// <param name="entityType">enum indicating the type of entity</param>
    /// <param name="str">name of the field (formula ID)</param>
    /// <returns>returns a string with the formula id suffix</returns>
    public static string AddOldFormulaIDSuffix(PayrollFieldsEntityType entityType, string str) {
      // Works like AddFormulaIDSuffix but uses the old company and employee resource suffixes.
      string result = str.TrimEnd(' ');

      if(entityType != PayrollFieldsEntityType.None) {
        if(entityType == PayrollFieldsEntityType.Company) result = string.Format("{0} {1}", str, Sage.Zenvato.Payroll.Properties.Resources.Payroll_FormulaID_Old_Company_Suffix);
        if(entityType == PayrollFieldsEntityType.Employee) result = string.Format("{0} {1}", str, Sage.Zenvato.Payroll.Properties.Resources.Payroll_FormulaID_Old_Employee_Suffix);
      }

      return result;
    }

    /// <summary>
    /// Add appropriate suffix to the string to indicate if the field is used for
    /// defining an employee field or a company field.
    /// </summary>
    /// <param name="entityType">enum indicating the type of entity</param>
    /// <param name="str">name of the field (formula name)</param>
    /// <returns>returns a string with the formula name suffix</returns>
    public static string AddFormulaNameSuffix(PayrollFieldsEntityType entityType, string str) {
      // There is no None branch here. Every type other than Company, None included, gets the
      // employee name suffix.
      string result = str.TrimEnd(' ');

      if(entityType == PayrollFieldsEntityType.Company)
        result = string.Format("{0} {1}", str, Sage.Zenvato.Payroll.Properties.Resources.Payroll_FormulaName_Company_Suffix);
      else
        result = string.Format("{0} {1}", str, Sage.Zenvato.Payroll.Properties.Resources.Payroll_FormulaName_Employee_Suffix);

      return result;
    }

    /// <summary>
    /// Prefix the input string with the letters for the state.
    /// Input is normally of the form "**Name" we strip of the "**" and then
    /// prepend "CA" (if that's the state). which is what's returned in this 
    /// example.
    /// </summary>
    /// <param name="stateAbbreviation">state to prefix string with</param>
    /// <param name="formulaID">string we're prefixing - normally "**..."</param>
    /// <returns>the passed in string with its prefix replaced by The state's abbreviation.
    /// For example - CA**EIC becomes CAEIC</returns>
    public static string PrefixStringWithState(string stateAbbreviation, string formulaID) {
      // Only a leading "**" followed by a character other than '*' is replaced. "**EIC" with "CA"
      // becomes "CAEIC", while "***X", "**" and plain names come back trimmed and otherwise
      // unchanged.
      string prefixID = formulaID.Trim();
      string returnName = prefixID;

      if(prefixID.Length >= 2 && prefixID[0] == '*' && prefixID[1] == '*' && prefixID.Length >= 3 && prefixID[2] != '*') {
        returnName = string.Format("{0}{1}", stateAbbreviation.Trim(), prefixID.Substring(2));
      }

      return returnName;
    }

    /// <summary>
    /// Returns the record number for a valid GL account for a given PayrollBenefitType. If the first default
    /// account does not exist then the second default account is used.
    /// </summary>
    /// <param name="defAcntType">GL Account Default Type</param>
    /// <returns>Returns the record number for a valid account for a given PayrollBenefitType or returns 0 
    ///          if neither accounts are found</returns>
    public static uint GetDefaultGLAcccount(DefaultAcntTypes defAcntType) {
      // Slot 0 is the first default account description and slot 1 the fallback. A slot left unset
      // stays null.
      string[] acntsInfo = new string[2];
      switch(defAcntType) {
        case DefaultAcntTypes.EmployeeCompensation: {
            acntsInfo[0] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_Acnt_EmpCompensation1;
            acntsInfo[1] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_Acnt_EmpCompensation2;
            break;
          }
        case DefaultAcntTypes.Insurance:
        case DefaultAcntTypes.Retirement:
        // Insurance, retirement and FSA share a single default account and have no fallback, so
        // slot 1 stays null.
        case DefaultAcntTypes.FlexibleSpending: {
            acntsInfo[0] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_Acnt_RetirementsInsurance;
            break;
          }
        case DefaultAcntTypes.Taxes: {
            acntsInfo[0] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_Acnt_Taxes1;
            acntsInfo[1] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_Acnt_Taxes2;
            break;
          }
        // EmployeeCompensation is handled above, so only values outside the enum reach here. Zero
        // means no account.
        default: return 0;
      }
      System.Collections.Generic.List<Sage.Zenvato.BusinessLogic.Account.AcntInfoForDescription> acntPrimInfo;
      Sage.Zenvato.BusinessLogic.Account.AccountRecordNbrForDescription(acntsInfo[0], out acntPrimInfo);
      // When several accounts match the description, the first one returned is used.
      if(acntPrimInfo.Count > 0) {
        return acntPrimInfo[0].AcntRecNbr;
      }
      // The null check skips the fallback lookup for types that define only one description.
      if(acntsInfo[1] != null) {
        Sage.Zenvato.BusinessLogic.Account.AccountRecordNbrForDescription(acntsInfo[1], out acntPrimInfo);
        if(acntPrimInfo.Count > 0) {
          return acntPrimInfo[0].AcntRecNbr;
        }
      }
      return 0;
    }

    /// <summary>
    /// Returns the record number for a valid GL expense account for a given PayrollBenefitType. If the first default
    /// account does not exist then the second default account is used.
    /// </summary>
    /// <param name="defAcntType">GL Account Default Type</param>
    /// <returns>Returns the record number for a valid expense account for a given PayrollBenefitType or 0 if neither
    ///          accounts are found
    /// </returns>
    public static uint GetDefaultExpenseAcccount(DefaultAcntTypes defAcntType) {
      string[] acntsInfo = new string[2];
      switch(defAcntType) {
        // Every type handled here sets both descriptions, so the fallback is looked up without a
        // null check. EmployeeCompensation has no default expense account and returns 0.
        case DefaultAcntTypes.Insurance:
        case DefaultAcntTypes.Retirement:
        case DefaultAcntTypes.FlexibleSpending: {
            acntsInfo[0] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_ExpenseAcnt_RetirementsInsurance1;
            acntsInfo[1] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_ExpenseAcnt_RetirementsInsurance2;
            break;
          }
        case DefaultAcntTypes.Taxes: {
            acntsInfo[0] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_ExpenseAcnt_Taxes1;
            acntsInfo[1] = Sage.Zenvato.Payroll.Properties.Resources.Payroll_Default_ExpenseAcnt_Taxes2;
            break;
          }
        default: return 0;
      }
      System.Collections.Generic.List<Sage.Zenvato.BusinessLogic.Account.AcntInfoForDescription> acntInfo;
      Sage.Zenvato.BusinessLogic.Account.AccountRecordNbrForDescription(acntsInfo[0], out acntInfo);
      if(acntInfo.Count > 0) {
        return acntInfo[0].AcntRecNbr;
      }
      Sage.Zenvato.BusinessLogic.Account.AccountRecordNbrForDescription(acntsInfo[1], out acntInfo);
      if(acntInfo.Count > 0) {
        return acntInfo[0].AcntRecNbr;
      }
      return 0;
    }

    #endregion

    #region Pay Types Panel

    /// <summary>
    /// Check for a non-blank string, used when we're activating the Apply button.
    /// </summary>
    /// <param name="name">string to evaluate</param>
    /// <returns>true if valid</returns>
    public static bool ValidateNonBlankPayTypeName(string name) {
      // Whitespace-only names pass this check; only null or empty fails.
      return (!string.IsNullOrEmpty(name));
    }

    /// <summary>
    /// Check the legality of the pay type name, can start with letters and contain numbers but the first character 
    /// cannot be a number.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static bool ValidateIsValidPayTypeName(string name) {
      // Requires at least two characters, and the first may not be a digit. Only letters, digits
      // and '_' are allowed. For example, "A1" and "_x" pass, while "A" and "1A" fail.
      bool isValid = true;
      int i = 0;

      // name[0] is read before the length test, so an empty string throws rather than returning
      // false.
      isValid = (!char.IsDigit(name[0]) && name.Length > 1);

      for(i = 0; isValid && i < name.Length; i++) {
        isValid = (char.IsDigit(name[i]) || char.IsLetter(name[i]) || name[i] == '_');
      }

      return isValid;
    }
    #endregion
    #region Formulas Panel
    /// <summary>
    /// Create a new user tax table using the settings passed in.
    /// </summary>
    /// <param name="formulaPrefix">the prefix for the field</param>
    /// <param name="formulaIDBase">the base of the ID</param>
    /// <param name="formulaNameBase">the base of the name</param>
    /// <param name="contributor">is the tax computed for an employee or company</param>
    /// <param name="formulaTemplate">the base of the formula</param>
    /// <param name="formulaArgs">the formulat args to fill the formulaTemplate with.</param>
    /// <param name="taxType">is the tax amountBased or percentBased</param>
    /// <param name="formulaClassification">is the classification a withholding or benifit tax</param>
    /// <param name="governmentType">what is the entity that collects the tax</param>
    /// <param name="locality">what is the local of the tax, e.g. city, county, country</param>
    /// <param name="filingStatus">what is the filing status</param>
    /// <param name="taxReport">whether the tax is reported</param>
    /// <returns>A new UserTaxTable object</returns>
    public static UserTaxTable CreateFormulaObject(string formulaPrefix, string formulaIDBase, string formulaNameBase,
        PayrollFieldsEntityType contributor, string formulaTemplate, string[] formulaArgs, TaxType taxType, FormulaClassification formulaClassification,
        GovernmentType governmentType, string locality, FilingStatus filingStatus, bool taxReport) {
      // Formulas are looked up and named per fiscal year of the current GL period.
      uint currentYear = GLPeriods.Instance.YearOfCurrentPeriod;

      string baseFormulaID = formulaIDBase;
      string baseFormulaName = formulaNameBase;

      // With a prefix, a "**" placeholder in both the ID and the name is replaced by the state
      // abbreviation.
      if(!String.IsNullOrEmpty(formulaPrefix)) {
        baseFormulaID = PrefixStringWithState(formulaPrefix, formulaIDBase);
        baseFormulaName = PrefixStringWithState(formulaPrefix, formulaNameBase);
      }

      // The name gets the formula ID suffix, not the formula name suffix. For contributor None no
      // suffix is added, and only trailing spaces are trimmed.
      baseFormulaName = AddFormulaIDSuffix(contributor, baseFormulaName);

      string fullFormulaName = UserTaxTable.CreateFullFormulaName(baseFormulaName, currentYear);
      string formula = string.Format(formulaTemplate, formulaArgs);

      // First we need to check if a formula by this name already exists
      UserTaxTable taxTable = UserTaxTable.GetUserTaxTableByName(baseFormulaName, currentYear);

      // If not, create one
      if(taxTable == null) {
        taxTable = new UserTaxTable();
        // A unique ID is generated only for a new table. An existing table keeps its ID and has
        // every other field below overwritten.
        taxTable.GenerateUniqueId(baseFormulaID);
      }

      taxTable.Name = fullFormulaName;
      taxTable.Formula = formula;
      taxTable.TaxType = taxType;
      taxTable.Classification = formulaClassification;
      taxTable.GovernmentType = (short)governmentType;
      taxTable.Residence.Locality = locality;
      taxTable.FilingStatus = (short)filingStatus;
      taxTable.TaxReport = taxReport;

      // Nothing is saved here; the caller must persist the returned table.
      return taxTable;
    }

    /// <summary>
    /// Determines if a given UserTaxTable already exists for the current year.
    /// </summary>
    /// <param name="baseFormulaName">the base of the name</param>
    /// <returns>A bool that determines if the formula name exists or not.</returns>
    public static bool DoesFormulaNameExistForCurrentYear(string baseFormulaName) {
      return Sage.Zenvato.BusinessLogic.UserTaxTable.GetUserTaxTableByName(baseFormulaName, GLPeriods.Instance.YearOfCurrentPeriod) != null;
    }
    #endregion
    #region Payroll Options Panel
    /// <summary>
    /// is this an EFile registered state
    /// </summary>
    public static bool EFileRegisterdState {
      get {
        //Check to see if there is an EFile registration stamped in the statedata
        if(PayrollSetupWizardStateData.Instance.GetIntegerValue("CompanyPolicy", "TaxRegisteredWithEFile", -1) == -1)
          if(PayrollService.HasEFileSubscription()) {
            PayrollSetupWizardStateData.Instance.SaveIntegerValue("CompanyPolicy", "TaxRegisteredWithEFile", 1);
          } else {
            PayrollSetupWizardStateData.Instance.SaveIntegerValue("CompanyPolicy", "TaxRegisteredWithEFile", 0);
          }

        //Now return the registration
        int state = PayrollSetupWizardStateData.Instance.GetIntegerValue("CompanyPolicy", "TaxRegisteredWithEFile", -1);
        // Any stored value other than 1 or 0 reads as not registered.
        bool isRegistered = false;
        if(state == 1) {
          isRegistered = true;
        } else if(state == 0) {
          isRegistered = false;
        }
        return isRegistered;
      }
    }

    /// <summary>
    /// is dd registerd state
    /// </summary>
    public static bool DirectDepositRegisterdState {
      get {
        // If there is no direct deposit registeration (Zenvato Passport) in the statedata then check status (set by main app)
        if(PayrollSetupWizardStateData.Instance.GetIntegerValue("CompanyPolicy", "DirectDepositActive", -1) == -1)
          // If checkbox is checked set active in statedata to 1 else 0
          if(Company.Instance.DirectDepositActive) {
            PayrollSetupWizardStateData.Instance.SaveIntegerValue("CompanyPolicy", "DirectDepositActive", 1);
          } else {
            PayrollSetupWizardStateData.Instance.SaveIntegerValue("CompanyPolicy", "DirectDepositActive", 0);
          }

        //Now return the state registration
        int state = PayrollSetupWizardStateData.Instance.GetIntegerValue("CompanyPolicy", "DirectDepositActive", -1);
        bool isRegistered = false;
        if(state == 1) {
          isRegistered = true;
        } else if(state == 0) {
          isRegistered = false;
        }
        return isRegistered;
      }
    }

    /// <summary>
    /// An empty or null string throws, since index 0 is read unconditionally.
    /// </summary>
    public static string UCFirst(string strName) {
      // Uppercase the first character in a string
      StringBuilder sOrigStr = new StringBuilder(strName);
      // The replace is limited to index 0 with a count of 1, so later copies of the same character
      // are left as they are.
      sOrigStr = sOrigStr.Replace(sOrigStr[0], Char.ToUpper(sOrigStr[0]), 0, 1);

      return sOrigStr.ToString();
    }

    #endregion
    #region Insurance Benefit Setup Panel

    /// <summary>
    /// Returns whether a PayrollField's category/subcategory is explicitly equal to the insurance category.
    /// </summary>
    /// <param name="cat">PayrollField category</param>
    /// <param name="subcat">PayrollField subcategory</param>
    /// <returns>The comparison</returns>
    public static bool IsInsuranceBenefitType(Sage.Zenvato.DataTypes.PayrollFieldCategory cat, Sage.Zenvato.DataTypes.PayrollBenefitType subcat) {
      bool isInsurance = false;
      if(cat ==
          Sage.Zenvato.DataTypes.PayrollFieldCategory.InsuranceBenefits &&
          ((int)subcat >= 300 &&
          (int)subcat < 400)) {
        isInsurance = true;
      }

      return isInsurance;
    }

    /// <summary>
    /// Returns whether a PayrollField's category/subcategory is explicitly equal to the retirement category.
    /// </summary>
    /// <param name="cat">PayrollField category</param>
    /// <param name="subcat">PayrollField subcategory</param>
    /// <returns>The comparison</returns>
    public static bool IsRetirementBenefitType(Sage.Zenvato.DataTypes.PayrollFieldCategory cat, Sage.Zenvato.DataTypes.PayrollBenefitType subcat) {
      bool isRetirement = false;
      if(cat ==
          Sage.Zenvato.DataTypes.PayrollFieldCategory.InsuranceBenefits &&
          ((int)subcat >= 400 &&
          (int)subcat < 500)) {
        isRetirement = true;
      }

      return isRetirement;
    }

    /// <summary>
    /// Returns whether a PayrollField's category/subcategory is explicitly equal to the FSA category.
    /// </summary>
    /// <param name="cat">PayrollField category</param>
    /// <param name="subcat">PayrollField subcategory</param>
    /// <returns>The comparison</returns>
    public static bool IsFSABenefitType(Sage.Zenvato.DataTypes.PayrollFieldCategory cat, Sage.Zenvato.DataTypes.PayrollBenefitType subcat) {
      bool isFSA = false;
      if(cat ==
          Sage.Zenvato.DataTypes.PayrollFieldCategory.InsuranceBenefits &&
          ((int)subcat >= 500 &&
          (int)subcat < 503)) {
        isFSA = true;
      }

      return isFSA;
    }

    /// <summary>
    /// Returns whether a PayrollField's category/subcategory is explicitly equal to the vacation category.
    /// </summary>
    /// <param name="cat">PayrollField category</param>
    /// <param name="subcat">PayrollField subcategory</param>
    /// <returns>The comparison</returns>
    public static bool IsVacationBenefitType(Sage.Zenvato.DataTypes.PayrollFieldCategory cat, Sage.Zenvato.DataTypes.PayrollBenefitType subcat) {
      bool isVacation = false;
      if(cat ==
          Sage.Zenvato.DataTypes.PayrollFieldCategory.EmployeeAccrual &&
          ((int)subcat >= 100 &&
          (int)subcat < 200)) {
        isVacation = true;
      }

      return isVacation;
    }

    /// <summary>
    /// Returns whether a PayrollField's category/subcategory is explicitly equal to the sick category.
    /// </summary>
    /// <param name="cat">PayrollField category</param>
    /// <param name="subcat">PayrollField subcategory</param>
    /// <returns>The comparison</returns>
    public static bool IsSickTimeBenefitType(Sage.Zenvato.DataTypes.PayrollFieldCategory cat, Sage.Zenvato.DataTypes.PayrollBenefitType subcat) {
      bool isSickTime = false;
      if(cat == Sage.Zenvato.DataTypes.PayrollFieldCategory.EmployeeAccrual
          &&
          ((int)subcat >= 200 &&
          (int)subcat < 300)) {
        isSickTime = true;
      }

      return isSickTime;
    }

    /// <summary>
    /// Determines if a given insurance benefit type is valid to save.
    /// </summary>
    /// <param name="fieldIndex">Index of the employee/company payroll field</param>
    /// <param name="cat">CompanyBenefitType enum object</param>
    /// <returns>Returns true if is duplicate employee benefit</returns>
    public static bool IsDuplicateBenefitType(int fieldIndex, Sage.Zenvato.DataTypes.PayrollFieldCategory cat, Sage.Zenvato.DataTypes.PayrollBenefitType subcat) {
      // Among insurance types, only the two dental types are checked for duplicates. Every other
      // insurance subtype always counts as not a duplicate.
      if(IsInsuranceBenefitType(cat, subcat) && subcat != PayrollBenefitType.Insur_Benefits_Dental_Patient && subcat != PayrollBenefitType.Insur_Benefits_Dental_ER)
        return false; // we are only checking for duplicate types insurance policy type so just return
      // Which table is searched depends on whether fieldIndex is a valid employee field index. An
      // index of 0 from a find call means not found.
      if(PayrollField.IsValidEmployeePayrollFieldIndex(fieldIndex))
        return (PayrollField.FindEmployeePayrollFieldIndex(cat, subcat) > 0);
      return (PayrollField.FindCompanyPayrollFieldIndex(cat, subcat) > 0);
    }

    /// <summary>
    /// Attempts to find the corresponding company payroll field for an employee payroll field.
    /// If found then it will link for future retrieval, else it will mark its RelatedField index as 0.
    /// </summary>
    /// <param name="employeeField">Employee payroll field that is being setup</param>
    /// <returns>True if it was attempted, else false</returns>
    public static bool CrossLinkToCompanyField(PayrollField employeeField) {
      // When no matching company field is found, employeeField.RelatedField is left unchanged, not
      // set to 0.
      int companyFieldIndex = PayrollField.FindCompanyPayrollFieldIndex(
          employeeField.PayrollFieldCategory,
          employeeField.BenefitType);

      if(companyFieldIndex > 0) {
        PayrollField companyField = new PayrollField(companyFieldIndex);

        // Both sides are linked so that either field can find the other. Saving the company field
        // is not done here.
        companyField.RelatedField = employeeField.Index;

        employeeField.RelatedField = companyFieldIndex;

        return true;
      }

      return false;
    }

    /// <summary>
    /// Attempts to find the corresponding employee payroll field for an company payroll field.
    /// If found then it will link for future retrieval, else it will mark its RelatedField index as 0.
    /// </summary>
    /// <param name="companyField">Company payroll field that is being setup</param>
    /// <returns>True if it was attempted, else false</returns>
    public static bool CrossLinkToEmployeeField(PayrollField companyField) {
      int employeeFieldIndex = PayrollField.FindEmployeePayrollFieldIndex(
          companyField.PayrollFieldCategory,
          companyField.BenefitType);

      if(employeeFieldIndex > 0) {
        // Only a new PayrollField built from the index is updated. Whether that change persists
        // depends on PayrollField.
        PayrollField employeeField = new PayrollField(employeeFieldIndex);

        employeeField.RelatedField = companyField.Index;

        companyField.RelatedField = employeeFieldIndex;

        return true;
      }

      return false;
    }

    #endregion

    #endregion

    /// <summary>
    /// This function will decode special formula code strings.  it will return the parameter value
    /// normally used in locality tax functions such as percentNCRSACS("TypeID##1001",BasisValue)
    /// </summary>
    /// <param name="formulaString">Such as tax type such as percentNCRASACS.  The string needs to exact match the formula template</param>
    /// <param name="tokenToFind">The parameter token we're searching for - plus its value: such as "TypeID##"</param>
    /// <param name="endOfString">The character we're searching for at the end of the value.  the token such as ")"</param>
    /// <returns>returns "" if the token is not found</returns>
    public static string DecodeASpecialString(string formulaString, string tokenToFind, string endOfString) {
      string returnValue = string.Empty;
      string localTokenToFind = tokenToFind;
      // If the token is missing, IndexOf returns -1, so indexBegin becomes Length - 1. The check
      // below rejects that case. For example, in f("TypeID##1001",x) with token "TypeID##" and end
      // "\"", the result is "1001".
      int indexBegin = formulaString.IndexOf(localTokenToFind) + localTokenToFind.Length;
      int indexEnd = (formulaString.IndexOf(endOfString, indexBegin)) - indexBegin;
      // An end marker that is missing gives a negative length, and an empty string is returned.
      if(indexBegin >= localTokenToFind.Length && indexEnd >= 0)
        returnValue = formulaString.Substring(indexBegin, indexEnd);
      return returnValue;
    }

    public static bool IsOregonState(string state) {
      // Compared without regard to case and with both sides trimmed. A null state throws.
      return String.Compare(state.Trim(), Sage.Zenvato.Payroll.Properties.Resources.PayrollSetup_SetupPayrollTaxes_OregonStateAbbreviation.Trim(), true) == 0;
    }

    #region General Enums
    public enum DefaultAcntTypes {
      EmployeeCompensation,
      Retirement,
      Insurance,
      FlexibleSpending,
      Taxes,
    }

    public enum PayrollFieldsEntityType {
      Employee,
      Company,
      None,
    }
    #endregion
  }
}
