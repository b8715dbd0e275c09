using System;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// AccountType Enum is used to define the type of accountType relationship.
	/// This enum is used by sdi so both manual changes and backwards compatibility with modifications to
	/// the types of tasks you can perform need to take place thru sdi. You will get a compile error if you modify
	/// this enum.
	/// </summary>
	public enum AccountType : short
	{
		/// <summary>
		/// The account is a Cash account.
		/// </summary>
		Cash = 0,
		/// <summary>
		/// The account is an Accounts Receivable account.
		/// </summary>
		Receivable,
		/// <summary>
		/// The account is an Inventory account.
		/// </summary>
		Inventory,
		/// <summary>
		/// The account is a Receivable Retainage account.
		/// </summary>
		ReceivableRetainage,
		/// <summary>
		/// The account is an Other Current Asset account.
		/// </summary>
		OtherCurrentAsset,
		/// <summary>
		/// The account is a Fixed Asset account.
		/// </summary>
		FixedAsset,
		/// <summary>
		///  No Longer in use
		/// </summary>
		AccumulatedDepreciation,
		/// <summary>
		///  No Longer in use
		/// </summary>
		Unused2,
		/// <summary>
		/// The account is an Other Asset account.
		/// </summary>
		OtherAssets,
		/// <summary>
		///  No Longer in use
		/// </summary>
		Unused4,
		/// <summary>
		/// The account is an Accounts Payable account.
		/// </summary>
		Payable,
		/// <summary>
		/// The account is a Payable Retainage account.
		/// </summary>
		PayableRetainage,
		/// <summary>
		/// The account is an Other Current Liability account.
		/// </summary>
		OtherCurrentLiability,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused6,
		/// <summary>
		/// The account is an Other Liability account.
		/// </summary>
		OtherLiability,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused7,
		/// <summary>
		/// The account is an Equity - doesn't close account.
		/// </summary>
		EquityNoClose,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused8,
		/// <summary>
		/// The account is the Retained Earnings account.
		/// </summary>
		RetainedEarnings,
		/// <summary>
		/// The account is a Equity - does close account.
		/// </summary>
		EquityClose,
		/// <summary>
		/// Unused9
		/// </summary>
		Unused9,
		/// <summary>
		/// The account is an Income account.
		/// </summary>
		Income,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused10,
		/// <summary>
		/// The account is the Cost of Sales account.
		/// </summary>
		CostSales,
		/// <summary>
		/// The account is an Expense account.
		/// </summary>
		Expense,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused11,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused12,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused13,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused14,
		/// <summary>
		/// No Longer in use
		/// </summary>
		Unused15,
		/// <summary>
		///  No Longer in use
		/// </summary>
		Unused16,
		/// <summary>
		///  Last value of the account types.
		/// </summary>
		NumberOfAccountTypes,
		// Members the callers in 009, 018, 050, 069, 073, 078, 093 use. A name for a type above points at it
		// (078 casts the QuickBooks type numbers to this enum); the others follow the highest above.
		AP = Payable,
		AR = Receivable,
		AccountsReceivable = Receivable,
		Accounts_Payable = Payable,
		Accounts_Receivable = AccountsReceivable,
		Accumulated_Depreciation = AccumulatedDepreciation,
		Asset = 36,
		Bank = Cash,
		CashOrCreditCard = 38,
		CostOfGoodSold = CostSales,
		CostOfGoodsSold = CostSales,
		CostOfSales = CostSales,
		Cost_of_Goods_Sold_Income = 42,
		Credit_Card = 43,
		CurrAsset = OtherCurrentAsset,
		CurrLiability = OtherCurrentLiability,
		Equity = EquityNoClose,
		EquityGetsClosed = EquityClose,
		ExpenseAccount = Expense,
		Expense_Allowance = 49,
		Expenses = Expense,
		Fixed_Assets_Expense = 51,
		Liability = 52,
		LiabilityAccount = 53,
		LongTermLiability = OtherLiability,
		Net_Income = 55,
		NonCurrAsset = OtherAssets,
		Office = FixedAsset,
		OtherExpenses = 58,
		Other_Expense = 59,
		Other_Income = 60,
		RetainagePayable = PayableRetainage,
		RetainageReceivable = ReceivableRetainage,
		Retained_Earnings = RetainedEarnings,
		Sales_Sales_Tax = 63,
	}
}
