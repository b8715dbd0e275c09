using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;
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
                "<AssemblyList Name=\"ServiceFilePathList\"><Assembly AssemblyName=\"MelmeNex.Services.dll\" />" +
                "<Assembly AssemblyName=\"MelmeNex.Data.dll\" /><Assembly AssemblyName=\"MelmeNex.MessageProviders.dll\" /></AssemblyList>" +
                "</Category></AdvisorSettings>");
            AdvisorSystem.ResetAdvisorInstance();
            AdvisorSystem.Instance.SetSignatureKey(m_key.ExportParameters(false));
            // The host names the key its advisor extensions (MelmeNex.Data.dll) are signed with.
            AdvisorSystem.Instance.SetPublicKeyToken(typeof(DefaultDataProvider).Assembly.GetName().GetPublicKeyToken());
            AdvisorSystem.Instance.Initialize();
            AdvisorSystem.Instance.SetContext("Bellwether Garden Supply", "Manager");
        }

        public void Dispose()
        {
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
        }

        /// <summary>A rule as the content tools write it: serialized, then signed with the content key.</summary>
        XmlElement SignedRule(Guid guid, XmlDocument owner, Rule rule = null)
        {
            rule = rule ?? new Rule(new ConstantExpression(1));
            rule.GUID = guid;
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

        RuleEngine StartEngineWith()
        {
            var engine = new RuleEngine();
            AdvisorSystem.Instance.AddEngine(engine);
            Assert.True(engine.Start());
            var watch = Stopwatch.StartNew();
            while (engine.RuleStoreCurrentState != RuleEngine.RuleStoreLoadingState.RuleStoreLoadComplete && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Assert.Equal(RuleEngine.RuleStoreLoadingState.RuleStoreLoadComplete, engine.RuleStoreCurrentState);
            return engine;
        }

        [Fact]
        public void ARuleFiresOnAWindowEventAndRunsItsAction()
        {
            // When the Sales Invoicing window opens, record the use (PEP tracking action).
            var opened = new CreateWindowExpression(new List<WindowIdentifier> { new WindowIdentifier("Sales Invoicing", "") }) { Key = Guid.NewGuid() };
            var rule = new Rule(opened);
            var action = new ActionDataContainer { ActionData = new MelmeNex.Services.PEPActionData() };
            action.Header.Classification = "PEPAction";
            action.Header.Id = Guid.NewGuid();
            rule.Actions.Add(action);
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            store.DocumentElement.FirstChild.AppendChild(SignedRule(Guid.NewGuid(), store, rule));
            store.Save(Path.Combine(m_dir, "AdvisorRuleStore.xml"));
            var engine = StartEngineWith();

            // The message monitor's event for the new top window, on the queue the engine
            // registered with it (Win32 hooks can't see windows under Mono/X11).
            var events = (MonitorEvents)typeof(RuleEngine).GetField("m_msgMonitorEvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
            Assert.True(events.SendTopLevelIsNeeded(new WindowIdDescription("Sales Invoicing", null)));
            var args = new GeneralEventArgs(1);
            args[GeneralEventArgs.EventArg_WindowEventsType] = new WindowEventCallbacks();
            var shown = new MsgEvent(DateTime.Now, new WindowIdKeyDescription("hwnd:7", "Sales Invoicing", null), MsgEventTypes.InitialShow.ToString(), new MsgEventType_GeneralContent(args));
            events.MonitorMsgQue.AddMsgEventToQueue(shown);
            events.MonitorMsgQue.SendMsgEventsAdded(shown.EventType);

            var watch = Stopwatch.StartNew();
            long count = 0;
            while (count == 0 && watch.Elapsed.TotalSeconds < 60)
            {
                Thread.Sleep(50);
                count = Convert.ToInt64(DefaultDataProvider.DataAdapter.Execute("SELECT COUNT(*) FROM PEPTracking WHERE ActionId = @id AND ContextID = 'Bellwether Garden Supply';",
                    new List<Parameter> { new Parameter { Name = "@id", Value = action.Header.Id } }, SqlExecutionType.ExecuteScalar));
            }
            Assert.Equal(1, count);
        }

        [Fact]
        public void RulesDeployedFromAFileReplaceTheEnginesRulesWithoutTheTamperedOnes()
        {
            var engine = StartEngineWith();
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            store.DocumentElement.FirstChild.AppendChild(SignedRule(Guid.NewGuid(), store));
            XmlElement changed = SignedRule(Guid.NewGuid(), store);
            changed.SelectSingleNode("Criteria/Value").InnerText = "2";
            store.DocumentElement.FirstChild.AppendChild(changed);
            string file = Path.Combine(m_dir, "deployed.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" + store.DocumentElement.OuterXml);

            var deploy = new ActionDataContainer { ActionData = new MelmeNex.Rules.Services.RuleDeploymentAction { UriEndPoint = new Uri(file).AbsoluteUri } };
            deploy.Header.Classification = "RuleDeploymentAction";
            deploy.ExpressionVariables = new MelmeNex.Shared.SerializableDictionary<string, RuleVariable>();
            ((IActionService)AdvisorSystem.Instance.RequestService("RuleDeploymentAction")).ExecuteAction(null, deploy);

            Assert.Equal(ActionResult.Success, deploy.Result);
            var current = (RuleStore)typeof(RuleEngine).GetProperty("RuleStoreBeingProcessed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
            Assert.Equal(1, current.Rules.Count);
        }

        [Fact]
        public void ARuleSwitchedOffByARuleModificationStaysOffAfterARestart()
        {
            Guid target = Guid.NewGuid();
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            store.DocumentElement.FirstChild.AppendChild(SignedRule(target, store));
            store.Save(Path.Combine(m_dir, "AdvisorRuleStore.xml"));
            var engine = StartEngineWith();

            var mod = new RuleMod { TargetRuleGuid = target };
            mod.PropertyMods.Add(new PropertyMod("Enabled", "false"));
            var action = new ActionDataContainer { ActionData = new RuleModificationAction { RuleMod = mod } };
            action.Header.Classification = "RuleModification";
            action.ExpressionVariables = new MelmeNex.Shared.SerializableDictionary<string, RuleVariable>();
            ((IActionService)AdvisorSystem.Instance.RequestService("RuleModification")).ExecuteAction(null, action);
            Assert.Equal(ActionResult.Success, action.Result);

            Assert.True(engine.Stop());   // the modifications go to the database
            Assert.True(engine.Start());  // the rules come back from the database
            PropertyInfo storeProperty = typeof(RuleEngine).GetProperty("RuleStoreBeingProcessed", BindingFlags.NonPublic | BindingFlags.Instance);
            var watch = Stopwatch.StartNew();
            while ((((RuleStore)storeProperty.GetValue(engine)).Rules.Count == 0 || engine.RuleStoreCurrentState != RuleEngine.RuleStoreLoadingState.RuleStoreLoadComplete)
                   && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Assert.False(((RuleStore)storeProperty.GetValue(engine)).Rules[0].Enabled);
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

            StartEngineWith();

            var imported = new List<string>();
            using (var reader = (IDataReader)DefaultDataProvider.DataAdapter.Execute("SELECT Guid FROM AdvisorRules;", null, SqlExecutionType.ExecuteReader))
                while (reader.Read())
                    imported.Add(reader.GetString(0));
            Assert.Equal(new[] { good.ToString() }, imported);
            Assert.False(File.Exists(storeFile));   // an imported store file is removed
        }

        [Fact]
        public void ADynamicRuleFileThatIsNotImportedIsKept()
        {
            StartEngineWith();
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            store.DocumentElement.FirstChild.AppendChild(SignedRule(Guid.NewGuid(), store));
            string dynamicFile = Path.Combine(m_dir, "AdvisorDynamicRuleStore.xml");
            store.Save(dynamicFile);

            typeof(RuleEngine).Assembly.GetType("MelmeNex.Data.RuleEngineDefaultDataProvider")
                .GetMethod("UpdateDynamicDBFromSource", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { DefaultDataProvider.DataAdapter });
            Assert.True(File.Exists(dynamicFile));
        }

        [Fact]
        public void TwoRuleModificationsOfOneRuleBothStayAfterARestart()
        {
            Guid target = Guid.NewGuid();
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            store.DocumentElement.FirstChild.AppendChild(SignedRule(target, store));
            store.Save(Path.Combine(m_dir, "AdvisorRuleStore.xml"));
            var engine = StartEngineWith();

            DateTime end = new DateTime(2031, 3, 1);
            foreach (var change in new[] { new PropertyMod("Enabled", "false"), new PropertyMod("EndDate", end.ToString()) })
            {
                var mod = new RuleMod { TargetRuleGuid = target };
                mod.PropertyMods.Add(change);
                var action = new ActionDataContainer { ActionData = new RuleModificationAction { RuleMod = mod } };
                action.Header.Classification = "RuleModification";
                action.ExpressionVariables = new MelmeNex.Shared.SerializableDictionary<string, RuleVariable>();
                ((IActionService)AdvisorSystem.Instance.RequestService("RuleModification")).ExecuteAction(null, action);
                Assert.Equal(ActionResult.Success, action.Result);
            }

            Assert.True(engine.Stop());
            Assert.True(engine.Start());
            PropertyInfo storeProperty = typeof(RuleEngine).GetProperty("RuleStoreBeingProcessed", BindingFlags.NonPublic | BindingFlags.Instance);
            var watch = Stopwatch.StartNew();
            while ((((RuleStore)storeProperty.GetValue(engine)).Rules.Count == 0 || engine.RuleStoreCurrentState != RuleEngine.RuleStoreLoadingState.RuleStoreLoadComplete)
                   && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Rule reloaded = ((RuleStore)storeProperty.GetValue(engine)).Rules[0];
            Assert.Equal(end, reloaded.EndDate);
            Assert.False(reloaded.Enabled);
        }

        [Fact]
        public void AnUnreadableRuleFileLeavesTheStoredRulesInPlace()
        {
            Guid good = Guid.NewGuid();
            var store = new XmlDocument();
            store.LoadXml("<RuleStore><Rules /></RuleStore>");
            store.DocumentElement.FirstChild.AppendChild(SignedRule(good, store));
            string storeFile = Path.Combine(m_dir, "AdvisorRuleStore.xml");
            store.Save(storeFile);
            var engine = StartEngineWith();
            Assert.True(engine.Stop());

            // The next delivery of the rule file is cut short.
            File.WriteAllText(storeFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<RuleStore><Rules><Rule>");
            Assert.True(engine.Start());
            // The load fails on the file and leaves the engine without a loaded store.
            var watch = Stopwatch.StartNew();
            while (engine.RuleStoreCurrentState != RuleEngine.RuleStoreLoadingState.NotSet && watch.Elapsed.TotalSeconds < 30)
                Thread.Sleep(50);
            Assert.Equal(RuleEngine.RuleStoreLoadingState.NotSet, engine.RuleStoreCurrentState);

            var stored = new List<string>();
            using (var reader = (IDataReader)DefaultDataProvider.DataAdapter.Execute("SELECT Guid FROM AdvisorRules;", null, SqlExecutionType.ExecuteReader))
                while (reader.Read())
                    stored.Add(reader.GetString(0));
            Assert.Equal(new[] { good.ToString() }, stored);
        }
    }
}
