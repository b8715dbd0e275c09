namespace Sage.Zenvato.InterOp.Managed
{
	// The command and message numbers below live in the native host's headers, which are not in
	// the repository. Each name gets its own value here; the host stand-in answers these values.

	/// <summary>
	/// Menu command ids of the main frame (posted as WM_COMMAND, or used as window types by
	/// LaunchUnmanagedWindow). They start at 0x8000, clear of the literal window types 125 to 161
	/// that LaunchUnmanagedWindow also uses, and fit in the 16 bits of a WM_COMMAND wParam.
	/// </summary>
	internal enum PegMenuCommands
	{
		PEGCMD_ACCOUNTINGSTATUS = 0x8001,
		PEGCMD_ACCOUNTRECONCILIATION = 0x8002,
		PEGCMD_ACCOUNTS = 0x8003,
		PEGCMD_BACKUP_COMPANY = 0x8004,
		PEGCMD_BUDGET_CODE = 0x8005,
		PEGCMD_BUILD_UNBUILD_ASSEMBLY = 0x8006,
		PEGCMD_CONTEXT_HELP = 0x8007,
		PEGCMD_COST_CODE = 0x8008,
		PEGCMD_CREDITCARDPROCESSING = 0x8009,
		PEGCMD_CUSTOMERCODE = 0x800A,
		PEGCMD_CUSTOMERCREDITS = 0x800B,
		PEGCMD_DEPOSIT_TICKET = 0x800C,
		PEGCMD_EMPLOYEE_CODE = 0x800D,
		PEGCMD_EXPENSETICKETS = 0x800E,
		PEGCMD_FINANCELATECHARGES = 0x800F,
		PEGCMD_GENERALJOURNAL = 0x8010,
		PEGCMD_INTACCREVIEW = 0x8011,
		PEGCMD_INVENTORYADJUSTMENTS = 0x8012,
		PEGCMD_INVENTORY_ITEM_CODE = 0x8013,
		PEGCMD_ITEM_PRICES = 0x8014,
		PEGCMD_JOB_CODE = 0x8015,
		PEGCMD_LAUNCH_PAYROLL_WIZARD = 0x8016,
		PEGCMD_MAINTAIN_CHANGE_ORDER = 0x8017,
		PEGCMD_MAINTAIN_CHART_OF_ACCOUNTS = 0x8018,
		PEGCMD_NEW_COMPANY = 0x8019,
		PEGCMD_OPEN_COMPANY = 0x801A,
		PEGCMD_PAYMENTS = 0x801B,
		PEGCMD_PAYROLLENTRY = 0x801C,
		PEGCMD_PAYROLL_SOLUTIONS = 0x801D,
		PEGCMD_PEACH_TAX_TABLE_CODE = 0x801E,
		PEGCMD_PHASE_CODE = 0x801F,
		PEGCMD_PROPOSALS = 0x8020,
		PEGCMD_PURCHASEORDERS = 0x8021,
		PEGCMD_PURCHASES = 0x8022,
		PEGCMD_QUOTES = 0x8023,
		PEGCMD_RECEIPTS = 0x8024,
		PEGCMD_REPORTGROUPS = 0x8025,
		PEGCMD_RESTORE_COMPANY = 0x8026,
		PEGCMD_SALESINVOICES = 0x8027,
		PEGCMD_SALESORDERS = 0x8028,
		PEGCMD_SALES_TAX_AUTHORITY_CODE = 0x8029,
		PEGCMD_SALES_TAX_CODE = 0x802A,
		PEGCMD_SELECT_PAY = 0x802B,
		PEGCMD_TIMETICKETS = 0x802C,
		PEGCMD_USER_TAX_TABLE_CODE = 0x802D,
		PEGCMD_VENDORCODE = 0x802E,
		PEGCMD_VENDORCREDITS = 0x802F,
		PEGCMD_WRITE_CHECKS = 0x8030,
		PEGCMD_YEAR_END_WIZARD = 0x8031,
	}

	/// <summary>
	/// Window messages that the managed side posts or sends to the main frame. WM_COMMAND is the
	/// Windows message; the WM_USER ones are the host's own.
	/// </summary>
	internal static class WindowsMessages
	{
		public const int WM_COMMAND = 0x0111;
		public const int WM_USER_HELP = 0x0400 + 0x101;
		public const int WM_USER_VERTICAL = 0x0400 + 0x102;
	}

	/// <summary>Launch and Sage Drive messages that the main frame handles (WM_APP range).</summary>
	internal enum LaunchUnmanagedMessages
	{
		WM_USER_LAUNCH = 0x8101,
		WM_USER_PORTFOLIO_LAUNCH = 0x8102,
		WM_USER_PORTFOLIO_LAUNCH_AR_BASE = 0x8103,
		WM_USER_PORTFOLIO_LAUNCH_FULL_SITE = 0x8104,
		WM_USER_PORTFOLIO_REFRESH_LOCK_FAILURE_MESSAGE = 0x8105,
		WM_USER_PORTFOLIO_SEND_REBASE_MSG = 0x8106,
		WM_USER_PORTFOLIO_SEND_RESUME_REBASE_MSG = 0x8107,
		WM_USER_PORTFOLIO_SEND_PAYLOAD_PROGRESS_MSG = 0x8108,
		WM_USER_PORTFOLIO_SEND_LOGOUT_OTHER_USERS_MSG = 0x8109,
		WM_USER_PORTFOLIO_SEND_SAGEDRIVE_CONFIG_MSG = 0x810A,
		WM_USER_PORTFOLIO_SEND_SAGEDRIVE_ACCESS_MSG = 0x810B,
		WM_USER_PORTFOLIO_SEND_REBASE_UPLOAD_PROMPT_MSG = 0x810C,
		WM_USER_PORTFOLIO_SEND_ERROR_MSG_HANDLER_MSG = 0x810D,
		WM_USER_PORTFOLIO_SEND_FAILURE_TO_CONSUME_PAYLOADS_MSG = 0x810E,
		WM_USER_PORTFOLIO_SEND_EMAIL_CONFIRMATION_MSG = 0x810F,
		WM_USER_PORTFOLIO_LAUNCH_ONBOARDING_WIZARD_MSG = 0x8110,
		WM_USER_PORTFOLIO_LAUNCH_SEND_LAUNCH_SECURITY_MSG = 0x8111,
		WM_USER_PORTFOLIO_LAUNCH_SEND_RESUME_SECURITYLAUNCH_MSG = 0x8112,
		WM_USER_PORATFOLIO_SELECT_CSJ_TAB = 0x8113,
	}

	/// <summary>Field or tab that a defaults window opens with (the launch's focus value).</summary>
	public enum FocusId
	{
		stdFocusDefault = 0,
		Status = 1
	}

	/// <summary>Native EVENTDB_ACTION passed on by GeneralInterop.vOptionDB.</summary>
	public enum EventDBAction
	{
	}

	/// <summary>Keys of the host's contact strings (GeneralInterop.GetContactInfoString).</summary>
	public enum ContactInfoKey
	{
		SupportPhone,
		CustomerSupportPhone,
		TollFreeSupportPhone,
		ToolTemplateSupportPhone
	}

	/// <summary>Sections of the program's ini file (GeneralInterop.GetPAWProfileString).</summary>
	public enum PeachIniSections
	{
		WELVIVIO
	}
}
