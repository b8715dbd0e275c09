using System.Collections.Generic;
using Sage.Collaboration.Common;
using Sage.Collaboration.Common.WebContracts;
using Xunit;

namespace Sage.Collaboration.Common.Tests
{
    public class ContractTests
    {
        [Fact]
        public void BothSerializersKeepTheWireNamesAndRejectADatasetWithoutId()
        {
            foreach (ISerializer serializer in new ISerializer[] { new JsonDotNetSerializer(), new JsonDataContractSerializer() })
            {
                string json = serializer.Serialize(new Lock { UUID = "L1", Scope = "/", HeartBeatInterval = 30000, SyncState = "4" });
                Assert.Contains("\"$uuid\":\"L1\"", json);
                Assert.Contains("\"$syncState\":\"4\"", json);
                var back = (Lock)serializer.Deserialize(json, typeof(Lock));
                Assert.Equal(30000, back.HeartBeatInterval);

                Assert.Null(serializer.Deserialize("{\"$title\":\"Bell\",\"version\":\"1\"}", typeof(Dataset)));
                Assert.Equal("Bell", ((Dataset)serializer.Deserialize("{\"$uuid\":\"D1\",\"$title\":\"Bell\"}", typeof(Dataset))).Title);
                Assert.Null(serializer.Deserialize("  ", typeof(Dataset)));
            }
        }

        [Fact]
        public void PropertyBagsCompareByKeyAndValue()
        {
            var a = new Dictionary<string, string> { { "Version", "2024" }, { "Owner", "x" } };
            Assert.True(CommonUtil.EqualProperties(a, new Dictionary<string, string> { { "Owner", "x" }, { "Version", "2024" } }));
            Assert.False(CommonUtil.EqualProperties(a, new Dictionary<string, string> { { "Owner", "X" }, { "Version", "2024" } }));
            Assert.False(CommonUtil.EqualProperties(a, null));
            Assert.True(CommonUtil.EqualProperties(null, null));
            Assert.Equal("2024", CommonUtil.GetProperty(new Dictionary<string, object> { { "Version", "2024" } }, "Version"));
            Assert.Equal(string.Empty, CommonUtil.GetProperty((Dictionary<string, object>)null, "Version"));
        }
    }
}
