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
    UserEnteredFormula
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
    UserEnteredFormula
  }

}
