using System;
using System.Collections.Generic;
using Sage.Zenvato.Network.Common.DataTypes;
using Xunit;

namespace Sage.Zenvato.Network.Common.Tests
{
    public class NetworkCommonTests
    {
        // The same company reached by another folder path and letter case is equal, and so one entry of a set.
        [Fact]
        public void TheSameCompanyByAnotherPathIsOneEntryOfASet()
        {
            Guid id = Guid.NewGuid();
            var local = new NetworkCompanyIdentifier { Id = id, UniversalIdentifier = new Uri("file:///data/Companies/BCS") };
            var shared = new NetworkCompanyIdentifier { Id = id, UniversalIdentifier = new Uri("file:///mnt/server/companies/bcs") };
            Assert.Equal(local, shared);
            Assert.Single(new HashSet<NetworkCompanyIdentifier> { local, shared });
        }
    }
}
