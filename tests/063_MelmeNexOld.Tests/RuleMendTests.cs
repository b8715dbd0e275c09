using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using MelmeNex.Old.Engine.Expression;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Security;
using Xunit;

namespace MelmeNex.Old.Tests
{
    public class RuleMendTests
    {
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
                var rule = new Rule(session) { GUID = Guid.NewGuid() };
                var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(RuleSignature.SerializeSignatureProperties(rule)));
                var formatter = new DSASignatureFormatter(key);
                formatter.SetHashAlgorithm("SHA1");
                rule.Signature = Convert.ToBase64String(formatter.CreateSignature(hash));
                var store = new RuleStore();
                store.Rules.Add(rule);
                var created = new WindowEventKey(invoices[0], typeof(CreateWindowEventArgs));

                store.ApplyUpdate(created, new CreateWindowEventArgs());
                Assert.False(session.IsThresholdMet);
                store.ApplyUpdate(created, new CreateWindowEventArgs());
                Assert.True(session.IsThresholdMet);
            }
        }
    }
}
