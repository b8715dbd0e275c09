/*
 * Builds a four-component composite key on top of the three-component key class, storing the
 * fourth typed value here and leaving the first three to the base. Equality, hashing, formatting,
 * indexed access and the assigned check combine the fourth component with the base class's
 * handling of the others. A lazily created all-default EmptyKey serves as the unassigned reference
 * value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    [Serializable]
    public class KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> : KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>
    {
        protected readonly KEY_TYPE_4 m_key4;
        /// <summary>
        /// Holds the all-default instance returned by EmptyKey; each closed generic type gets its
        /// own field.
        /// </summary>
        private static KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> s_EmptyKey;

        public KeyInfo(KEY_TYPE_1 value1, KEY_TYPE_2 value2, KEY_TYPE_3 value3, KEY_TYPE_4 value4) : base(value1, value2,value3)
        {
            m_key4 = value4;
        }

        public KeyInfo() : this(default(KEY_TYPE_1), default(KEY_TYPE_2), default(KEY_TYPE_3), default(KEY_TYPE_4))
        {
        }

        public override bool HasBeenAssigned
        {
            get
            {
                // Compares the fourth value with default(KEY_TYPE_4) held by EmptyKey; with int
                // components, (0,0,0,5) is assigned because 5 differs from 0, otherwise the base
                // class decides from the first three.
                return !object.Equals(this.m_key4, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>.EmptyKey.m_key4) || base.HasBeenAssigned;
            }
        }

        public KEY_TYPE_4 Key4
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_key4;
            }
        }

        public override int NumberOfColumnsInKey
        {
            get
            {
                return 4;
            }
        }

        public override bool Equals(object obj)
        {
            return this == obj as KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>;
        }

        public bool Equals(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> keyInfo)
        {
            if (null == keyInfo)
                return false;
            if (!EqualityComparer<KEY_TYPE_4>.Default.Equals(this.m_key4, keyInfo.m_key4))
                return false;
            // The fourth components are compared first with the default equality comparer, and a
            // mismatch returns false before the base class compares the rest.
            return base.Equals(keyInfo);
        }

        public override int GetHashCode()
        {
            // Adds the fourth component's hash to the base hash; unchecked integer addition wraps
            // on overflow rather than throwing.
            return (this.m_key4.GetHashCode() + base.GetHashCode());
        }

        public override string ToString()
        {
            return string.Format("Key({0}, {1}, {2}, {3})", this.m_key.ToString(), this.m_key2.ToString(), this.m_key3.ToString(), this.m_key4.ToString());
        }

        public override object KeyValue(int keyIndex)
        {
            // Maps a zero-based position to a boxed component value: 0 to 3 return the components
            // in order and any other index throws IndexOutOfRangeException.
            switch (keyIndex)
            {
                case 0:
                    return this.m_key;
                case 1:
                    return this.m_key2;
                case 2:
                    return this.m_key3;

                case 3:
                    return this.m_key4;

                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        /// <summary>
        /// Uses the same zero-based positions as KeyValue but returns the declared generic type,
        /// which stays available when the stored value is null.
        /// </summary>
        public override Type TypeOfKey(int keyIndex)
        {
            switch (keyIndex)
            {
                case 0:
                    return typeof(KEY_TYPE_1);
                case 1:
                    return typeof(KEY_TYPE_2);
                case 2:
                    return typeof(KEY_TYPE_3);

                case 3:
                    return typeof(KEY_TYPE_4);

                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public static KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> EmptyKey
        {
            get
            {
                // The null test is done through an object cast so that it checks the reference
                // itself instead of going through the overloaded == operator.
                if ((object)KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>.s_EmptyKey == null)
                    KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>.s_EmptyKey = new KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>(default(KEY_TYPE_1), default(KEY_TYPE_2), default(KEY_TYPE_3), default(KEY_TYPE_4));
                return KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>.s_EmptyKey;
            }
        }

        public static bool operator ==(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> obj2)
        {
            if ((object)obj1 == null && (object)obj2 == null)
                return true;
            // Once the right side is known to be non-null, a null left side cannot match; all
            // remaining cases reach Equals on a non-null left operand.
            if ((object)obj1 == null && (object)obj2 != null)
                return false;
            return obj1.Equals(obj2);
        }

        public static bool operator !=(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4> obj2)
        {
            return (!(obj1 == obj2));
        }
    }
}
