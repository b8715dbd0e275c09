using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    /// <summary>
    /// This class stores the window id that a rule cares about and an accompanied (and definitive) answer of whether or not
    /// the key passed in is that window id.
    /// </summary>
    public class WindowIdExpressionComparison : IEqualityComparer<WindowIdExpressionComparison>
    {
        /// <summary>
        /// stores the rule identifier
        /// </summary>
        private Guid _ruleId;
        /// <summary>
        /// store the window event id and the event arg type.
        /// </summary>
        private WindowEventKey _key;
        /// <summary>
        /// store the raw id or the regex identifier
        /// </summary>
        private string _windowId;
        /// <summary>
        /// If the instance was constructed with isPattern set to true this property will be constructed and will store the
        /// regular expression that must be tested against the window identifier
        /// </summary>
        private Regex _regEx;
        /// <summary>
        /// defines if the instance can test a pattern or not.  If the instance does perform a pattern match
        /// the regular expression engine will be invoked.
        /// </summary>
        private bool _isPattern;

        /// <summary>
        /// Default constructor.  Builds the self test through the expression definition
        /// </summary>
        public WindowIdExpressionComparison(string windowId, bool isPatteren, Guid ruleIdentifier, WindowEventKey key)
        {
            _windowId = windowId;
            _isPattern = isPatteren;
            _ruleId = ruleIdentifier;
            _key = key;
        }

        /// <summary>
        /// The rule identifier anchoring the Window Id as it appears in
        /// </summary>
        public Guid RuleIdentifier
        {
            get { return _ruleId; }
        }

        /// <summary>
        /// The key of which the values for the arguments types and the window identifier
        /// are stored with the instance.
        /// </summary>
        public WindowEventKey Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Determines whether or not two window identifiers match - calls the content eval based equals,
        /// not the reference equals
        /// </summary>
        public bool Equals(WindowIdExpressionComparison left, WindowIdExpressionComparison right)
        {
            // Compares left's window id with right's raw id string through the Equals override
            // below.
            return left.Equals(right._windowId);
        }

        /// <summary>
        /// The virtual override for casting and matching content instead of reference instances.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equal only when obj is a string equal to the window id; passing another
            // WindowIdExpressionComparison returns false.
            return _windowId.Equals(obj);
        }

        /// <summary>
        /// Hashcode overload
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes on the window id alone, matching the string-based Equals.
            return _windowId.GetHashCode();
        }

        /// <summary>
        /// Hashcode comparison is key - based, for the distribution of elements in the collection
        /// </summary>
        public int GetHashCode(WindowIdExpressionComparison itm)
        {
            // Ignores itm and returns this instance's hash, so it does not agree with Equals(left,
            // right) for other instances.
            return GetHashCode();
        }

        /// <summary>
        /// Determines whether or not the argument is a match for this instance.  This method must always return 
        /// true if the argument reference id conatains the arugment.
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public virtual bool IsMatch(string arg)
        {
            if (!_isPattern)
            {
                // Without a pattern this is an exact, case-sensitive string comparison.
                return Equals(arg);
            }

            if (_regEx == null)
            {
                // The regex is built lazily on first use and cached; an invalid pattern throws
                // ArgumentException here, on every call, since nothing is cached.
                _regEx = new Regex(_windowId);
            }

            // Regex.IsMatch finds the pattern anywhere in arg unless the pattern itself is
            // anchored.
            bool result = _regEx.IsMatch(arg);

            return result;
        }

        /// <summary>
        /// Determines if the <paramref name="itm"/> that is passed in is the type of window event and
        /// holds the same window identifier as this instance.
        /// </summary>
        /// <param name="itm"></param>
        /// <returns></returns>
        public virtual bool IsExpressionTypeMatch(WindowEventKey itm)
        {
            if (ReferenceEquals(itm, _key))
            {
                return true;
            }

            // The event argument types must match before the window id is checked.
            if (!_key.EventArgsType.Equals(itm.EventArgsType))
            {
                return false;
            }

            bool eval;
            if (!_isPattern)
            {
                eval = _key.Equals(itm);
            }
            else
            {
                // For patterns, only the host window id of the key is tested, not the rest of the
                // key.
                eval = IsMatch(itm.Window.HostWindowId);
            }

            return eval;
        }
    }
}
