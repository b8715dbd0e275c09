/*
 * Holds the rules engine and hook provider that every window action receives at construction,
 * giving derived actions access to the shared window states and lock.
 */
using System;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Base class for IpaEngine actions.
    /// </summary>
    abstract class Action
    {
        internal IpaRulesEngine Engine { get; private set; }
        internal IHookProvider HookProvider { get; private set; }

        public Action(IpaRulesEngine engine, IHookProvider hookProvider)
        {
            this.Engine = engine;
            this.HookProvider = hookProvider;
        }
    }
}
