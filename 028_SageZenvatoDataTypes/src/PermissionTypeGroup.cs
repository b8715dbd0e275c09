namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Values come from position, so new groups go at the end, as EmployeePriteBex and
    /// VendorsAIDocCapture do, to keep earlier values fixed.
    /// </summary>
    public enum PermissionTypeGroup
    {
        CustomerMaintenance,
        CustomerTasks,
        CustomerReports,
        CustomerWriteLetters,
        VendorsMaintenance,
        VendorsTasks,
        VendorsReports,
        VendorsWriteLetters,
        InventoryMaintenance,
        InventoryTasks,
        InventoryReports,
        EmployeeMaintenance,
        EmployeeTasks,
        EmployeeReports,
        EmployeeWriteLetters,
        BankingMaintenance,
        BankingTasks,
        BankingReports,
        /// <summary>
        /// The two comment columns give the section heading and an example item in it.
        /// </summary>
        CompanyAnalysis,        // Analysis         Financial Manager
        CompanyFile,            // File             Backup
        CompanyMaintenance,     // Maintenance      Company Information
        CompanyOptions,         // Options          End-of-Year
        CompanyTasks,           // Tasks            CRM
        CompanyReports,         // Reports          Financial Statements

        BusinessStatus,
        MyDashboard,

        EmployeePriteBex,

        VendorsAIDocCapture,
        // The group 018's Vendors to Pay module is secured under: the Business Status page it shows on.
        FinancialStatementsRight = BusinessStatus,
    }
}
