using System;
using Npgsql;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Xunit;

// Engine errors reach the callers as the framework's exceptions (PervasiveDbManager.TranslateDatabaseException).
[Collection("CompanyDatabase")]
public class EngineErrorTests
{
    private static VendorDHO Vendor(string id)
    {
        VendorDHO v = (VendorDHO)VendorDLO.Instance.CreateDHO();
        v.ID = id;
        v.Description = id;
        return v;
    }

    [Fact]
    public void DuplicateKeyBecomesDuplicateValueException()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            EntityDHO first = Vendor("DUP");
            VendorDLO.Instance.Save(ref first, db);
            EntityDHO second = Vendor("DUP");
            Assert.Throws<DuplicateValueException>(() => VendorDLO.Instance.Save(ref second, db));
        }
    }

    [Fact]
    public void RowLockedByAnotherUserBecomesRecordInUseException()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            EntityDHO saved = Vendor("LOCKED");
            VendorDLO.Instance.Save(ref saved, db);
            VendorDHO mine = (VendorDHO)VendorDLO.Instance.Load(saved.Key, db);
            mine.Description = "changed";
            EntityDHO edited = mine;

            // Another workstation holds the row.
            using (NpgsqlConnection other = new NpgsqlConnection(string.Format("Host={0};Database={1};Username={2};Password={3}",
                CompanyDatabase.Server, CompanyDatabase.Company, CompanyDatabase.User, CompanyDatabase.Password)))
            {
                other.Open();
                using (NpgsqlTransaction tx = other.BeginTransaction())
                {
                    new NpgsqlCommand("SELECT * FROM vendors WHERE vendorid = 'LOCKED' FOR UPDATE", other, tx).ExecuteNonQuery();
                    Assert.Throws<RecordInUseException>(() => VendorDLO.Instance.Save(ref edited, db));
                }
            }
        }
    }

    [Fact]
    public void MissingTableBecomesTableNotFoundException()
    {
        // Alerts are not among the company tables the schema script makes.
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
            Assert.Throws<TableNotFoundException>(() => AlertsDLO.Instance.Load(new KeyInfo<Guid>(Guid.NewGuid()), db));
    }
}
