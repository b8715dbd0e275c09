using System;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
/// <summary>
/// A collection of names correspond to the names of FilterOptions Panel
/// controls.
/// </summary>
public static class FilterPanelTypeConverter
{
	/// <summary>Name of the control representation of AllRangeText</summary>
	public const string AllRangeText = "All-Range Filter with Text Boxes";

	/// <summary>Name of the control representation of AllRangeFindText</summary>
	public const string AllRangeFindText = "All-Range-Find Filter with Text Boxes";

	/// <summary>Name of the control representation of AllRangeMultipeSDE</summary>
	public const string AllRangeMultipeSDE = "All-Range-Multiple Filter with SDE Controls";

	/// <summary>Name of the control representation of GreaterThanLessThanDecimal</summary>
	public const string GreaterThanLessThanDecimal = "Greater-Than, Less-Than Filter with Decimal-Edit Controls";

	/// <summary>Name of the control representation of GreaterThanLessThanInt32</summary>
	public const string GreaterThanLessThanInt32 = "Greater-Than, Less-Than Filter with Int32-Edit Controls";

	/// <summary>Name of the control representation of AllRangeAutofill</summary>
	public const string AllRangeAutofill = "All-Range Filter with Auto-Fill combo boxes.";

	/// <summary>Name of the control representation of EqualToCombo</summary>
	public const string EqualToCombo = "EqualTo Fitler with Combo-boxes.";

	/// <summary>Name of the control representation of AllEqualToSDE</summary>
	public const string AllEqualToSDE = "All-EqualTo Filter with SDE controls.";

	/// <summary>Name of the control representation of SeveralInOne</summary>
	public const string SeveralInOne = "All-CustomerID-VendorID-EmployeeID Filter with SDE controls.";

	/// <summary>Name of the control representation of NotEqualToCombo</summary>
	public const string NotEqualToCombo = "All-Range-EqualTo-NotEqualTo Filter with Combo-boxes.";

	/// <summary>Name of the control representation of AccountSegment</summary>
	public const string AccountSegment = "Account Masking/Wildcard Filter.";

	/// <summary>Name of the control representation of EqualToSDE</summary>
	public const string EqualToSDE = "Equal-To Filter with an SDE control.";

	/// <summary>Name of the control representation of SimpleMask.</summary>
	public const string SimpleMask = "Simple masking filter.";

	/// <summary>Name of the control representation of CustomFields.</summary>
	public const string CustomFields = "Custom fields filter with auto-fill controls.";

	/// <summary>
	/// A method to convert a panel name string to the corresponding FilterPanelTypes Enum.
	/// </summary>
	public static FilterPanelTypes StringToEnum(string value)
	{
		// NumFilterPanelTypes is returned for any unmatched string, including null, so callers
		// must check for it rather than expect an exception.
		FilterPanelTypes type = FilterPanelTypes.NumFilterPanelTypes;
		// Matching is exact and case-sensitive, so the display strings must stay identical to the
		// constants, trailing periods and spelling included.
		switch (value)
		{
			case AllRangeText:
				type = FilterPanelTypes.AllRangeText;
				break;
			case AllRangeFindText:
				type = FilterPanelTypes.AllRangeFindText;
				break;
			case AllRangeMultipeSDE:
				type = FilterPanelTypes.AllRangeMultipleSDE;
				break;
			case GreaterThanLessThanDecimal:
				type = FilterPanelTypes.GreaterThanLessThanDecimal;
				break;
			case GreaterThanLessThanInt32:
				type = FilterPanelTypes.GreaterThanLessThanInteger;
				break;
			case AllRangeAutofill:
				type = FilterPanelTypes.AllRangeAutofill;
				break;
			case EqualToCombo:
				type = FilterPanelTypes.EqualToCombo;
				break;
			case AllEqualToSDE:
				type = FilterPanelTypes.AllEqualToSDE;
				break;
			case SeveralInOne:
				type = FilterPanelTypes.SeveralInOne;
				break;
			case NotEqualToCombo:
				type = FilterPanelTypes.NotEqualToCombo;
				break;
			case EqualToSDE:
				type = FilterPanelTypes.EqualToSDE;
				break;
			case AccountSegment:
				type = FilterPanelTypes.AccountSegment;
				break;
			case CustomFields:
				type = FilterPanelTypes.CustomFields;
				break;
			case SimpleMask:
				type = FilterPanelTypes.SimpleMask;
				break;
		} // end of switch (value)

		return type;
	} // end of StringToEnum

	/// <summary>
	/// A method to convert an FilterPanelTypes Enum to the corresponding string of the panel name.
	/// </summary>
	public static string EnumToString(FilterPanelTypes value)
	{
		// Any enum value with no case, such as NumFilterPanelTypes, maps to an empty string.
		string typename = "";
		// Each case here must mirror StringToEnum so a type converted to text and back returns the
		// same value.
		switch (value)
		{
			case FilterPanelTypes.AllRangeText:
				typename = AllRangeText;
				break;
			case FilterPanelTypes.AllRangeFindText:
				typename = AllRangeFindText;
				break;
			case FilterPanelTypes.AllRangeMultipleSDE:
				typename = AllRangeMultipeSDE;
				break;
			case FilterPanelTypes.GreaterThanLessThanDecimal:
				typename = GreaterThanLessThanDecimal;
				break;
			case FilterPanelTypes.GreaterThanLessThanInteger:
				typename = GreaterThanLessThanInt32;
				break;
			case FilterPanelTypes.AllRangeAutofill:
				typename = AllRangeAutofill;
				break;
			case FilterPanelTypes.EqualToCombo:
				typename = EqualToCombo;
				break;
			case FilterPanelTypes.AllEqualToSDE:
				typename = AllEqualToSDE;
				break;
			case FilterPanelTypes.SeveralInOne:
				typename = SeveralInOne;
				break;
			case FilterPanelTypes.NotEqualToCombo:
				typename = NotEqualToCombo;
				break;
			case FilterPanelTypes.EqualToSDE:
				typename = EqualToSDE;
				break;
			case FilterPanelTypes.AccountSegment:
				typename = AccountSegment;
				break;
			case FilterPanelTypes.CustomFields:
				typename = CustomFields;
				break;
			case FilterPanelTypes.SimpleMask:
				typename = SimpleMask;
				break;
		} // end of switch (value)

		return typename;
	} //end of EnumToString
} // end of class
} // end of namespace
