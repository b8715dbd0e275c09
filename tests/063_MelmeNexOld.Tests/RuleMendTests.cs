using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using MelmeNex.Old.Engine.Expression;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Security;
using Xunit;

namespace MelmeNex.Old.Tests
{
    public class RuleMendTests
    {
        class HostWindow : IWindowIdentification
        {
            public string WindowIdentifier => "Invoices";
            public string ClassName => "#32770";
            public ITopLevelWindowIdentification TopWindowIdentification => null;
            public IHookProvider GetIHookProvider() => null;
        }

        static Rule Signed(Rule rule, DSA key)
        {
            var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(RuleSignature.SerializeSignatureProperties(rule)));
            var formatter = new DSASignatureFormatter(key);
            formatter.SetHashAlgorithm("SHA1");
            rule.Signature = Convert.ToBase64String(formatter.CreateSignature(hash));
            return rule;
        }

        [Fact]
        public void ARulesSignalActionsAreWrittenAndReadBack()
        {
            var actions = new ActionList();
            actions.Add(new SignalActionDataContainer(SignalActionTypes.ActionPassed));
            actions.Add(new SignalActionDataContainer(SignalActionTypes.ActionFailed));
            var serializer = new XmlSerializer(typeof(ActionList));
            var xml = new StringWriter();
            serializer.Serialize(xml, actions);

            var read = (ActionList)serializer.Deserialize(new StringReader(xml.ToString()));
            Assert.Equal(new[] { SignalActionTypes.ActionPassed, SignalActionTypes.ActionFailed },
                read.Cast<SignalActionDataContainer>().Select(a => a.SignalType).ToArray());
        }

        [Fact]
        public void ASessionWithoutComparisonCriteriaCountsEveryTimeItsStateIsEntered()
        {
            using (var key = new DSACryptoServiceProvider(1024))
            {
                RuleSignature.SetSignatureKey(key.ExportParameters(false));
                var invoices = new List<WindowIdentifier> { new WindowIdentifier("Invoices", string.Empty) };
                var session = new Session
                {
                    Key = Guid.NewGuid(),
                    TemporalConstraints = new List<TemporalConstraint>(),
                    Threshold = 2,
                    Operator = ThresholdOperator.GreaterThanOrEqual
                };
                session.StateCriteria = new CreateWindowExpression(invoices) { Key = Guid.NewGuid(), TemporalConstraints = new List<TemporalConstraint>() };
                var store = new RuleStore();
                store.Rules.Add(Signed(new Rule(session) { GUID = Guid.NewGuid() }, key));
                var created = new WindowEventKey(invoices[0], typeof(CreateWindowEventArgs));

                store.ApplyUpdate(created, new CreateWindowEventArgs());
                Assert.False(session.IsThresholdMet);
                store.ApplyUpdate(created, new CreateWindowEventArgs());
                Assert.True(session.IsThresholdMet);
            }
        }

        [Fact]
        public void ARuleWhoseActionFailsIsEvaluatedAgainOnTheNextEvent()
        {
            using (var key = new DSACryptoServiceProvider(1024))
            {
                RuleSignature.SetSignatureKey(key.ExportParameters(false));
                ActionServiceRegistry.Instance.Register("RuleModification", RuleModificationServiceFactory.Instance);
                var invoices = new List<WindowIdentifier> { new WindowIdentifier("Invoices", string.Empty) };
                var rule = new Rule(new CreateWindowExpression(invoices) { Key = Guid.NewGuid(), TemporalConstraints = new List<TemporalConstraint>() }) { GUID = Guid.NewGuid() };
                // A rule modification without its data: the service refuses it while it is queued.
                var modify = new ActionDataContainer();
                modify.Header.Classification = "RuleModification";
                modify.Header.Id = Guid.NewGuid();
                rule.Actions.Add(modify);
                foreach (var type in new[] { SignalActionTypes.ActionPassed, SignalActionTypes.ActionFailed })
                {
                    var signal = new SignalActionDataContainer(type);
                    signal.Header.Classification = SignalActionService.CLASSIFICATION;
                    signal.Header.DependentUponId = modify.Header.Id;
                    signal.Header.DependentUponIdFailure = type == SignalActionTypes.ActionFailed;
                    rule.Actions.Add(signal);
                }
                var store = new RuleStore();
                store.Rules.Add(Signed(rule, key));
                var created = new WindowEventKey(invoices[0], typeof(CreateWindowEventArgs));

                var first = new HostWindow();
                store.ApplyUpdate(created, new CreateWindowEventArgs { WindowElement = first });
                Assert.Same(first, modify.Element);
                var second = new HostWindow();
                store.ApplyUpdate(created, new CreateWindowEventArgs { WindowElement = second });
                Assert.Same(second, modify.Element);
            }
        }

        [Fact]
        public void ASessionsSavedHistoryIsLoadedInTheSameOrder()
        {
            using (var key = new DSACryptoServiceProvider(1024))
            {
                RuleSignature.SetSignatureKey(key.ExportParameters(false));
                var invoices = new List<WindowIdentifier> { new WindowIdentifier("Invoices", string.Empty) };
                var session = new Session { Key = Guid.NewGuid(), TemporalConstraints = new List<TemporalConstraint>(), Threshold = 5 };
                session.StateCriteria = new CreateWindowExpression(invoices) { Key = Guid.NewGuid(), TemporalConstraints = new List<TemporalConstraint>() };
                var store = new RuleStore();
                store.Rules.Add(Signed(new Rule(session) { GUID = Guid.NewGuid() }, key));
                var created = new WindowEventKey(invoices[0], typeof(CreateWindowEventArgs));
                for (int i = 0; i < 3; i++)
                {
                    store.ApplyUpdate(created, new CreateWindowEventArgs());
                    Thread.Sleep(20);
                }
                var history = session.ContextHistory.Select(c => c.EvalutionTime).ToArray();
                Assert.Equal(3, history.Length);

                store.LoadUsageData(store.GetUsageDataAndClear());
                Assert.Equal(history, session.ContextHistory.Select(c => c.EvalutionTime).ToArray());
            }
        }
    }
}
