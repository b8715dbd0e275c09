using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Xunit;

[Collection("CompanyDatabase")]
public class EntityTests
{
    // Adds, loads, changes and deletes one row through the table class, as the business layer does.
    private static void RoundTrip<T>(EntityDLO dlo, T dho, Action<T> change, Func<T, object> read, object changed) where T : EntityDHO
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            EntityDHO added = dho;
            dlo.Save(ref added, db);
            KeyInfoBase key = added.Key;
            T loaded = (T)dlo.Load(key, db);
            change(loaded);
            EntityDHO edited = loaded;
            dlo.Save(ref edited, db);
            Assert.Equal(changed, read((T)dlo.Load(key, db)));
            dlo.Delete(key, db);
            EntityDHO gone;
            Assert.False(dlo.TryLoad(key, db, out gone));
        }
    }

    [Fact]
    public void ConnectsToTheCompanyDatabaseThroughPervasiveDbManager()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            Assert.True(db.IsOpen);
            Assert.Equal(0L, Convert.ToInt64(db.CreateCommand("SELECT COUNT(*) FROM Customers WHERE CustomerID = 'NOBODY'").ExecuteScalar()));
        }
    }

    [Fact]
    public void CustomerRoundTrip()
    {
        CustomerDHO c = (CustomerDHO)CustomerDLO.Instance.CreateDHO();
        c.ID = "ALDRED";
        c.Description = "Aldred Builders";
        RoundTrip(CustomerDLO.Instance, c, x => x.Description = "Aldred & Sons", x => x.Description, "Aldred & Sons");
    }
}
