using System;
using System.Reflection;
using Xunit;

namespace PelvoVia.Tests
{
    public class LicenseCheckerTests
    {
        // The checker's caller is missing from the repo; it is reached as that launcher would reach it.
        // The engine stand-in lists its product with no licence, so no days are left: -1.
        [Fact]
        public void EngineWithoutLicenceGivesNoDaysLeft()
        {
            Type checker = typeof(products).Assembly.GetType("PelvoVia.LicenseChecker", true);
            object instance = Activator.CreateInstance(checker, true);
            Assert.Equal(-1, (int)checker.GetMethod("GetDaysUntilExpiration").Invoke(instance, null));
        }
    }
}
