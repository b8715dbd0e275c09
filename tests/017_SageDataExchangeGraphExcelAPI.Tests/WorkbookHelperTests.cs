using Sage.Data.Exchange.GraphExcelAPI;
using Sage.Data.Exchange.GraphExcelAPI.Common;
using Sage.Data.Exchange.Model;
using Xunit;

public class WorkbookHelperTests
{
    [Fact]
    public void WorkbookNameIsResourceCategorySuffixAndExtension()
    {
        Assert.Equal("customer.xlsx", WorkbookHelper.GetFilename(OverDriveSchema.sheetCustomers, SecurityCategory.Default));
        // No category counts as the default one.
        Assert.Equal("customer.xlsx", WorkbookHelper.GetFilename(OverDriveSchema.sheetCustomers, null));
        Assert.Equal("customer" + SecurityCategory.Sensitive.Suffix + ".xlsx", WorkbookHelper.GetFilename("customer", SecurityCategory.Sensitive));
        Assert.NotEqual(WorkbookHelper.GetFilename("customer", SecurityCategory.Default), WorkbookHelper.GetFilename("customer", SecurityCategory.Sensitive));
    }
}
