using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Xml.Linq;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.IsoStorage;
using Sage.Zenvato.Common.Scheduler;
using Sage.Zenvato.Common.Tools;
using Xunit;

namespace Sage.Zenvato.Common.Tests
{
    public class TempDir : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "z067_" + Guid.NewGuid().ToString("N"));
        public TempDir() { Directory.CreateDirectory(Path); }
        public string File(string name) { return System.IO.Path.Combine(Path, name); }
        public void Dispose() { try { Directory.Delete(Path, true); } catch { } }
    }

    public class IniAndPathTests
    {
        [Fact]
        public void IniFileWritesAndReadsValuesBySection()
        {
            using (var dir = new TempDir())
            {
                var ini = new IniFile(dir.File("peach.ini"));
                Assert.True(ini.WriteValue("Lib", "DATAPATH", @"D:\Data"));
                ini.WriteValue("Install", "ProgramPath", @"C:\Program");
                Assert.Equal(@"D:\Data", ini.ReadValue("lib", "datapath", "x"));
                Assert.Equal("x", ini.ReadValue("Lib", "Missing", "x"));
                Assert.True(ini.GetSection("Install"));
                Assert.False(ini.GetSection("Nope"));
            }
        }

        [Fact]
        public void PathTypeTellsRemoteSharesAndRejectsEmpty()
        {
            Assert.Equal(ZenvatoPaths.PathType.RemotePath, ZenvatoPaths.GetPathType(@"\\fileserver-x\share\company"));
            Assert.Equal(ZenvatoPaths.PathType.LocalPath,
                ZenvatoPaths.GetPathType(@"\\" + Environment.MachineName + @"\share\company"));
            Assert.Equal(ZenvatoPaths.PathType.InvalidPathName, ZenvatoPaths.GetPathType(""));
        }
    }

    public class BackupTests
    {
        [Fact]
        public void FolderZipsWithExclusionsAndCommentAndRestores()
        {
            using (var src = new TempDir())
            using (var dest = new TempDir())
            using (var zipDir = new TempDir())
            {
                System.IO.File.WriteAllText(src.File("CUSTOMER.DAT"), "rows");
                System.IO.File.WriteAllText(src.File("COMPANY.LCK"), "lock");
                Directory.CreateDirectory(src.File("Forms"));
                System.IO.File.WriteAllText(System.IO.Path.Combine(src.File("Forms"), "invoice.frm"), "form");
                Directory.CreateDirectory(src.File("Archives"));
                System.IO.File.WriteAllText(System.IO.Path.Combine(src.File("Archives"), "old.dat"), "old");

                var backup = new Backup();
                backup.BackupFileName = zipDir.File("co.ptb");
                backup.RecurseDirectories = true;
                backup.RelativePaths = true;
                backup.FileNames.Add(src.Path);
                backup.Comment = "Company: Bellwether";
                backup.AddToExclusionList("*.LCK");
                backup.AddToExclusionList("Archives");
                Backup.ResultCode finished = Backup.ResultCode.FailedGeneral;
                backup.OnFinished += (o, r) => finished = r;
                Assert.True(backup.StartBackup(new List<string>()));
                Assert.Equal(Backup.ResultCode.Successful, finished);

                var restore = new Backup(Backup.BackupOperation.Restore);
                restore.BackupFileName = backup.BackupFileName;
                restore.DestinationPath = dest.Path;
                Assert.Equal("Company: Bellwether", restore.Comment);
                restore.StartRestore();

                Assert.Equal("rows", System.IO.File.ReadAllText(dest.File("CUSTOMER.DAT")));
                Assert.Equal("form", System.IO.File.ReadAllText(System.IO.Path.Combine(dest.File("Forms"), "invoice.frm")));
                Assert.False(System.IO.File.Exists(dest.File("COMPANY.LCK")));
                Assert.False(Directory.Exists(dest.File("Archives")));
            }
        }

        [Fact]
        public void MissingFileFailsTheBackupAndRestoreOfMissingZipFails()
        {
            using (var dir = new TempDir())
            {
                var backup = new Backup();
                backup.BackupFileName = dir.File("x.zip");
                backup.FileNames.Add(dir.File("nothere.dat"));
                Backup.ResultCode result = Backup.ResultCode.Successful;
                backup.OnFinished += (o, r) => result = r;
                Assert.False(backup.StartBackup(new List<string>()));
                Assert.Equal(Backup.ResultCode.FailedReadFile, result);
                Assert.Throws<InvalidOperationException>(() => backup.StartRestore());

                var restore = new Backup(Backup.BackupOperation.Restore);
                restore.BackupFileName = dir.File("none.zip");
                restore.DestinationPath = dir.Path;
                restore.OnFinished += (o, r) => result = r;
                restore.StartRestore();
                Assert.Equal(Backup.ResultCode.FailedGeneral, result);
            }
        }
    }

    public class EncryptionTests
    {
        [Fact]
        public void RijndaelRoundTripsAndAWrongKeyDoesNotReadIt()
        {
            string sealedText = Encryption.RijndaelEncryptToBase64StringWithIV("custID=4471;SN=ABC", "derived-key");
            Assert.NotEqual(sealedText, Encryption.RijndaelEncryptToBase64StringWithIV("custID=4471;SN=ABC", "derived-key"));
            Assert.Equal("custID=4471;SN=ABC", Encryption.RijndaelDecryptToBase64StringWithIV(sealedText, "derived-key"));
            string withOtherKey = null;
            try { withOtherKey = Encryption.RijndaelDecryptToBase64StringWithIV(sealedText, "other-key"); }
            catch (System.Security.Cryptography.CryptographicException) { }
            Assert.NotEqual("custID=4471;SN=ABC", withOtherKey);

            string simple = Encryption.EncryptRijndaelSimple("client secret");
            Assert.Equal("client secret", Encryption.DecryptRijndaelSimple(simple));
            Assert.Equal(string.Empty, Encryption.EncryptRijndaelSimple(null));
        }
    }

    public class SchedulerTests
    {
        [Fact]
        public void MonthlyTriggerHoldsDaysWeeksAndAllMonthsByDefault()
        {
            var trigger = new TriggerMonthlyDays(22, 30, DaysOfTheWeek.Monday | DaysOfTheWeek.Friday, WhichWeek.LastWeek);
            Assert.Equal(DaysOfTheWeek.Monday | DaysOfTheWeek.Friday, trigger.WeekDays);
            Assert.Equal((short)WhichWeek.LastWeek, trigger.WhichWeeks);
            Assert.Equal((MonthsOfTheYear)0xFFF, trigger.Months);

            trigger.Months = MonthsOfTheYear.March | MonthsOfTheYear.December;
            Assert.Equal(MonthsOfTheYear.March | MonthsOfTheYear.December, trigger.Months);
            Assert.Equal(DaysOfTheWeek.Monday | DaysOfTheWeek.Friday, trigger.WeekDays);
        }
    }

    public class LogAndResourceTests
    {
        [Fact]
        public void ProfileLoggerWritesTimedEntriesAndStopsAfterClose()
        {
            using (var dir = new TempDir())
            {
                var log = new ProfileLogger(dir.File("profile.log"));
                log.LogFormat("opened {0}", "company");
                log.Close();
                log.Log("after close");
                string[] lines = System.IO.File.ReadAllLines(dir.File("profile.log"));
                Assert.Contains("Log Started", lines[0]);
                Assert.Contains(lines, l => l.Contains("Entry:opened company") && l.Contains("Elapsed:"));
                Assert.Equal("... Log closed ...", lines[lines.Length - 1]);
            }
        }

        [Fact]
        public void MissingStringGivesTheNotFoundText()
        {
            // The flavour tables are chosen by the host's flavour (PchUp.dll, its stand-in here).
            Assert.Equal("Resource <Sage.Zenvato.UI.GenericCaption> not found.",
                ResourceManager.Instance.GetString("Sage.Zenvato.UI.GenericCaption"));
            Assert.Null(ResourceManager.Instance.GetIcon("PEACH.ICO"));
        }

        [Fact]
        public void ProductFlavourAndPathsComeFromTheHostAndItsIniFile()
        {
            using (var dir = new TempDir())
            {
                Environment.SetEnvironmentVariable("ZENVATO_PROGRAM_DATA", dir.Path);
                File.WriteAllText(FlavorManager.GetIniFileName(),
                    "[Lib]\nDATAPATH=" + dir.File("Data") + "\n[Install]\nProgramPath=" + dir.Path + "\\\n");
                Assert.StartsWith(dir.Path, FlavorManager.GetIniFileName());
                Assert.Equal(dir.File("Data") + "\\ERRORLOG.TXT", ZenvatoPaths.ErrorLogFileName);
                Assert.Equal(dir.Path + "\\", ZenvatoPaths.ProgramPath);

                Assert.Equal("PCW", FlavorManager.GetFlavorShortName());
                Assert.False(FlavorManager.IsAccountantsFlavor());
                Assert.Equal("2026.2.0", FlavorManager.GetFullVersion());
                Assert.Equal(@"SOFTWARE\Zenvato\Version\26\", FlavorManager.GetProductRegKey());
                Assert.EndsWith(@"V2600\", ZenvatoPaths.VersionProgramDataPath);
                // Licence and trial answers come from a serial number, which the host refuses.
                Assert.False(FlavorManager.FeatureEnabled(FlavorManager.FeatureNames.FEATURE_TRIAL));
            }
        }
    }

    public class ReferenceAndIniNameTests
    {
        [Fact]
        public void FullLengthReferenceCarriesIntoItsFirstDigit()
        {
            Assert.Equal("6000", "5999".TextIncrement(4));
        }

        [Fact]
        public void UpgradeIniNameGivesTheWholeVersion()
        {
            string product, version;
            Assert.True(MachineUserPreferences.ExtractProductNameAndMajorVersionFromININame("PAW9003.INI", out product, out version));
            Assert.Equal("9003", version);
            Assert.True(MachineUserPreferences.ExtractProductNameAndMajorVersionFromININame("PAW21", out product, out version));
            Assert.Equal("21", version);
        }
    }

    public class LearningGuideSettingsFileTests
    {
        const string FileName = "LearningGuideSettings.dat";

        static LearningGuideWindowSetting Window(string id)
        {
            return new LearningGuideWindowSetting { WindowIdentifier = id, ShowAsButtonAtStart = true };
        }

        // The settings file lives in the store that the library opened for itself.
        static IsolatedStorageFile AdvisorStore()
        {
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            object dataStore = typeof(AdvisorDataStore).GetProperty("SettingsDataStore", hidden).GetValue(null);
            return (IsolatedStorageFile)dataStore.GetType().GetProperty("StorageArea", hidden).GetValue(dataStore);
        }

        [Fact]
        public void SavingFewerWindowsLeavesAReadableFile()
        {
            var store = AdvisorStore();
            try
            {
                var settings = new LearningGuideSettings();
                settings.Add("Maintain Customers", Window("Maintain Customers"));
                settings.Add("Maintain Vendors", Window("Maintain Vendors"));
                settings.Save();
                settings.Remove("Maintain Vendors");
                settings.Save();
                using (var stream = new IsolatedStorageFileStream(FileName, FileMode.Open, store))
                    Assert.Single(XDocument.Load(stream).Root.Elements("LearningGuideWindowSetting"));
            }
            finally { store.DeleteFile(FileName); }
        }

        [Fact]
        public void LoadingAnEmptyFileReadsNothing()
        {
            var store = AdvisorStore();
            try
            {
                store.CreateFile(FileName).Close();
                Assert.Null(new InProductAdvisorSettingsFile(typeof(LearningGuideSettings)).Read());
            }
            finally { store.DeleteFile(FileName); }
        }
    }

    public class RegistryUtilityTests
    {
        [Fact]
        public void ListingAMissingMachineKeyGivesNoNamesAndCreatesNoKey()
        {
            string path = @"SOFTWARE\Zenvato\Test067_" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.Empty(RegistryUtility.GetSubKeyNames(path));
                Assert.Empty(RegistryUtility.GetValueNames(path));
                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path))
                    Assert.Null(key);
            }
            finally { Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(path, false); }
        }
    }
}
