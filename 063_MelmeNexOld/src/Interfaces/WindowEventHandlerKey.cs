using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Class used to implement the key to the window event handler dictionary
    /// </summary>
    public class WindowEventHandlerKey
    {
        #region properties

        /// <summary>
        /// The unique window identification
        /// </summary>
        public WindowIdentifier Window { get; private set; }

        /// <summary>
        /// The event args type.
        /// </summary>
        public Type EventArgsType { get; private set; }

        #endregion

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WindowEventHandlerKey(WindowIdentifier window, Type eventArgsType)
        {
            // The key is immutable after construction, so its hash code stays stable while it is
            // used in a dictionary.
            Window = window;
            EventArgsType = eventArgsType;
        }
        #endregion

        #region operators

        /// <summary>
        /// != opertaor
        /// </summary>
        public static bool operator !=(WindowEventHandlerKey a, WindowEventHandlerKey b)
        {
            return !(a == b);
        }

        /// <summary>
        /// == operator
        /// </summary>
        public static bool operator ==(WindowEventHandlerKey a, WindowEventHandlerKey b)
        {
            // Compare for nulls first, which could result in a NullReferenceException.
            if (!Object.ReferenceEquals(a, null))
            {
                // When a is not null, equality is delegated to Equals, which also handles a null
                // b.
                return a.Equals(b);
            }

            // Two nulls are equal; a null a against a non-null b falls through to b.Equals(a),
            // which returns false.
            return Object.ReferenceEquals(b, null) ? true : b.Equals(a);
        }


        #endregion

        #region overridden methods

        /// <summary>
        /// Equals overriden method
        /// </summary>
        public override bool Equals(object obj)
        {
            bool areEqual = Object.ReferenceEquals(this, obj);
            if (areEqual == false)
            {
                if (obj != null && obj is WindowEventHandlerKey)
                {
                    WindowEventHandlerKey other = obj as WindowEventHandlerKey;
                    // Window must not be null here, or this throws. Window is compared by value
                    // using WindowIdentifier.Equals.
                    areEqual = Window.Equals(other.Window) && EventArgsType.Equals(other.EventArgsType);
                }
            }
            return areEqual;
        }

        /// <summary>
        /// GetHashCode overriden method
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is a sum of the two hashes and may overflow; in the default unchecked
            // context it simply wraps. Window and EventArgsType must be non-null.
            int hashCode = Window.GetHashCode() + EventArgsType.GetHashCode();
            return hashCode;
        }

        #endregion
    }
}
