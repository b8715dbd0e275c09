using System;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.UI.Advisor;
using Xunit;

// The advisor's SQL query service (its factory is what the advisor engine registers under the
// service's classification) answers a rule's query from the open company.
[Collection("TestCompany")]
public class AdvisorQueryTests
{
    public AdvisorQueryTests()
    {
        TestCompany.Open();
    }

    static IQueryService Service()
    {
        return ZenvatoSQLServiceFactory.Instance.Create();
    }

    static string Data(string sql, ZenvatoSQLData.SqlExecutionType type)
    {
        return "<ZenvatoSQLData><SQL>" + System.Security.SecurityElement.Escape(sql) + "</SQL><ConnectionName>DEFAULT</ConnectionName><SqlType>" + type + "</SqlType></ZenvatoSQLData>";
    }

    [Fact]
    public void RuleQueryReadsTheOpenCompanyWithItsParameters()
    {
        IQueryService service = Service();
        Assert.Equal("ZenvatoSQLAction", service.Classification);
        var parameters = new List<Parameter> { new Parameter { Value = "58-1234567" } };
        object name = service.Evaluate(Data("SELECT companyname FROM company WHERE federalein = ?", ZenvatoSQLData.SqlExecutionType.Reader), parameters);
        Assert.Equal("Bellwether Garden Supply", name);
        object none = service.Evaluate(Data("SELECT companyname FROM company WHERE federalein = ?", ZenvatoSQLData.SqlExecutionType.Reader),
                                       new List<Parameter> { new Parameter { Value = "00-0000000" } });
        Assert.Equal(string.Empty, none);
    }

    // A query whose placeholders and values differ is refused; with the company closed, queries on
    // the company connection answer nothing.
    [Fact]
    public void MismatchedParametersAreRefusedAndAClosedCompanyAnswersNothing()
    {
        IQueryService service = Service();
        Assert.Throws<ArgumentOutOfRangeException>(() =>
            service.Evaluate(Data("SELECT count(*) FROM company WHERE federalein = ? AND dbn = ?", ZenvatoSQLData.SqlExecutionType.Scalar),
                             new List<Parameter> { new Parameter { Value = "58-1234567" } }));
        CompanyContext.Instance.CloseCompany();
        try
        {
            Assert.Null(service.Evaluate(Data("SELECT count(*) FROM company", ZenvatoSQLData.SqlExecutionType.Scalar), null));
        }
        finally
        {
            TestCompany.Open();
        }
        Assert.Equal(1L, Convert.ToInt64(service.Evaluate(Data("SELECT count(*) FROM company", ZenvatoSQLData.SqlExecutionType.Scalar), null)));
    }

    // A rule's usage-tracking action (the advisor's PEP service, as the rule engine runs it) that
    // runs through reports success, so that the rule's actions that depend on it run.
    [Fact]
    public void ATrackingActionThatRunsThroughReportsSuccess()
    {
        var action = new ActionDataContainer { ActionData = new PEPActionData() };
        action.Header.Classification = "PEPAction";
        action.Header.Id = Guid.NewGuid();
        ZenvatoPEPService.Instance.ExecuteAction(null, action);
        Assert.Equal(ActionResult.Success, action.Result);
    }
}
