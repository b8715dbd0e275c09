namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    /// <summary>
    /// The kinds of filter option panels (FilterPanelTypeConverter gives each its name);
    /// NumFilterPanelTypes counts them and stands for "no such panel".
    /// </summary>
    public enum FilterPanelTypes
    {
        AllRangeText,
        AllRangeFindText,
        AllRangeMultipleSDE,
        GreaterThanLessThanDecimal,
        GreaterThanLessThanInteger,
        AllRangeAutofill,
        EqualToCombo,
        AllEqualToSDE,
        SeveralInOne,
        NotEqualToCombo,
        AccountSegment,
        EqualToSDE,
        SimpleMask,
        CustomFields,
        NumFilterPanelTypes
    }
}
