using System;
using System.Linq;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sage.Zenvato.DataTypes.Tests
{
    public class ProductKeyTests
    {
        static string Flip(string key, int at)
        {
            char[] c = key.ToCharArray();
            c[at] = c[at] == 'A' ? 'B' : 'A';
            return new string(c);
        }

        [Fact]
        public void PurchaseKeyMadeByTheSalesToolDecodesAndValidates()
        {
            string text = ProductKey.CreatePurchaseKey("2024", "PCW").ToString();
            Assert.Equal(30, text.Length);

            ProductKey back = ProductKey.CreatePurchaseKey(text);
            back.Validate();
            Assert.Equal("PCW", back.Flavor);
            Assert.Equal("2024", back.Release);
        }

        [Fact]
        public void SalesKeyCarriesThePurchaseKeysIdentityAndValidates()
        {
            // The sales tool reads the customer's purchase key and answers with a sales key.
            ProductKey purchase = ProductKey.CreatePurchaseKey(ProductKey.CreatePurchaseKey("2024", "PAW").ToString());
            string sales = ProductKey.CreateSalesKey(purchase, "2024", "PPA").ToString();

            ProductKey back = ProductKey.CreateSalesKey(sales);
            back.Validate();
            Assert.Equal("PPA", back.Flavor);
        }

        [Fact]
        public void AlteredOrMisSizedKeysAreRefused()
        {
            string text = ProductKey.CreatePurchaseKey("2024", "PAW").ToString();
            // The checksum (first five characters) no longer matches the unique id.
            Assert.Throws<InvalidProductKey>(() => ProductKey.CreatePurchaseKey(Flip(text, 6)).Validate());
            Assert.Throws<InvalidProductKey>(() => ProductKey.CreatePurchaseKey(text.Substring(1)));
            Assert.Throws<InvalidProductKey>(() => ProductKey.CreateSalesKey((string)null));
        }
    }

    public class EnumDescriptionTests
    {
        [Fact]
        public void DataSourceGivesDescriptionsAndFallsBackToTheName()
        {
            var source = EnumDescriptions.GenerateDataSource<BusinessCareLevel, int>();
            Assert.Equal("None", source.Single(p => p.Key == 0).Value);
            Assert.Equal("Sage Business Care", source.Single(p => p.Key == (int)BusinessCareLevel.Gold).Value);
            Assert.Equal("ProOnly", EnumDescriptions.GetDescription(BusinessCareLevel.ProOnly));
        }
    }

    public class PayloadAndAmountTests
    {
        [Fact]
        public void AssigneeFlagCountsAsUserOrRoleChangeByTheAssigneeType()
        {
            var role = new NotificationPayload(7, 3, StatusAssigneeType.Role, "Clerks", "Clerks", "admin", "Open",
                NotificationChanges.Assignee);
            Assert.True(role.HasRoleAssigneeChangeNotification);
            Assert.False(role.HasUserAssigneeChangeNotification);
            Assert.False(role.HasStatusChangeNotification);

            var both = new NotificationPayload(7, 3, StatusAssigneeType.User, "ann", "Ann", "admin", "Open",
                NotificationChanges.TrackingStatus | NotificationChanges.AssigneeType);
            Assert.True(both.HasStatusAndAssigneeChangeNotification);
            Assert.True(both.HasUserAssigneeChangeNotification);
        }

        [Fact]
        public void StandardAmountKeepsTwoPlaces()
        {
            StandardAmount a = 12.345m;
            Assert.Equal(12.35m, (decimal)a);
            Assert.Equal(12, (int)a);
        }
    }
}
