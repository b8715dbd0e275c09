using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Class used to implement the key to the TopLevelWindow event dictionary
    /// </summary>
    public class WindowEventKey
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
        public WindowEventKey(WindowIdentifier window, Type eventArgsType)
        {
            // Both values are fixed at construction, which keeps the dictionary hash stable.
            Window = window;
            EventArgsType = eventArgsType;
        }
        #endregion

        #region operators

        /// <summary>
        /// != opertaor
        /// </summary>
        public static bool operator !=(WindowEventKey a, WindowEventKey b)
        {
            return !(a == b);
        }

        /// <summary>
        /// == operator
        /// </summary>
        public static bool operator ==(WindowEventKey a, WindowEventKey b)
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
                if (obj != null && obj is WindowEventKey)
                {
                    WindowEventKey other = obj as WindowEventKey;
                    // Keys match when the window and the event args type both match; Window must
                    // be non-null.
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
            // The hash is the wrapping sum of both hashes and matches the fields Equals compares.
            int hashCode = Window.GetHashCode() + EventArgsType.GetHashCode();
            return hashCode;
        }

        #endregion
    }
}
