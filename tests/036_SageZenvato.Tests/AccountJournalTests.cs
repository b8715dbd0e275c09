using System;
using System.IO;
using System.Linq;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Xunit;

// Accounts, jobs and general journal entries through the business entities, on a company database made
// anew on the PostgreSQL server .ci/run starts (login master/<database-password>) from 050's schema script, joined to
// the program as it does it: PervasiveDbManager as the DbManager, its "DEFAULT" parameter set.
public sealed class AccountJournalCompany
{
    public const string Server = "127.0.0.1";
    public const string Company = "zvbl_accounts";

    public AccountJournalCompany()
    {
        string admin = string.Format("Host={0};Database=postgres;Username=master;Password=<database-password>", Server);
        using (NpgsqlConnection c = new NpgsqlConnection(admin))
        {
            c.Open();
            using (NpgsqlCommand cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Company + "; CREATE DATABASE " + Company, c))
                cmd.ExecuteNonQuery();
        }
        NpgsqlConnection.ClearAllPools();
        using (NpgsqlConnection c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Company)))
        {
            c.Open();
            using (NpgsqlCommand cmd = new NpgsqlCommand(File.ReadAllText(Script("company.sql")) + global::Sage.Zenvato.BusinessLogic.Tests.TestCompanyPeriods.Sql, c))
                cmd.ExecuteNonQuery();
        }
        PervasiveDbManager.SetSingletonInstance();
        DbManager.Instance.SetDefaultDatabase(new ConnectionParameters(Server, Company, "master", "<database-password>"));
    }

    private static string Script(string name)
    {
        for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
        {
            string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", name);
            if (File.Exists(path))
                return path;
        }
        throw new FileNotFoundException(name);
    }
}

[CollectionDefinition("AccountJournalCompany")]
public sealed class AccountJournalCompanyCollection : ICollectionFixture<AccountJournalCompany>
{
}

[Collection("AccountJournalCompany")]
public class AccountJournalTests
{
    private static Account NewAccount(string id, AccountType type)
    {
        Account account = new Account();
        account.ID = id;
        account.Description = "Account " + id;
        account.Type = type;
        account.Save();
        return account;
    }

    private static ValidationProblemList Problems(Sage.DALRONO.RALNONO.Framework.BusinessLogic.ValidatingComponent entity)
    {
        ValidationProblemList problems = new ValidationProblemList();
        entity.Validate(problems);
        return problems;
    }

    // Maintain an account: add it, find it by its ID, change it, delete it.
    [Fact]
    public void AccountIsAddedChangedAndDeleted()
    {
        NewAccount("10200", AccountType.Cash);
        Assert.True(Account.DoesAccountExist("10200"));

        Account loaded = new Account();
        loaded.Load("10200");
        Assert.Equal(AccountType.Cash, loaded.Type);
        loaded.Description = "Regular Checking Account";
        loaded.Save();

        Account again = new Account();
        again.Load("10200");
        Assert.Equal("Regular Checking Account", again.Description);
        again.Delete();
        Assert.False(Account.DoesAccountExist("10200"));
    }

    // An account needs an ID.
    [Fact]
    public void AccountWithoutIdIsRejected()
    {
        Account account = new Account();
        account.Description = "No ID";
        Assert.Contains(Problems(account), p => p is ValidationProblemInvalidID);
    }

    // Maintain a job: add it, find it by its ID, change it, delete it.
    [Fact]
    public void JobIsAddedChangedAndDeleted()
    {
        Job job = new Job();
        job.ID = "CHAPMAN-01";
        job.Description = "Chapman kitchen remodel";
        job.ActiveDates.From = new DateTime(2026, 3, 1);
        Assert.True(job.Validate());
        job.Save();
        Assert.True(Job.DoesJobExist("CHAPMAN-01"));

        Job loaded = new Job();
        loaded.Load("CHAPMAN-01");
        Assert.Equal(new DateTime(2026, 3, 1), loaded.ActiveDates.From);
        loaded.PercentComplete = 40m;
        loaded.Save();

        Job again = new Job();
        again.Load("CHAPMAN-01");
        Assert.Equal(40m, again.PercentComplete);
        again.Delete();
        Assert.False(Job.DoesJobExist("CHAPMAN-01"));
    }

    // The job's percentages: complete and retainage within 0..100, labor burden within 0..999.99; and an ID.
    [Theory]
    [InlineData("PercentComplete", typeof(ValidationProblemJobPercentComplete))]
    [InlineData("RetainagePercent", typeof(ValidationProblemJobRetainagePercent))]
    [InlineData("LaborBurdenPercent", typeof(ValidationProblemJobLaborBurdenPercent))]
    [InlineData("ID", typeof(ValidationProblemInvalidID))]
    public void JobOutOfRangeIsRejected(string property, Type problemType)
    {
        Job job = new Job();
        job.ID = property == "ID" ? string.Empty : "HOLT-02";
        if (property == "PercentComplete") job.PercentComplete = 101m;
        if (property == "RetainagePercent") job.RetainagePercent = -1m;
        if (property == "LaborBurdenPercent") job.LaborBurdenPercent = 1000m;
        Assert.Contains(Problems(job), p => p.GetType() == problemType);
    }

    private static GJEntry Entry(DateTime date, params Tuple<int, decimal>[] lines)
    {
        GJEntry entry = new GJEntry();
        entry.LoadDefaults();
        entry.LedgerKey.Date = date;
        entry.Reference = "ADJ-" + date.ToString("MMdd");
        uint row = 1;
        foreach (Tuple<int, decimal> line in lines)
        {
            GJEntryDetail detail = new GJEntryDetail();
            detail.RowNumber = row++;
            detail.GLAcntNumber = line.Item1;
            detail.Amount = line.Item2;
            detail.RowDescription = "Line " + detail.RowNumber;
            entry.GJEntryDetails.Add(detail);
        }
        return entry;
    }

    // A balanced entry is posted: its lines come back with it, and the accounts' balances show it.
    [Fact]
    public void BalancedJournalEntryIsPostedToItsAccounts()
    {
        Account cash = NewAccount("10300", AccountType.Cash);
        Account equity = NewAccount("39000", AccountType.EquityNoClose);
        DateTime today = DateTime.Today;

        GJEntry entry = Entry(today, Tuple.Create(cash.GLAccountNumber, 250m), Tuple.Create(equity.GLAccountNumber, -250m));
        Assert.True(entry.Validate());
        entry.PostAndSave();

        GJEntry loaded = new GJEntry(new KeyInfo<Guid>(entry.JournalGUID));
        Assert.Equal(new[] { 250m, -250m }, loaded.GJEntryDetails.Cast<GJEntryDetail>().OrderBy(d => d.RowNumber).Select(d => d.Amount));
        Assert.Equal(250m, cash.GetEndingBalanceAsOfDate(today));
        Assert.Equal(0m, cash.GetBeginningBalanceAsOfDate(today));
        Assert.Equal(-250m, equity.GetEndingBalanceAsOfDate(today));
    }

    // An entry whose lines do not add up to zero is refused, as is a line with an amount and no account.
    [Fact]
    public void UnbalancedJournalEntryAndLineWithoutAccountAreRejected()
    {
        Account cash = NewAccount("10400", AccountType.Cash);
        GJEntry unbalanced = Entry(DateTime.Today, Tuple.Create(cash.GLAccountNumber, 100m), Tuple.Create(cash.GLAccountNumber, -90m));
        Assert.Contains(Problems(unbalanced), p => p.PropertyName == "GJEntryDetails" && p.HadAnError);

        GJEntry noAccount = Entry(DateTime.Today, Tuple.Create(cash.GLAccountNumber, 100m), Tuple.Create(0, -100m));
        Assert.Contains(Problems(noAccount), p => p.PropertyName == "GLAcntNumber" && p.HadAnError);
    }

    // A journal entry dated before the open years is refused.
    [Fact]
    public void JournalEntryOutsideTheOpenYearsIsRejected()
    {
        Account cash = NewAccount("10500", AccountType.Cash);
        GJEntry entry = Entry(new DateTime(1990, 1, 31), Tuple.Create(cash.GLAccountNumber, 10m), Tuple.Create(cash.GLAccountNumber, -10m));
        Assert.Contains(Problems(entry), p => p is TransactionDateValidationProblem && p.HadAnError);
    }
}
