namespace Sage.Zenvato.DataTypes
{
    public enum PayrollFieldCategory
    {
        /// <summary>
        /// Left Undefined so that we can detect when it's not been set - never used outside minor dev debugging
        /// </summary>
        Undefined = 0,

        /// <summary>Pay CheckRegister Categories</summary>
        GrossWages = 1,

        /// <summary>Meals. IS IGNORED IF ASSIGNED TO W-2 BOX CODE</summary>
        Meals = 100,

        /// <summary>Tips. NOT USED</summary>
        Tips = 101,

        /// <summary>Taxes to be calculated by zenvato</summary>
        FederalTax = 200,

        StateTax = 201,

        LocalTax = 202,

        UserDefinedTax = 203,

        /// <summary>Taxes to fill in on an input screen.</summary>
        Deduction = 300,

        /// <summary>
        /// Categories below this value are taxes; from 300 on, each category opens its own block of
        /// one hundred.
        /// </summary>
        Benefit = 400,
        Reimbursement = 500,
        Other = 600,
        Generic = 700,
        // Members the callers in 093 use; their values follow the highest above.
        Accrual = 701,
        AssignedTax = 702,
        BaseIncome = 703,
        Benefits = 704,
        Block = 705,
        Company = 706,
        Employee = 707,
        EmployeeAccrual = 708,
        EmployeeCompensation = 709,
        ExtendedTax = 710,
        FITWithheld = 711,
        FUTA = 712,
        GlobalFSA = 713,
        GrossWage = 714,
        InsuranceBenefits = 715,
        LITWithheld = 716,
        LocalAssignedTax = 717,
        MealsIncome = 718,
        None = 719,
        NotAssigned = 720,
        PayrollBenefits = 721,
        Retirement = 722,
        RetirementPlansAndContributions = 723,
        SITWithheld = 724,
        SUIWithheld = 725,
        StateAssignedTax = 726,
        TaxCompany = 727,
        TaxFederal = 728,
        TaxGeneric = 729,
        TaxLocal = 730,
        TaxState = 731,
        Taxable = 732,
        TipIncome = 733,
        UnassignedTax = 734,
        Unknown = 735,
        UserDefined = 736,
    }
}
