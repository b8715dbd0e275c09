using System;
using System.IO;
using System.Linq;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Npgsql;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Core
{
    // A company database of its own (050's schema script), opened as the native program does it:
    // the connection handed to the company context, then the company opened.
    public sealed class CoreCompany
    {
        public const string Server = "127.0.0.1", Database = "zvbl_core", DbUser = "master", DbPassword = "<database-password>";

        public CoreCompany()
        {
            string admin = string.Format("Host={0};Database=postgres;Username={1};Password={2}", Server, DbUser, DbPassword);
            using (var c = new NpgsqlConnection(admin))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand("DROP DATABASE IF EXISTS " + Database + "; CREATE DATABASE " + Database, c))
                    cmd.ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            using (var c = new NpgsqlConnection(admin.Replace("Database=postgres", "Database=" + Database)))
            {
                c.Open();
                using (var cmd = new NpgsqlCommand(File.ReadAllText(Script()), c))
                    cmd.ExecuteNonQuery();
                Execute(c, Rows);
            }
            CompanyContext.Instance.SetupConnectionStringInfo(Server, Database, DbUser, DbPassword, "DEFAULT");
            CompanyContext.Instance.SetCompanyDataPath(Path.GetTempPath());
        }

        // The company's own record and its payroll defaults, as a new company holds them.
        private const string Rows =
            "INSERT INTO company (guid, companyname, dbnserver, dbn, federalein, website, iscashbasis) " +
            "VALUES ('\\x0102030405060708090a0b0c0d0e0f10', 'Bellwether Garden Supply', '127.0.0.1', 'zvbl_core', '58-1234567', 'www.bellwether.example', 0);" +
            "INSERT INTO general_pr (acctgmodule, guid) VALUES (3, '\\x36360000000000000000000000000001');" +
            "INSERT INTO defaultpayrollfield (module, fieldnumber, defpayrollfieldguid) SELECT 3, n, decode(lpad(to_hex(n + 1), 32, '0'), 'hex') FROM generate_series(0, 80) n";

        private static void Execute(NpgsqlConnection c, string sql)
        {
            using (var cmd = new NpgsqlCommand(sql, c))
                cmd.ExecuteNonQuery();
        }

        private static string Script()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string path = Path.Combine(d.FullName, "050_SageZenvatoDataAccess", "schema", "company.sql");
                if (File.Exists(path))
                    return path;
            }
            throw new FileNotFoundException("company.sql");
        }
    }

    [CollectionDefinition("CoreCompany")]
    public sealed class CoreCompanyCollection : ICollectionFixture<CoreCompany>
    {
    }

    [Collection("CoreCompany")]
    public class CoreTests
    {
        public CoreTests()
        {
            CompanyContext.Instance.SetupConnectionStringInfo(CoreCompany.Server, CoreCompany.Database, CoreCompany.DbUser, CoreCompany.DbPassword, "DEFAULT");
            if (!CompanyContext.Instance.CompanyIsOpen)
                CompanyContext.Instance.OpenCompany();
        }

        // A system preference and the user preferences are saved and read back.
        [Fact]
        public void PreferencesAreSavedAndReadBack()
        {
            Assert.False(SystemPreference.DoesSystemPreferenceExist("BackupFolder"));
            SystemPreference backup = SystemPreference.LoadTextPreference("BackupFolder", SystemPreferenceCategoryType.None, "/srv/backup");
            backup.TextWithTrim = "  /srv/backup2 ";
            backup.Save();

            SystemPreference read = new SystemPreference();
            read.Load("BackupFolder");
            Assert.Equal("/srv/backup2", read.Text);
            Assert.True(SystemPreference.LoadBoolPreference("UseCloud", SystemPreferenceCategoryType.None, true).GetNumberAsBool());

            StringUserPreference token = new StringUserPreference("WebMail", "ADMIN", "Account");
            Assert.False(token.StoredPreferenceExists);
            token.UserPreferenceValue = "smtp.example:587";
            token.Save();
            BoolUserPreference welcome = new BoolUserPreference("Welcome", "ADMIN", "DontShow");
            welcome.UserPreferenceValue = true;
            welcome.Save();

            Assert.Equal("smtp.example:587", new StringUserPreference("WebMail", "ADMIN", "Account").UserPreferenceValue);
            Assert.True(new BoolUserPreference("Welcome", "ADMIN", "DontShow").UserPreferenceValue);
            Assert.False(new BoolUserPreference("Welcome", "CLERK", "DontShow").StoredPreferenceExists);

            StringUserPreference.DeleteUserPreference("WebMail", "ADMIN", "Account");
            Assert.False(StringUserPreference.DoesUserPreferenceExist("WebMail", "ADMIN", "Account"));
        }

        // A save that runs inside its caller's transaction leaves it to that caller: the caller's
        // later failure rolls back both saves, and its success commits both.
        [Fact]
        public void NestedSaveIsCommittedOrRolledBackWithItsCaller()
        {
            Action<string> save = name => SystemPreference.LoadTextPreference(name, SystemPreferenceCategoryType.None, "on").Save();
            Assert.Throws<InvalidOperationException>(() => Sage.Zenvato.BusinessLogic.SageNetwork.TransactionHelper.RunInTransaction(() =>
            {
                save("OuterFailed");
                Sage.Zenvato.BusinessLogic.SageNetwork.TransactionHelper.RunInTransaction(() => save("InnerFailed"));
                throw new InvalidOperationException("a later step failed");
            }));
            Assert.False(SystemPreference.DoesSystemPreferenceExist("OuterFailed"));
            Assert.False(SystemPreference.DoesSystemPreferenceExist("InnerFailed"));

            Sage.Zenvato.BusinessLogic.SageNetwork.TransactionHelper.RunInTransaction(() =>
            {
                save("OuterDone");
                Sage.Zenvato.BusinessLogic.SageNetwork.TransactionHelper.RunInTransaction(() => save("InnerDone"));
            });
            Assert.True(SystemPreference.DoesSystemPreferenceExist("OuterDone"));
            Assert.True(SystemPreference.DoesSystemPreferenceExist("InnerDone"));
        }

        // The company's record is read once the company is open.
        [Fact]
        public void OpenCompanyReadsItsRecord()
        {
            Assert.True(CompanyContext.Instance.CompanyIsOpen);
            Assert.Equal("Bellwether Garden Supply", Company.Instance.CompanyName);
            Assert.Equal("58-1234567", Company.Instance.FederalEIN);
            Assert.False(Company.Instance.IsCloudOnboarded);
            Assert.False(Company.Instance.IsSageDriveInUse);

            // Sharing the company, then pausing it: the stored state is what another workstation reads.
            Company.Instance.SageDriveDataSetID = "ds-4711";
            Company.Instance.SageDriveStatus = 2;
            Company.Instance.Save();
            Assert.True(Company.Instance.IsSageDriveInUse);
            Assert.False(Company.Instance.LiveSageDriveActive);
            Assert.Equal(2u, Company.Instance.LiveSageDriveStatus);
        }

        // A user is saved with a salted password hash (the user row's encrypted fields go through the
        // CryptoAPI stand-in) and logs in with the right password only; the user's rights are those of
        // the roles given.
        [Fact]
        public void UserLogsInWithTheRightPasswordOnly()
        {
            User clerk = new User();
            clerk.Name = "Clerk";
            clerk.SetHashAndSalt("Garden42");
            clerk.SetFullAccess();
            clerk.Roles[0].SetAccessLevel(PermissionType.Payroll, AccessLevel.Read);
            clerk.Save();

            Assert.False(CompanyContext.Instance.LoginUser("Clerk", "garden42"));
            Assert.False(CompanyContext.Instance.LoginUser("Clerk", string.Empty));
            Assert.False(CompanyContext.Instance.LoginUser("Nobody", "Garden42"));
            Assert.Null(CompanyContext.Instance.CurrentUserIfLoggedIn);

            Assert.True(CompanyContext.Instance.LoginUser("Clerk", "Garden42"));
            User user = CompanyContext.Instance.CurrentUserIfLoggedIn;
            Assert.True(user.HasFullRights(PermissionType.Customers));
            Assert.True(user.CanRead(PermissionType.Payroll));
            Assert.False(user.CanEdit(PermissionType.Payroll));
            Assert.False(user.IsAdmin);
            CompanyContext.Instance.LogoutCurrentUser();
        }

        // A UPS shipment record is saved and read back by its record number.
        [Fact]
        public void UpsShipmentIsSavedAndReadBack()
        {
            UPSShipment shipment = new UPSShipment();
            shipment.ShipmentNumber = "1Z999AA10123456784";
            shipment.InvoiceNumber = "10305";
            shipment.ShipperAttnName = "Shipping desk";
            shipment.ShipmentDate = new DateTime(2026, 3, 14);
            shipment.NumberOfPackages = 2;
            shipment.ShippingCharge = 18.40m;
            // The handling-charge choices, which the shipment window always fills in.
            shipment.AmountPerPackage = 0m;
            shipment.PercentageOfTotal = 0m;
            shipment.InvoiceLineTotal = 0m;
            shipment.Save();
            Assert.True(shipment.RecordNumber > 0);
            Assert.True(UPSShipment.DoesUPSShipmentExist(shipment.RecordNumber));

            UPSShipment read = new UPSShipment();
            read.Load(shipment.RecordNumber);
            Assert.Equal("1Z999AA10123456784", read.ShipmentNumber);
            Assert.Equal("10305", read.InvoiceNumber);
            Assert.Equal(new DateTime(2026, 3, 14), read.ShipmentDate);
            Assert.Equal(2u, read.NumberOfPackages);
            Assert.Equal(18.40m, read.ShippingCharge);
        }

        // An employee is added, validated (its ID rule), changed and deleted.
        [Fact]
        public void EmployeeIsAddedChangedAndDeleted()
        {
            Employee employee = new Employee();
            ValidationProblemList problems = new ValidationProblemList();
            Assert.False(employee.ValidateID(problems));
            Assert.True(((ValidationProblemInvalidID)problems.Single()).IsEmpty);

            employee.ID = "HOLT+1";
            problems = new ValidationProblemList();
            Assert.False(employee.ValidateID(problems));
            Assert.Equal('+', ((ValidationProblemInvalidID)problems.Single()).InvalidChar);

            employee.ID = "HOLT";
            employee.FirstName = "Anna";
            employee.LastName = "Holt";
            employee.EmployeeName = "Anna Holt";
            employee.City = "Norcross";
            Assert.True(employee.ValidateID(new ValidationProblemList()));
            employee.Save();
            Assert.True(Employee.DoesEmployeeExist("HOLT"));

            Employee read = new Employee();
            read.Load("HOLT");
            Assert.Equal("Anna Holt", read.EmployeeName);
            read.City = "Atlanta";
            read.Save();

            Employee changed = new Employee();
            changed.Load("HOLT");
            Assert.Equal("Atlanta", changed.City);
            Employee.DeleteEmployee("HOLT");
            Assert.False(Employee.DoesEmployeeExist("HOLT"));
        }

        // Every listener of the advisor history hears that a company was opened.
        [Fact]
        public void AdvisorHistoryListenersAllHearCompanyOpened()
        {
            using (var heard = new System.Threading.CountdownEvent(2))
            {
                Sage.Zenvato.BusinessLogic.Advisor.AdvisorHistoryModel.DataChangedEventHandler first = () => heard.Signal(), second = () => heard.Signal();
                Sage.Zenvato.BusinessLogic.Advisor.AdvisorHistoryModel.DataChangedAsync += first;
                Sage.Zenvato.BusinessLogic.Advisor.AdvisorHistoryModel.DataChangedAsync += second;
                try
                {
                    CompanyContext.Instance.CloseCompany();
                    CompanyContext.Instance.OpenCompany();
                    Assert.True(heard.Wait(5000));
                }
                finally
                {
                    Sage.Zenvato.BusinessLogic.Advisor.AdvisorHistoryModel.DataChangedAsync -= first;
                    Sage.Zenvato.BusinessLogic.Advisor.AdvisorHistoryModel.DataChangedAsync -= second;
                }
            }
        }

        // A payroll special-field record's change, handed back by the native program, reaches the
        // static event with the record's own key.
        [Fact]
        public void SpecialFieldsChangeReachesHandlersWithItsRecordNumber()
        {
            KeyInfoBase key = null;
            Sage.DALRONO.RALNONO.Framework.BusinessLogic.SavedEventHandler saved = (sender, e) => key = e.Key;
            PRSpecialFields.PRSpecialFieldsSaved += saved;
            try
            {
                var dispatcher = Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance;
                int posted = dispatcher.TransmitAMNotification(typeof(PRSpecialFields), Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMUpdate, new KeyInfo<int>(7), null);
                dispatcher.ReceiveAMNotification(1, posted);
                Assert.Equal(new KeyInfo<int>(7), key);
            }
            finally
            {
                PRSpecialFields.PRSpecialFieldsSaved -= saved;
            }
        }

        // Serial number and trial checks are the native program's: without it they never pass.
        [Fact]
        public void SerialAndTrialChecksRefuseWithoutTheNativeProgram()
        {
            // The host stand-in answers that the product is not activated; the other checks end at the native program.
            Assert.False(SerialNumberManager.Instance.IsProductActivated);
            Assert.ThrowsAny<TypeLoadException>(() => SerialNumberManager.Instance.ValidateActivationInfo("1234567890", "ABCD", "C1", false));
            Assert.ThrowsAny<TypeLoadException>(() => TrialManager.Instance.RemainingTrialDays);
        }
    

        // The invoice payment provider: a company without the card processor's merchant keys starts
        // with none and can choose neither the processor nor the payment cloud before onboarding; with
        // the merchant ID and key the processor is taken and stored.
        [Fact]
        public void PaymentProviderNeedsTheMerchantKeys()
        {
            var model = new Sage.Zenvato.BusinessLogic.CreditCard.PaymentModel();
            model.InitializeProviderPreference();
            Assert.Equal(Sage.Zenvato.BusinessLogic.CreditCard.PaymentProvider.None, new Sage.Zenvato.BusinessLogic.CreditCard.PaymentModel().GetPaymentProvider());
            Assert.False(model.UpdatePaymentProvider(Sage.Zenvato.BusinessLogic.CreditCard.PaymentProvider.TORDALOR));
            Assert.False(model.UpdatePaymentProvider(Sage.Zenvato.BusinessLogic.CreditCard.PaymentProvider.PaymentCloud));

            ARDefaults.Instance.MerchantInfo.Id = "M-88213";
            Assert.False(Sage.Zenvato.BusinessLogic.CreditCard.Click2PayModel.HasValidTORDALORKeys());
            ARDefaults.Instance.MerchantInfo.Key = "k-5531";
            try
            {
                Assert.True(Sage.Zenvato.BusinessLogic.CreditCard.Click2PayModel.HasValidTORDALORKeys());
                Assert.True(model.UpdatePaymentProvider(Sage.Zenvato.BusinessLogic.CreditCard.PaymentProvider.TORDALOR));
                Assert.Equal(Sage.Zenvato.BusinessLogic.CreditCard.PaymentProvider.TORDALOR, new Sage.Zenvato.BusinessLogic.CreditCard.PaymentModel().GetPaymentProvider());
            }
            finally
            {
                ARDefaults.Instance.MerchantInfo.Id = ARDefaults.Instance.MerchantInfo.Key = string.Empty;
            }
        }

        // A card merchant's credentials saved on the company are stored encrypted under the company's
        // merchant key (from its own key vault, set up when the company opened) and read back.
        [Fact]
        public void MerchantCredentialsAreStoredEncryptedAndReadBack()
        {
            ARDefaults.Instance.MerchantInfo.Id = "M-40417";
            ARDefaults.Instance.MerchantInfo.Key = "k-2208";
            ARDefaults.Instance.Save();
            try
            {
                string admin = string.Format("Host={0};Database={1};Username={2};Password={3}", CoreCompany.Server, CoreCompany.Database, CoreCompany.DbUser, CoreCompany.DbPassword);
                using (var c = new NpgsqlConnection(admin))
                using (var cmd = new NpgsqlCommand("SELECT merchantid, merchantkmskeyid FROM general_ar", c))
                {
                    c.Open();
                    using (var r = cmd.ExecuteReader())
                    {
                        Assert.True(r.Read());
                        Assert.DoesNotContain("M-40417", System.Text.Encoding.UTF8.GetString((byte[])r[0]));
                        Assert.True(r.GetInt32(1) >= 100);
                    }
                }
                ARDefaults read = new ARDefaults(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<ushort>(1));
                Assert.Equal("M-40417", read.MerchantInfo.Id);
                Assert.Equal("k-2208", read.MerchantInfo.Key);
            }
            finally
            {
                ARDefaults.Instance.MerchantInfo.Id = ARDefaults.Instance.MerchantInfo.Key = string.Empty;
                ARDefaults.Instance.Save();
            }
        }
    }
}
