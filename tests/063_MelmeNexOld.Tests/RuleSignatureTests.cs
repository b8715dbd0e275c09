using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using MelmeNex.Old.Engine.Expression;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Security;
using Xunit;

namespace MelmeNex.Old.Tests
{
    public class RuleSignatureTests
    {
        static Rule SignedRule(string window, DSA key)
        {
            var criteria = new CreateWindowExpression(new List<WindowIdentifier> { new WindowIdentifier(window, string.Empty) })
            {
                Key = Guid.NewGuid(),
                TemporalConstraints = new List<TemporalConstraint>()
            };
            var rule = new Rule(criteria) { GUID = Guid.NewGuid() };
            var hash = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(RuleSignature.SerializeSignatureProperties(rule)));
            var formatter = new DSASignatureFormatter(key);
            formatter.SetHashAlgorithm("SHA1");
            rule.Signature = Convert.ToBase64String(formatter.CreateSignature(hash));
            return rule;
        }

        static RuleStore Load(params Rule[] rules)
        {
            var store = new RuleStore();
            foreach (var rule in rules) store.Rules.Add(rule);
            var serializer = new XmlSerializer(typeof(RuleStore));
            var xml = new StringWriter();
            serializer.Serialize(xml, store);
            var loaded = (RuleStore)serializer.Deserialize(new StringReader(xml.ToString()));
            loaded.SetWindowIDList();
            return loaded;
        }

        [Fact]
        public void RulesWithABadSignatureAreLoadedDisabled()
        {
            using (var key = new DSACryptoServiceProvider(1024))
            {
                RuleSignature.SetSignatureKey(key.ExportParameters(false));
                var good = SignedRule("Invoices", key);
                var changed = SignedRule("Payments", key);
                changed.Criteria = new CreateWindowExpression(new List<WindowIdentifier> { new WindowIdentifier("Payroll", string.Empty) })
                {
                    Key = changed.Criteria.Key,
                    TemporalConstraints = new List<TemporalConstraint>()
                };
                var unsigned = SignedRule("Vendors", key);
                unsigned.Signature = string.Empty;

                var store = Load(good, changed, unsigned);
                Assert.True(store.Rules[0].Enabled);
                Assert.False(store.Rules[1].Enabled);
                Assert.True(store.Rules[1].IsCorrupt);
                Assert.False(store.Rules[2].Enabled);
                Assert.Equal(new[] { "Invoices" }, store.WindowIdDict.Keys);

                // The key the product ships with is empty, so it refuses every signed rule.
                RuleSignature.ClearSignaturePrivateKey();
                store = Load(SignedRule("Invoices", key));
                Assert.True(store.Rules[0].IsCorrupt);
                Assert.Empty(store.WindowIdDict.Keys);
            }
        }

        [Fact]
        public void AStoreOfAnotherSchemaVersionIsNotLoaded()
        {
            var serializer = new XmlSerializer(typeof(RuleStore));
            var e = Assert.Throws<InvalidOperationException>(() =>
                serializer.Deserialize(new StringReader("<RuleStore><Rules /><Version>3</Version></RuleStore>")));
            Assert.IsType<IncompatibleVersionException>(e.InnerException);
        }
    }
}
