/*
 * Matches window ids for one rule's window event key, either by exact text or by a regular
 * expression. Equality and hashing use the stored window id. IsExpressionTypeMatch decides whether
 * an incoming event key concerns this entry by checking the event data type first, then key
 * equality or the pattern against the host window id.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MelmeNex.Old.Interfaces
{
    public class WindowIdExpressionComparison : IEqualityComparer<WindowIdExpressionComparison>
    {
        private System.Guid _ruleId;
        private WindowEventKey _key;

        private bool _isPattern;
        private string _windowId;
        private Regex _regEx;


        public WindowIdExpressionComparison(string windowId, bool isPatteren, System.Guid ruleIdentifier, WindowEventKey key)
        {
            _windowId = windowId;
            _isPattern = isPatteren;
            _ruleId = ruleIdentifier;
            _key = key;
        }

        public System.Guid RuleIdentifier
        {
            get { return _ruleId; }
        }

        public WindowEventKey Key
        {
            get { return _key; }
        }

        public bool Equals(WindowIdExpressionComparison left, WindowIdExpressionComparison right)
        {
            return left.Equals(right._windowId);
        }

        public override bool Equals(object obj)
        {
            // Compares the stored id with obj as a string, so a plain string equal to the id
            // matches.
            return _windowId.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _windowId.GetHashCode();
        }

        public int GetHashCode(WindowIdExpressionComparison itm)
        {
            return this.GetHashCode();
        }

        public virtual bool IsMatch(string arg)
        {
            // Exact match
            if (!_isPattern)
            {
                return Equals(arg);
            }

            // Check regular expression match
            if(_regEx == null)
            {
                // The regex is built once, on first pattern use, and cached. Matching is
                // unanchored, so the pattern note matches notepad.exe.
                _regEx = new Regex(_windowId);
            }

            bool match = _regEx.IsMatch(arg);

            return match;
        }

        public virtual bool IsExpressionTypeMatch(WindowEventKey itm)
        {
            // filter the events with matching window id to inform various events.
            if (object.ReferenceEquals(itm, _key))
            {
                return true;
            }

            // Keys with different event data types never match, even when the window pattern
            // would.
            if (!_key.EventArgsType.Equals(itm.EventArgsType))
            {
                return false;
            }

            if (!_isPattern)
            {
                return _key.Equals(itm);
            }


            return IsMatch(itm.Window.HostWindowId);
        }
    }
}
