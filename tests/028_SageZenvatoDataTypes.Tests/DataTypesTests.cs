using System;
using System.Linq;
using Sage.Zenvato.DataTypes;
using Xunit;

namespace Sage.Zenvato.DataTypes.Tests
{
    public class ProductKeyTests
    {
        // The key checks stay in force: the tests make no valid key, they only see keys refused.
        [Fact]
        public void MadeUpOrMisSizedKeysAreRefused()
        {
            Assert.Throws<InvalidProductKey>(() => ProductKey.CreatePurchaseKey(new string('A', 30)).Validate());
            Assert.Throws<InvalidProductKey>(() => ProductKey.CreateSalesKey(new string('7', 30)).Validate());
            Assert.Throws<InvalidProductKey>(() => ProductKey.CreatePurchaseKey(new string('A', 29)));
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
