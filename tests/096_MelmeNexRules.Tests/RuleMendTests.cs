using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using MelmeNex.Core;
using MelmeNex.Shared;
using Xunit;

namespace MelmeNex.Rules.Tests
{
    public class RuleMendTests
    {
        static readonly List<WindowIdentifier> Invoices = new List<WindowIdentifier> { new WindowIdentifier("Invoices", string.Empty) };
        static readonly WindowEventKey Created = new WindowEventKey(Invoices[0], typeof(CreateWindowEventArgs));

        /// <summary>A rule store holding one rule whose criteria is a session counting "Invoices" openings.</summary>
        static RuleStore StoreWith(Session session)
        {
            session.Key = Guid.NewGuid();
            session.StateCriteria = new CreateWindowExpression(Invoices) { Key = Guid.NewGuid() };
            var store = new RuleStore();
            typeof(RuleStore).GetProperty("ThreadMgr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(store, new ApplicationEventThreadMgr());
            store.Rules.Add(new Rule(session) { GUID = Guid.NewGuid() });
            store.InitializeAllWindowIDLists();
            return store;
        }

        [Fact]
        public void ASessionWithoutComparisonCriteriaCountsEveryTimeItsStateIsEntered()
        {
            var session = new Session { Threshold = 2, Operator = ThresholdOperator.GreaterThanOrEqual };
            var store = StoreWith(session);

            store.ApplyUpdate(Created, new CreateWindowEventArgs());
            Assert.False(session.IsThresholdMet);
            store.ApplyUpdate(Created, new CreateWindowEventArgs());
            Assert.True(session.IsThresholdMet);
        }

        [Fact]
        public void ASessionsSavedHistoryIsLoadedInTheSameOrder()
        {
            var session = new Session { Threshold = 5 };
            var store = StoreWith(session);
            for (int i = 0; i < 3; i++)
            {
                store.ApplyUpdate(Created, new CreateWindowEventArgs());
                Thread.Sleep(20);
            }
            var history = session.ContextHistory.Select(c => c.EvalutionTime).ToArray();
            Assert.Equal(3, history.Length);

            bool loaded = false;
            var saved = store.GetUsageData(ref loaded);
            store.ClearUsageData();
            store.LoadUsageData(saved);
            Assert.Equal(history, session.ContextHistory.Select(c => c.EvalutionTime).ToArray());
        }
    }
}
