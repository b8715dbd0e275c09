namespace Sage.Zenvato.DataTypes
{
  /// <summary>
  /// BaseForCompanyContributionType Enum is used to define the type of base for company contribution.
  /// </summary>
  public enum BaseForCompanyContributionType
  {
    /// <summary>
    /// Company contribution is based on percent of employee's base amount contributed.
    /// </summary>
    PercentageOfEmployeeContribution = 0,

    /// <summary>
    /// Company contribution is based on a flat, fixed amount.
    /// </summary>
    FlatDollarAmount,

    /// <summary>
    /// Company contribution is based on an advanced formula type.
    /// </summary>
    AdvancedFormula,

    /// <summary>
    /// Company contribution is based on a user-entered formula
    /// </summary>
    UserEnteredFormula,
    // Members the callers in 093 use; their values follow the highest above.
    Advanced = 4,
    CompanyAdvancedFormula = 5,
    CompanyPerPaycheckDollarAmount = 6,
    CompanyPercentOfEmployeeBeforeTaxDeductions = 7,
    CompanyUserDefinedFormula = 8,
    DeductionAmount = 9,
    EnterFormula = 10,
    Flat = 11,
    Formula = 12,
    FormulaBased = 13,
    PercentOfEmployee = 14,
    Percentage = 15,
    ShowInDollars = 16,
    UserEnteredAmount = 17,
  }

  /// <summary>
  /// BaseForEmployeeContributionType Enum is used to define the type of base for employee contribution.
  /// </summary>
  public enum BaseForEmployeeContributionType
  {
    /// <summary>
    /// Employee contribution is based on percent of employee's wages.
    /// </summary>
    PercentageOfEmployeeWages = 0,

    /// <summary>
    /// Employee contribution is based on a flat, fixed amount.
    /// </summary>
    FlatDollarAmount,

    /// <summary>
    /// Employee contribution is based on a user-entered formula
    /// </summary>
    UserEnteredFormula,
    // Members the callers in 093 use; their values follow the highest above.
    DeductionAmount = 3,
    EmployeeAmountOfEmployerGrossWages = 4,
    EmployeeUserDefinedFormula = 5,
    EnterFormula = 6,
    Standard = 7,
    UserEnteredAmount = 8,
  }

}
