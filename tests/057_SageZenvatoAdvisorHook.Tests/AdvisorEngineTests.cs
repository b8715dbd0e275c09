using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using MelmeNex.Old;
using MelmeNex.Old.Engine.Expression;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Security;
using Sage.Zenvato.Advisor.Hook;
using Xunit;

namespace Sage.Zenvato.Advisor.Hook.Tests
{
    public class AdvisorEngineTests
    {
        // The host window as the hook names it (the native window is not there under Mono).
        class HostWindow : ITopLevelWindowIdentification
        {
            public HostWindow(string id) { WindowIdentifier = id; }
            public string WindowIdentifier { get; }
            public string WindowIdentifierSubtype => null;
            public string ClassName => "#32770";
            public IntPtr WindowHandle => IntPtr.Zero;
            public ITopLevelWindowIdentification TopWindowIdentification => this;
            public IHookProvider GetIHookProvider() => null;
            public void RequestChildWindowForRead(string c, string t, FieldReadRequestCallback cb) { }
            public void RequestChildWindowForTracking(string c, string t, FieldTrackingRequestCallback cb) { }
        }

        static Rule NewRule(Expression criteria, DSA key)
        {
            criteria.Key = Guid.NewGuid();
            criteria.TemporalConstraints = new List<TemporalConstraint>();
            var rule = new Rule(criteria) { GUID = Guid.NewGuid() };
            // Passed runs when the criteria holds; Failed waits on an action that never runs.
            var passed = new SignalActionDataContainer(SignalActionTypes.ActionPassed);
            var failed = new SignalActionDataContainer(SignalActionTypes.ActionFailed);
            passed.Header.Classification = failed.Header.Classification = SignalActionService.CLASSIFICATION;
            failed.Header.DependentUponId = Guid.NewGuid();
            rule.Actions.Add(passed);
            rule.Actions.Add(failed);
            var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(RuleSignature.SerializeSignatureProperties(rule)));
            var formatter = new DSASignatureFormatter(key);
            formatter.SetHashAlgorithm("SHA1");
            rule.Signature = Convert.ToBase64String(formatter.CreateSignature(hash));
            return rule;
        }

        [Fact]
        public void TheEngineRunsASignedRuleOnAWindowEventAndOnASignal()
        {
            using (var key = new DSACryptoServiceProvider(1024))
            {
                RuleSignature.SetSignatureKey(key.ExportParameters(false));
                var invoices = new List<WindowIdentifier> { new WindowIdentifier("Invoices", string.Empty) };
                var signal = new Filter();
                signal.Inclusions.Add(new FilterItem { FilterCriteria = "PostSave" });
                var onCreate = NewRule(new CreateWindowExpression(invoices), key);
                var onSignal = NewRule(new WindowSignalExpression(invoices, signal), key);

                var written = new RuleStore();
                written.Rules.Add(onCreate);
                written.Rules.Add(onSignal);
                var file = Path.GetTempFileName();
                var serializer = new XmlSerializer(typeof(RuleStore));
                using (var w = File.CreateText(file)) serializer.Serialize(w, written);

                RuleStore store;
                using (var r = File.OpenText(file)) store = (RuleStore)serializer.Deserialize(r);
                store.SetWindowIDList();
                Assert.Equal(2, store.Rules.Count);

                var passed = new List<Guid>();
                foreach (Rule rule in store.Rules) rule.RulePassedEvent += s => { lock (passed) passed.Add(s.GUID); };

                var engine = AdvisorManager.GetNewAdvisorEngine();
                var registration = new AdvisorRegistrationProvider();
                engine.RegistrationProvider = registration;
                ((RuleEngine)engine).RuleStore = store;

                var hook = new AdvisorHookProvider();
                List<string> fields = null;
                registration.OnNewWindow(new HostWindow("Invoices"), hook, false, ref fields);
                Assert.True(hook.Used);

                hook.OnCreateWindow(new CreateWindowEventArgs { WindowElement = new HostWindow("Invoices") });
                hook.OnWindowSignal(new WindowSignalEventArgs { SignalID = "PostLoad", WindowElement = new HostWindow("Invoices") });
                Assert.DoesNotContain(onSignal.GUID, passed);
                hook.OnWindowSignal(new WindowSignalEventArgs { SignalID = "PostSave", WindowElement = new HostWindow("Invoices") });
                for (int i = 0; i < 50 && passed.Count < 2; i++) Thread.Sleep(100);
                Assert.Contains(onCreate.GUID, passed);
                Assert.Contains(onSignal.GUID, passed);
            }
        }

        [Fact]
        public void AHookedWindowIsNamedFromItsTitle()
        {
            Assert.Equal("Invoice", MessagingHelper.GenerateWindowsIdentiferFromName(" Invoice: <Draft> 12 "));
            Assert.Equal("Customers Vendors", MessagingHelper.GenerateWindowsIdentiferFromName("Customers /Vendors'"));
            Assert.Equal(":Payroll", MessagingHelper.GenerateWindowsIdentiferFromName(":Payroll"));
            Assert.Null(MessagingHelper.GenerateWindowsIdentiferFromName(string.Empty));
        }
    }
}
