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

        // The names the Users and Roles screens give these groups.
        Customers = CustomerMaintenance,
        Vendors = VendorsMaintenance,
        VendorTasks = VendorsTasks,
        VendorReports = VendorsReports,
        VendorWriteLetters = VendorsWriteLetters,
        PayrollMaintenence = EmployeeMaintenance,
        PayrollTasks = EmployeeTasks,
        GLMaintenance = BankingMaintenance,
        GLTasks = BankingTasks,
        GLReports = BankingReports,
        Analysis = CompanyAnalysis,
        FileCenter = CompanyFile,
        AdminMaintenance = CompanyMaintenance,
        Options = CompanyOptions,
        DashBoard = BusinessStatus,
        Dashboards = MyDashboard,
        PriteBex = EmployeePriteBex,
        AICapture = VendorsAIDocCapture,
        // The dashboard-module groups ([ModuleSecurity] on the dashboard modules); All matches every group.
        Inventory,
        CustomersAndSales,
        VendorsAndPurchases,
        EmployeesAndPayroll,
        Banking,
        CompanyModules,
        All,
    }
}
