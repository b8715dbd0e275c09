namespace Sage.Zenvato.DataTypes
{
    /**
   *
   * Enumeration of the W2 IDs that are in common in the box locations of the various W2
   * forms for multiple years This provides a mapping which W2BoxLocation id should be used
   * in the body of the W2 in the corresponding location of the IRS W2 form for a given tax
   * year.  Each year will have its own mapping for the positions.
   *
   * Note That these are the W2BoxLocationID in the PayrollFields collection
   *
   * These enumerations are used by peach2k.cpp via a custom control on the W2 form to draw the
   * amount in the needed locations for pixel perfect placement of text.
   *
   * To find which W2 box location corresponds to which enumeration below:
   *
   * 1. Find the appropriate W2 form in the taxtables db categorized by year
   * correspondig to the year you are modifying or testing For a 2019 W2 it is the row in
   * TaxForms where FormTypeID=8 and TaxYear=2019 You can then look at where you want to
   * information to print for each field on the form at 2019. Take note of the following:
   * PrefinedPayrollFieldMappingID - pick each fields value in this column, and find the
   * matching PrefinedPayrollFieldMappingID in the PrefinedPayrollFieldMapping, note the
   * matching PrefinedPayrollFieldMapping.Description value, then replace spaces in
   * PrefinedPayrollFieldMapping.Description value with underscores, remove all other special
   * charaters, this will form the name for each of the W2BoxIndex values found below PositionTop
   * - pick each fields value in this column, and find the matching FD_W2Box1PositionVertical
   * in the W2BoxIndex list below, and then replace its number with the PositionTop number
   *
   * You can copy and update existing rows to get a new year mapped as the box positions
   * usually stay the same year after year.
   */
    public enum W2BoxIndex
    {
        // Special case - none of the below, or possibly use PayrollFields.ID for custom locations.
        W2_None = -1,

        // value main form2
        W2_AllocatedTips = 7,

        W2_AdvanceEIC = 8,

        W2_FIT_Withheld = 9,

        /// <summary>
        /// The trailing box numbers describe the 2019 form; other years may place the same ID in a
        /// different box.
        /// </summary>
        W2_FIT_Gross = 10, // 2019 Box 1 Wages, tips, other compensation

        W2_FICA_Withheld = 11,

        W2_FICA_Gross = 12, // 2019 Box 3 Social security wages

        W2_FICA_Tips = 13,

        W2_Medicare_Gross = 14, // 2019 Box 5 Medicare wages and tips

        W2_Medicare = 15,

        W2_Nonqualified = 16,

        W2_GenericField1 = 17,

        W2_GenericField2 = 18,

        W2_GenericField3 = 19,

        W2_GenericField4 = 20,

        W2_GenericField5 = 21,

        W2_Dependent_Care = 22, // 2019 Box 10 Dependent care benefits

        W2_Fringe = 23,

        W2_SIT_Withheld = 24,

        /// <summary>
        /// 26 is skipped, so the local values follow at 27.
        /// </summary>
        W2_SIT_Gross = 25,

        W2_LIT_Withheld = 27,

        W2_LIT_Gross = 28,

        // official w2 by state table1
        W2_FUTA_Gross = 29,

        W2_SUTA_Gross = 30,

        W2_SDI_Gross = 31,

        W2_SETT_Gross = 32,

        W2_SpecialA_Gross = 33,

        W2_SpecialB_Gross = 34,

        // box 14 approved state w2
        W2_FUTA = 35,

        W2_SUTA = 36,

        W2_SDI = 37,

        W2_SETT = 38,

        W2_SpecialA = 39,

        W2_SpecialB = 40,

        W2_SDI_Withheld = 41,

        W2_SUI_Withheld = 42,

        W2_SETT_Withheld = 43,

        W2_Secondary_SUI_Withheld = 44,

        W2_Secondary_SUTA = 45,

        W2_Secondary_SUTA_Gross = 46,

        W2_GenericField6 = 47,

        W2_GenericField7 = 48,

        W2_GenericField8 = 49,

        W2_Special_1 = 50,

        W2_Special_2 = 51,

        W2_Special_3 = 52,

        W2_Special_4 = 53,

        /// <summary>
        /// The custom entries jump to 130, leaving 54 to 129 free.
        /// </summary>
        W2_Custom = 130,

        W2_Custom2 = 131,
        // Members the callers in 093 use; their values follow the highest above.
        EmployersStateTaxDeductedFromWages = 132,
        FUTA = 133,
        FederalIncome = 134,
        FederalUnemploymentCompany = 135,
        FicaMedicareTax = 136,
        FicaOasi = 137,
        LocalityIncomeTax = 138,
        LocalityIncomeTaxCompany = 139,
        NotOnW2 = 140,
        SDI = 141,
        SDI_Employee = 142,
        SUI = 143,
        SUI2 = 144,
        SUTA = 145,
        SUTA2 = 146,
        StateDisabilityInsurance = 147,
        StateIncomeTax = 148,
        StateSpecialA = 149,
        StateSpecialB = 150,
        StateTrainingTax = 151,
        StateUnemploymentCompany = 152,
        StateUnemploymentCompanyAdditionalTax = 153,
        StateUnemploymentEmployee = 154,
        StateUnemploymentEmployeeAdditionalTax = 155,
        TrainingTax = 156,
        WorkersCompUnemployment = 157,
        aUnused = 158,
        m = 159,
    }
}
