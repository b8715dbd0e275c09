using System;
using System.Collections;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Collections;
using Sage.Zenvato.DataTypes.PropertyEnums;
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

    [Fact]
    public void VendorRoundTrip()
    {
        VendorDHO v = (VendorDHO)VendorDLO.Instance.CreateDHO();
        v.ID = "BRENNAN";
        v.Description = "Brennan Lumber";
        RoundTrip(VendorDLO.Instance, v, x => x.Description = "Brennan Timber", x => x.Description, "Brennan Timber");
    }

    [Fact]
    public void ItemRoundTrip()
    {
        InventoryItemDHO i = (InventoryItemDHO)InventoryItemDLO.Instance.CreateDHO();
        i.ID = "NAIL-2";
        i.Description = "Nails, 2 in.";
        RoundTrip(InventoryItemDLO.Instance, i, x => x.Description = "Nails, 3 in.", x => x.Description, "Nails, 3 in.");
    }

    [Fact]
    public void AccountRoundTrip()
    {
        AccountDHO a = (AccountDHO)AccountDLO.Instance.CreateDHO();
        a.ID = "10200";
        a.Description = "Regular Checking";
        RoundTrip(AccountDLO.Instance, a, x => x.Description = "Payroll Checking", x => x.Description, "Payroll Checking");
    }

    [Fact]
    public void EmployeeRoundTrip()
    {
        EmployeeDHO e = (EmployeeDHO)EmployeeDLO.Instance.CreateDHO();
        e.ID = "CARTER";
        e.EmployeeName = "Ann Carter";
        RoundTrip(EmployeeDLO.Instance, e, x => x.EmployeeName = "Ann Carter-Lee", x => x.EmployeeName, "Ann Carter-Lee");
    }

    [Fact]
    public void SystemPreferenceRoundTrip()
    {
        SystemPreferenceDHO p = (SystemPreferenceDHO)SystemPreferenceDLO.Instance.CreateDHO();
        p.Name = "LastBackupFolder";
        p.Text = "/srv/backup";
        RoundTrip(SystemPreferenceDLO.Instance, p, x => x.Text = "/srv/backup2", x => x.Text, "/srv/backup2");
    }

    // Moving to the next row in GUID order, as a list paged by a GUID column does: the row after a bundle is
    // found by comparing the GUID column with that bundle's GUID.
    [Fact]
    public void NextAttachmentBundleInGuidOrder()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            AttachmentBundleDHO[] bundles = new AttachmentBundleDHO[3];
            for (int i = 0; i < bundles.Length; i++)
            {
                bundles[i] = (AttachmentBundleDHO)AttachmentBundleDLO.Instance.CreateDHO();
                bundles[i].Guid = new Guid("00000000-0000-0000-0000-00000000000" + (i + 1));
                bundles[i].ZipFileName = "bundle" + (i + 1) + ".zip";
                EntityDHO added = bundles[i];
                AttachmentBundleDLO.Instance.Save(ref added, db);
            }
            EntityFilter byGuid = new EntityFilter();
            byGuid.SortOrders.Add(new PropertySortOrder(AttachmentBundleProperty.Guid, PropertySortDirection.Ascending));
            bool isLast;
            Assert.Equal(bundles[1].Key, AttachmentBundleDLO.Instance.GetNextKey(bundles[0], out isLast, byGuid, db));
            Assert.False(isLast);
        }
    }

    // A shipment whose per-package amount, percentage and invoice line total are empty, as the reader makes
    // them from NULL columns, is stored with those columns NULL and reads back empty.
    [Fact]
    public void UPSShipmentWithEmptyAmountsIsSavedAndReadBack()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            UPSShipmentDHO s = (UPSShipmentDHO)UPSShipmentDLO.Instance.CreateDHO();
            s.ShipmentNumber = "1Z0001";
            EntityDHO added = s;
            UPSShipmentDLO.Instance.Save(ref added, db);
            UPSShipmentDHO loaded = (UPSShipmentDHO)UPSShipmentDLO.Instance.Load(new KeyInfo<int>(s.RecordNumber), db);
            Assert.Equal("1Z0001", loaded.ShipmentNumber);
            Assert.Null(loaded.AmountPerPackage);
            Assert.Null(loaded.PercentageOfTotal);
            Assert.Null(loaded.InvoiceLineTotal);
        }
    }

    // Moving to the next status code in colour order, as a list sorted by the colour column does.
    [Fact]
    public void NextStatusCodeInColourOrder()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            StatusCodeDHO[] codes = new StatusCodeDHO[2];
            for (int i = 0; i < codes.Length; i++)
            {
                codes[i] = (StatusCodeDHO)StatusCodeDLO.Instance.CreateDHO();
                codes[i].StatusName = "Colour " + i;
                codes[i].ARGBColorValue = 100 + i;
                EntityDHO added = codes[i];
                StatusCodeDLO.Instance.Save(ref added, db);
            }
            EntityFilter byColour = new EntityFilter();
            byColour.SortOrders.Add(new PropertySortOrder(StatusCodeProperty.ARGBColor, PropertySortDirection.Ascending));
            bool isLast;
            Assert.Equal(codes[1].Key, StatusCodeDLO.Instance.GetNextKey(codes[0], out isLast, byColour, db));
        }
    }

    // A user's role list holds only the roles linked to that user: a user with none gets no role keys.
    [Fact]
    public void UserWithoutRolesLoadsNoRoleKeys()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
            db.CreateCommand("INSERT INTO Roles (RoleID) VALUES ('Clerk')").ExecuteNonQuery();
        RoleDHODataSource roles = new RoleDHODataSource();
        roles.UserGuid = Guid.NewGuid();
        ArrayList keys = new ArrayList();
        roles.LoadKeys(keys, null);
        Assert.Empty(keys);
    }

    // Saving one user's stored link to a role leaves the other users' links to that role as they were.
    [Fact]
    public void SavingOneUserRoleLinkKeepsTheRolesOtherUsers()
    {
        using (DbOperationContext db = DbManager.Instance.GetOperationContext(true))
        {
            Guid role = Guid.NewGuid(), ann = Guid.NewGuid(), bob = Guid.NewGuid();
            Func<Guid, string> hex = g => BitConverter.ToString(g.ToByteArray()).Replace("-", "");
            foreach (Guid user in new[] { ann, bob })
                db.CreateCommand(string.Format("INSERT INTO UserRoles VALUES (decode('{0}', 'hex'), decode('{1}', 'hex'))", hex(user), hex(role))).ExecuteNonQuery();
            UserRoleDHO link = (UserRoleDHO)UserRoleDLO.Instance.CreateDHO();
            link.PermissGuid = ann;
            link.RoleGuid = role;
            link.IsUnchanged = true;
            EntityDHO stored = link;
            UserRoleDLO.Instance.Save(ref stored, db);
            Assert.Equal(2, UserRoleDLO.Instance.UserGuidsAssignedToRoleGuids(new List<Guid> { role }).Count);
        }
    }
}
