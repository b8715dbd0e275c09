/*
 * Pairs a window with an event-args type as a value key, so two instances with equal parts compare
 * and hash alike, as a dictionary or set keyed on them needs.
 */
using System;

namespace MelmeNex.Core
{
    public class WindowEventKey
    {
        public WindowEventKey(WindowIdentifier window, Type eventArgsType)
        {
            Window = window;
            EventArgsType = eventArgsType;
        }

        public WindowIdentifier Window
        {
            get;
            private set;
        }
        public Type EventArgsType
        {
            get;
            private set;
        }

        public static bool operator !=(WindowEventKey a, WindowEventKey b)
        {
            return !(a == b);
        }

        public static bool operator ==(WindowEventKey a, WindowEventKey b)
        {
            if (!ReferenceEquals(a, null))
                return a.Equals(b);

            // With a null, the result is true only when b is also null, since b.Equals(null)
            // returns false.
            return ReferenceEquals(b, null) || b.Equals(a);
        }

        public override bool Equals(object obj)
        {
            var areEqual = ReferenceEquals(this, obj);

            if (!areEqual && obj != null && obj is WindowEventKey)
            {
                var other = obj as WindowEventKey;

                areEqual = Window.Equals(other.Window) && EventArgsType.Equals(other.EventArgsType);
            }

            return areEqual;
        }

        public override int GetHashCode()
        {
            // Adding the two hashes keeps equal keys hashing equal; any overflow wraps in the
            // default unchecked context.
            var hash = this.Window.GetHashCode() + EventArgsType.GetHashCode();

            return hash;
        }
    }
}
