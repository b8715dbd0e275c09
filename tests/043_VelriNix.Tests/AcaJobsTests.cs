using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using VelriNix;
using VelriNix.Prototypes;
using Xunit;

namespace VelriNix.Tests
{
    public class AcaJobsTests
    {
        // Two employees of a 1095-C 2020 ECF file: Ann (self-insured plan, herself and a child
        // covered) and Bob (insured plan, no covered individuals).
        static readonly string Auf2020C = string.Join("\n",
            "D\t2020",
            "E\tK1\t123-45-6789\tAnn\tM\tSmith\t\t1 Main St\t\tSpringfield\tIL\t62701\tUSA\tX\t01\t1E\t\t\t\t\t\t\t\t\t\t\t\t\t95.50",
            "E\tK2\t234567890\tBob\t\tJones\t\t2 Oak Ave\t\tSpringfield\tIL\t62702\tUSA\t\t01\t1H",
            "C\tK1\tSELF\t123-45-6789\t\tAnn\tM\tSmith\t\tX",
            "C\tK1\t\t345678901\t01/02/2010\tTim\t\tSmith\t\t\tX\tX\tX",
            "");

        static string TempFile(string content)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            return path;
        }

        static Company Company2020(List<Employee> employees)
        {
            var company = new F1095C.Y2020.Company { CompanyName = "Acme Tools", Ein = "123456789", City = "Springfield" };
            foreach (var e in employees.OrderBy(e => e.Get<string>("LastName"))) company.Employees.Add(e);
            return company;
        }

        [Fact]
        public void ParsesTwoEmployeesOf1095C2020WithTheirCoveredIndividuals()
        {
            var employees = AcaParser.ParseFile(TempFile(Auf2020C), AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C, out int sheetYear);

            Assert.Equal(2020, sheetYear);
            Assert.Equal(2, employees.Count);
            var ann = employees.Single(e => e.Get<string>("FirstName") == "Ann");
            Assert.IsType<F1095C.Y2020.Employee>(ann);
            Assert.Equal("1E", ann.Get<string>("AllYearOffer"));
            Assert.Equal(new[] { "Ann", "Tim" }, ann.CoveredIndividuals.Select(ci => ci.Get<string>("FirstName")));
            Assert.True(ann.CoveredIndividuals[0].Get<bool>("IsEmployee"));
            Assert.True(ann.CoveredIndividuals[1].Get<bool>("FebCoverage"));
            Assert.False(ann.CoveredIndividuals[1].Get<bool>("AprCoverage"));
            var bob = employees.Single(e => e.Get<string>("FirstName") == "Bob");
            Assert.Empty(bob.CoveredIndividuals);
        }

        [Fact]
        public void RefusesA2022FileAndACoveredIndividualWithoutItsEmployee()
        {
            Assert.Throws<AcaParserUnsupportedFormYear>(() => AcaParser.ParseFile(TempFile(Auf2020C), AcaParser.FilingYear.Y2022, AcaParser.FilingVersion.F1095C));
            Assert.Throws<AcaParserKeyNotFoundException>(() => AcaParser.Parse("C\tK9\t\t345678901", AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));
            Assert.Throws<AcaParserEmptyKeyException>(() => AcaParser.Parse("E\t\t123456789", AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));
        }

        [Fact]
        public void SavesAWorkingDocumentAsJsonAndLoadsItBack()
        {
            var company = Company2020(AcaParser.Parse(Auf2020C, AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));

            var json = AcaDoc.Serialize(AcaDoc.Create(1.0m, 2020, company));
            var loaded = AcaDoc.Deserialize(json, "1095C", 2020);

            Assert.Equal(2020, loaded.Year);
            Assert.IsType<F1095C.Y2020.Company>(loaded.Company);
            Assert.Equal("Acme Tools", loaded.Company.Get<string>("CompanyName"));
            var ann = loaded.Company.Employees.Single(e => e.Get<string>("LastName") == "Smith");
            Assert.Equal(company.Employees.Single(e => e.Get<string>("LastName") == "Smith").EntityId, ann.EntityId);
            Assert.Equal("95.50", ann.Get<string>("AllYearEmpShare"));
            Assert.Equal(new[] { "Ann", "Tim" }, ann.CoveredIndividuals.Select(ci => ci.Get<string>("FirstName")));
        }

        [Fact]
        public void EmployeeRuleRunThroughV8FlagsABadSsnAndClearsItOnceFixed()
        {
            ValidationManager.MonikerFormName = "1095C";
            ValidationManager.RunAsYear = 2020;
            var company = Company2020(AcaParser.Parse(Auf2020C, AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));
            var bob = company.Employees.Single(e => e.Get<string>("FirstName") == "Bob");
            var ann = company.Employees.Single(e => e.Get<string>("FirstName") == "Ann");

            bob.Set("Ssn", "000-12-3456");
            ValidationManager.Instance.ValidateEmployeeData(company, bob);
            ValidationManager.Instance.ValidateEmployeeData(company, ann);

            Assert.Equal(new[] { "Ssn" }, bob.PropertyValidationErrors.Select(e => e.PropertyName));
            Assert.Empty(ann.PropertyValidationErrors);

            bob.Set("Ssn", "234-56-7890");
            ValidationManager.Instance.ValidateEmployeeData(company, bob);
            Assert.Empty(bob.PropertyValidationErrors);
        }

        [Fact]
        public void StateInfoValidationKeepsTheStateReportingAnswerWhenRunAgain()
        {
            ValidationManager.MonikerFormName = "1095C";
            ValidationManager.RunAsYear = 2020;
            var company = Company2020(AcaParser.Parse(Auf2020C, AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));
            var illinois = new F1095C.Y2020.StateAleMemberInfo { StateCode = "IL" };
            company.StateAleMemberInfos.Add(illinois);

            ValidationManager.Instance.ValidateStateAleMemberInfoData(company, illinois);
            Assert.Equal(false, company.Get("DoStateReportingCombo"));
            ValidationManager.Instance.ValidateStateAleMemberInfoData(company, illinois);
            Assert.Equal(false, company.Get("DoStateReportingCombo"));
        }

        [Fact]
        public void EditsAnEntityBuiltBeforeChangeTrackingWasSwitchedOn()
        {
            var company = new F1095C.Y2020.Company();
            Entity.IsChangeTrackingEnabled = true;
            try
            {
                company.CompanyName = "Acme Tools";
                Assert.Equal("Acme Tools", company.CompanyName);
            }
            finally
            {
                Entity.IsChangeTrackingEnabled = false;
            }
        }

        [Fact]
        public void Generates1095CPdfFromTheTemplateWithTheFieldsFilled()
        {
            var company = Company2020(AcaParser.Parse(Auf2020C, AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));
            var companyJson = JObject.Parse(AcaDoc.Serialize(AcaDoc.Create(1.0m, 2020, company)))["Company"];
            var exportOrigin = new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "1095-C_FORM_export", "1095C", 2020);
            var parsed = new FormExportConfigParser().ProcessJsFile(exportOrigin);
            var handlers = FormExportConfigParser.GenerateHandlers(JsParserBase<FormExportConfig>.ReadJsFileResource(exportOrigin), parsed.FunctionInfos);
            var pages = FilingForm.Federal1095C.FormPageNames;

            var form = F1095C.Y2020._1095_C_FORM_FormExporter.GenerateForm(parsed.Configs, FilingFormType.Federal, "", "", false, false, pages, handlers, companyJson, null);
            var pdf = PdfGenerator.GeneratePdf(pages.ToDictionary(p => p, p => new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, p, "1095C", 2020)), form);

            // Bob (Jones): page 1 only; Ann (Smith): page 1 and a covered-individual page.
            Assert.Equal(new[] { "1095-C_FORM", "1095-C_FORM", "1095-C_PAGE_2" }, form.FormPages.Select(p => p.FormName));
            Assert.Equal("123-45-6789", form.FormPages[1].FormFields.Single(f => f.Name == "EmployeeSsn").Value);
            Assert.Equal("X", form.FormPages[2].FormFields.Single(f => f.Name == "CI2_Feb").Value);
            var reader = new PdfReader(pdf);
            Assert.Equal(3, reader.NumberOfPages);
            var text = PageTexts(reader);
            Assert.Contains("(123-45-6789)Tj", text);
            Assert.Contains("(12-3456789)Tj", text);
        }

        // The decoded content of every stream of the PDF: flattened fields are drawn there.
        static string PageTexts(PdfReader reader)
        {
            var sb = new StringBuilder();
            for (var i = 1; i < reader.XrefSize; i++)
            {
                if (reader.GetPdfObject(i) is PrStream stream)
                    sb.Append(Encoding.ASCII.GetString(PdfReader.GetStreamBytes(stream)));
            }
            return sb.ToString();
        }

        [Fact]
        public void GeneratesTheFormOfAnEmployeeSavedWithoutCoveredIndividuals()
        {
            var company = Company2020(AcaParser.Parse(Auf2020C, AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C));
            var companyJson = JObject.Parse(AcaDoc.Serialize(AcaDoc.Create(1.0m, 2020, company)))["Company"];
            ((JObject)companyJson["Employees"].Single(e => (string)e["FirstName"] == "Bob")).Remove("CoveredIndividuals");
            var exportOrigin = new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "1095-C_FORM_export", "1095C", 2020);
            var parsed = new FormExportConfigParser().ProcessJsFile(exportOrigin);
            var handlers = FormExportConfigParser.GenerateHandlers(JsParserBase<FormExportConfig>.ReadJsFileResource(exportOrigin), parsed.FunctionInfos);

            var form = F1095C.Y2020._1095_C_FORM_FormExporter.GenerateForm(parsed.Configs, FilingFormType.Federal, "", "", false, false, FilingForm.Federal1095C.FormPageNames, handlers, companyJson, null);

            Assert.Equal(new[] { "1095-C_FORM", "1095-C_FORM", "1095-C_PAGE_2" }, form.FormPages.Select(p => p.FormName));
        }

        [Fact]
        public void LeavesAFormFieldEmptyWhenTheSourceHasNoSuchValue()
        {
            var config = new FormExportConfig { PageIndex = 1, FieldName = "EmployeeAge", SourceObject = "CurrentEmployee", SourceProperty = "EmployeeAge" };
            var context = FormExporter.CreateExportContext(new List<FormExportConfig> { config }, new List<FormExportHandler>(), "", "", false, false);
            var viewModel = new F1095C.Y2020._1095_C_FORM_FormExporter.ViewModel { CurrentEmployee = JObject.Parse("{\"FirstName\":\"Ann\",\"LastName\":\"Smith\"}") };

            FormExporter.FillPage(viewModel, context, "1095-C_FORM", 1, () => true);

            Assert.Equal("", context.Form.FormPages.Single().FormFields.Single(f => f.Name == "EmployeeAge").Value);
        }

        [Fact]
        public void ReadsAFormTemplateFromTheExternalFileThatTheHostNames()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 37, 80, 68, 70 });
            ResourceLoader.GetExternalFilenameFunc = origin => origin.ResourceDescriptor == "F1095C_Y2020_1095-C_FORM" ? path : "";
            try
            {
                var template = ResourceLoader.ReadToByteArray(new ResourceOrigin(ResourceOrigin.ResourceOriginTypes.EmbeddedResource, "1095-C_FORM", "1095C", 2020));

                Assert.Equal(new byte[] { 37, 80, 68, 70 }, template);
            }
            finally
            {
                ResourceLoader.GetExternalFilenameFunc = null;
            }
        }

        [Fact]
        public void ReadsTheCompanyOfAnEncryptedAefFile()
        {
            var cmp = new string[21];
            cmp[0] = "CMP"; cmp[1] = "ACME TOOLS"; cmp[20] = "123456789";
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".aef");
            Crypto.AESCrypto.EncryptToFile(string.Join("\r\n", "VER\t3.1\t\tMAS026", "DAT\t2020", string.Join("\t", cmp), "EMP\tK1\tSMITH", "end of data"), path, "AufKey2020");

            var lines = AufImporterBase.GetAufLines(path, "AufKey2020");
            var info = AufImporterBase.GetAufInfo(lines);

            Assert.Equal(new[] { "VER", "DAT", "CMP", "EMP" }, lines.Select(l => l[0]));
            Assert.Equal(("123456789", "ACME TOOLS", "3.1", 2020, "MAS026"), (info.Ein, info.CompanyName, info.Version, info.Year, info.VendorApp));
        }

        [Fact]
        public void EncryptsAStringThatDecryptsBackFromAFile()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Convert.FromBase64String(Crypto.AESCrypto.Encrypt("EMP\tK1\tSMITH", "AufKey2020")));

            Assert.Equal("EMP\tK1\tSMITH", Crypto.AESCrypto.DecryptFile(path, "AufKey2020"));
        }

        [Fact]
        public void EncryptsAndDecryptsAFileWithA20ByteKey()
        {
            var path = Path.GetTempFileName();
            Crypto.AESCrypto.EncryptToFile("EMP\tK1\tSMITH", path, "AufKey2020-ACME-Tool");

            Assert.Equal("EMP\tK1\tSMITH", Crypto.AESCrypto.DecryptFile(path, "AufKey2020-ACME-Tool"));
        }

        [Fact]
        public void DecryptsAVersion4FileWithAShortKey()
        {
            var path = Path.GetTempFileName();
            Crypto.AESCrypto.EncryptStringWithGivenIV("EMP\tK1\tSMITH", path, Crypto.AESCrypto.GetBytes("AufKey2020"), Crypto.AESCrypto.GetBytes("BRATALIN SOFTWAR"));
            // Version 4 layout: signature, RSA encrypted key and IV (144 bytes), then the data.
            File.WriteAllBytes(path, Crypto.AESCrypto.GetBytes("BRATALIN04").Concat(File.ReadAllBytes(path).Skip(18)).ToArray());

            Assert.Equal("EMP\tK1\tSMITH", Crypto.AESCrypto.DecryptFile(path, "AufKey2020"));
        }

        [Fact]
        public void DerivesTheSameRecipientPasswordFromSsnAndAfid()
        {
            var employees = AcaParser.Parse(Auf2020C, AcaParser.FilingYear.Y2020, AcaParser.FilingVersion.F1095C);
            PasswordGenerator.UpdateSelectedEmps(employees, "AF77001");
            var ann = employees.Single(e => e.Get<string>("FirstName") == "Ann");

            var password = ann.Get<string>("Password");
            Assert.Equal(PasswordGenerator.GeneratePassword("123456789", "AF77001"), password);
            Assert.Matches("^[2-9A-Z]{8}$", password);
            Assert.DoesNotMatch("[IOL]", password);
            Assert.NotEqual(password, PasswordGenerator.GeneratePassword("123456789", "AF77002"));
        }

        [Fact]
        public void LooksUpThePricesOfOneVendorInAPriceFile()
        {
            // 32-byte records: vendor number, record kind, two spare bytes, then amounts in cents as
            // little-endian integers.
            byte[] Record(byte vendor, byte kind, params (int offset, int cents)[] amounts)
            {
                var r = new byte[32];
                r[0] = vendor; r[1] = kind;
                foreach (var (offset, cents) in amounts) BitConverter.GetBytes(cents).CopyTo(r, offset);
                return r;
            }
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new[] {
                Record(12, 23, (4, 4900), (8, 395), (20, 295)),
                Record(12, 24, (4, 2500), (8, 150)),
                Record(13, 16, (4, 9999)),
                Record(12, 16, (4, 1000)) }.SelectMany(r => r).ToArray());

            var prices = new PricingEngine().GetPrices(path, "ABC012");

            Assert.Equal(49.00m, prices.MinimumComplete);
            Assert.Equal(3.95m, prices.PerEmpCompleteStandard);
            Assert.Equal(2.95m, prices.PerEmpCompleteElectronicOnly);
            Assert.Equal(25.00m, prices.MinimumFederal);
            Assert.Equal(1.50m, prices.PerEmpFederal);
            Assert.Equal(10.00m, prices.PdfCharge);
            Assert.Equal(0m, prices.ShippingAndHandlingCharge);
        }
    }
}
