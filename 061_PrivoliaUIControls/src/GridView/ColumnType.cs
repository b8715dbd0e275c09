/*
 * Lists the kinds of grid column as explicit integer codes, so each name keeps the same int value
 * even if the members are reordered.
 */
namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// The underlying type is int. Codes run from 1 to 38, and 3 and 15 are unused, so casting
    /// either of those numbers gives a value with no named member.
    /// </summary>
    public enum ColumnType : int
    {
        TextColumn = 1,
        SelectColumn = 2,
        AccountGridColumn = 4,
        ProjectGridColumn = 5,
        InventGridColumn = 6,
        DoubleGridColumn = 7,
        SelectShortColumn = 8,
        MoneyColumn = 9,
        ProjectAllocColumn = 10,
        InventSerialNumGridColumn = 11,
        BooleanGridColumn = 12,
        DateGridColumn = 13,
        InventSerialNumSelectGridColumn = 14,
        DropdownTextColumn = 16,
        TimeSlipStatusColumn = 17,
        NumberColumn = 18,
        VendorGridColumn = 19,
        VendorInventColumn = 20,
        BilingualTextColumn = 21,   // No longer used, but left in for backwards compatibility
        ImageGridColumn = 22,
        InventGridColumnForVendor = 23,
        DepartmentAllocColumn = 24,
        DepartmentSelectColumn = 25,
        CheckBoxColumn = 26,    // No longer used, but left in for backwards compatibility
        CompressedPathColumn = 27,
        ComboBoxColumn = 28,
        ImageTextGridColumn = 29,
        AutoFilterTextBoxColumn = 30,
        MultiImageColumn = 31,
        SimplyLinkColumn = 32,
        EmployeeGridColumn = 33,
        TimsheetMapColumnSelectColumn = 34,
        TimsheetMapIncomeSelectColumn = 35,
        ImageLinkColumn = 36,
        ImageNumberColumn = 37,
        /// <summary>
        /// A new member needs an unused number, because C# allows duplicate values and two names
        /// that share one compare as equal.
        /// </summary>
        TextBoxColumn = 38,
    }
}
