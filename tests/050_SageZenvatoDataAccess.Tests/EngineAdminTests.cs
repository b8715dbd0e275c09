using System;
using System.IO;
using Sage.Zenvato.DataAccess;
using Xunit;

// The engine administration that goes to the native library: company database names and the engine's
// licence keys. The stand-in keeps the names in the file PSQL_DBNAMES names and holds no licence.
public class EngineAdminTests
{
    [Fact]
    public void DatabaseNameIsCreatedListedAndResolvedToItsDataPath()
    {
        string dir = Path.Combine(Path.GetTempPath(), "zvdal-dti-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("PSQL_DBNAMES", Path.Combine(dir, "dbnames.cfg"));
        using (PervasiveDTISession dti = new PervasiveDTISession())
        {
            dti.Connect(CompanyDatabase.Server);
            dti.CreateDBName("BELLWOOD", dir);
            Assert.Contains("BELLWOOD", dti.DBNames);
            Assert.Equal(dir, dti.GetDbDataPath("bellwood").TrimEnd('/', '\\'));
            Assert.Throws<DuplicateDBNException>(() => dti.CreateDBName("Bellwood", dir));
        }
    }

    [Fact]
    public void EngineLicenceIsNeverThereAndKeysAreRefused()
    {
        using (PervasiveDTISession dti = new PervasiveDTISession())
        {
            string info = dti.GetPervasiveLicenseInfo(CompanyDatabase.Server);
            Assert.False(dti.MachineHasPervasiveKey(info, "1234567890"));
            Assert.Throws<DTIException>(() => dti.AddPervasiveKey("ABCDE-FGHIJ-KLMNO"));
        }
    }
}
