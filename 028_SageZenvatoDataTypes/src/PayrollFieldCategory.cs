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
    }
}
