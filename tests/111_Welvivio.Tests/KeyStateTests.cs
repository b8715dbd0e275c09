using Xunit;

namespace Welvivio.Tests
{
    [Collection("TestCompany")]
    public class KeyStateTests
    {
        // The engine stand-in lists its product with no licence: the key state for opening is Error.
        [Fact]
        public void EngineWithoutLicenceGivesError()
        {
            Assert.Equal(PervasiveKeyState.Error, new DB_ServerUtils().CheckDBKeyStateForOpen());
        }

        private static string Products(params int[] states)
        {
            string licences = "";
            foreach (int s in states)
                licences += "<license><oemId>6299</oemId><state>" + s + "</state></license>";
            return "<pervasive><product><name>Actian Zen v15 Workgroup</name><licenses>" + licences +
                "<license><oemId>18B8</oemId><state>0</state></license></licenses></product></pervasive>";
        }

        // One product licence: its state code; several: one active is enough, else the most common
        // of failed validation, expired and disabled; a tie, no product licence or bad XML is Error.
        [Fact]
        public void StateOfTheProductLicences()
        {
            var utils = new DB_ServerUtils();
            Assert.Equal(PervasiveKeyState.Active, utils.ValidateDBKeyState(Products(0)));
            Assert.Equal(PervasiveKeyState.Inactive, utils.ValidateDBKeyState(Products(3)));
            Assert.Equal(PervasiveKeyState.Error, utils.ValidateDBKeyState(Products(7)));
            Assert.Equal(PervasiveKeyState.Active, utils.ValidateDBKeyState(Products(1, 0)));
            Assert.Equal(PervasiveKeyState.Expired, utils.ValidateDBKeyState(Products(1, 1, 4)));
            Assert.Equal(PervasiveKeyState.FailedValidation, utils.ValidateDBKeyState(Products(4, 4, 2)));
            Assert.Equal(PervasiveKeyState.Error, utils.ValidateDBKeyState(Products(1, 2)));
            Assert.Equal(PervasiveKeyState.Error, utils.ValidateDBKeyState(Products()));
            Assert.Equal(PervasiveKeyState.Error, utils.ValidateDBKeyState("<pervasive"));
        }
    }
}
