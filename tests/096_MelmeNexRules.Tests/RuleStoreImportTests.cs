using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Security.XML;
using Xunit;

namespace MelmeNex.Rules.Tests
{
    public class RuleStoreImportTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "advisor-rules-" + Guid.NewGuid().ToString("N"));
        readonly DSACryptoServiceProvider m_key = new DSACryptoServiceProvider(1024);

        public RuleStoreImportTests()
        {
            Directory.CreateDirectory(m_dir);
            // The host's settings file next to the program, as AdvisorSystem reads it.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvisorSettings.xml"),
                "<AdvisorSettings><Category Name=\"System\">" +
                "<Setting Name=\"ProductIdentification\" Value=\"ZenvatoTest\" />" +
                $"<Setting Name=\"CommonFilesPath\" Value=\"{m_dir}\" />" +
                $"<Setting Name=\"XmlRuleStoreFilePath\" Value=\"{m_dir}\" />" +
                "<Setting Name=\"XmlRuleStoreFileName\" Value=\"AdvisorRuleStore.xml\" />" +
                $"<Setting Name=\"DefaultLogPath\" Value=\"{m_dir}\" />" +
                "<Setting Name=\"DefaultLogName\" Value=\"advisor.log\" />" +
                "<Setting Name=\"PulseRate\" Value=\"3600000\" />" +
                "</Category></AdvisorSettings>");
            AdvisorSystem.ResetAdvisorInstance();
            AdvisorSystem.Instance.SetSignatureKey(m_key.ExportParameters(false));
            // The host names the key its advisor extensions (MelmeNex.Data.dll) are signed with.
            AdvisorSystem.Instance.SetPublicKeyToken(typeof(DefaultDataProvider).Assembly.GetName().GetPublicKeyToken());
            AdvisorSystem.Instance.Initialize();
        }

        public void Dispose()
        {
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
        }

        /// <summary>A rule as the content tools write it: serialized, then signed with the content key.</summary>
        XmlElement SignedRule(Guid guid, XmlDocument owner)
        {
            var rule = new Rule(new ConstantExpression(1)) { GUID = guid };
            var writer = new StringWriter();
            new XmlSerializer(typeof(Rule)).Serialize(writer, rule);
            var doc = new XmlDocument();
            doc.LoadXml(writer.ToString());

            var signable = new XmlDocument();
            signable.AppendChild(signable.ImportNode(XMLSigningHelper.GetSignableProperties(doc.DocumentElement), true));
            var signed = new SignedXml(signable) { SigningKey = m_key };
            signed.AddReference(new Reference(""));
            signed.ComputeSignature();
            XmlNode holder = doc.DocumentElement.SelectSingleNode("XMLSignature");
            holder.RemoveAll();
            holder.AppendChild(doc.ImportNode(signed.GetXml(), true));
            return (XmlElement)owner.ImportNode(doc.DocumentElement, true);
        }

        [Fact]
        public void SignedRulesAreImportedIntoSqliteAndATamperedRuleIsRefused()
        {
            Guid good = Guid.NewGuid(), tampered = Guid.NewGuid();
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            XmlNode rules = store.DocumentElement.FirstChild;
            rules.AppendChild(SignedRule(good, store));
            XmlElement changed = SignedRule(tampered, store);
            changed.SelectSingleNode("Criteria/Value").InnerText = "2";   // altered after signing
            rules.AppendChild(changed);
            string storeFile = Path.Combine(m_dir, "AdvisorRuleStore.xml");
            store.Save(storeFile);

            var engine = new RuleEngine();
            AdvisorSystem.Instance.AddEngine(engine);
            Assert.True(engine.Start());
            var watch = Stopwatch.StartNew();
            while (engine.RuleStoreCurrentState != RuleEngine.RuleStoreLoadingState.RuleStoreLoadComplete && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Assert.Equal(RuleEngine.RuleStoreLoadingState.RuleStoreLoadComplete, engine.RuleStoreCurrentState);

            var imported = new List<string>();
            using (var reader = (IDataReader)DefaultDataProvider.DataAdapter.Execute("SELECT Guid FROM AdvisorRules;", null, SqlExecutionType.ExecuteReader))
                while (reader.Read())
                    imported.Add(reader.GetString(0));
            Assert.Equal(new[] { good.ToString() }, imported);
            Assert.False(File.Exists(storeFile));   // an imported store file is removed
        }
    }
}
