using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// Key of a single column. It is the root of the typed keys: the wider keys derive from it
    /// and add one column each.
    /// </summary>
    [Serializable]
    public class KeyInfo<KEY_TYPE_1> : KeyInfoBase
    {
        protected readonly KEY_TYPE_1 m_key;
        private static KeyInfo<KEY_TYPE_1> s_EmptyKey;

        public KeyInfo(KEY_TYPE_1 value1)
        {
            m_key = value1;
        }

        public KeyInfo() : this(default(KEY_TYPE_1))
        {
        }

        public override bool HasBeenAssigned
        {
            get
            {
                // An empty string is no key either: a blank ID or code is how a record stores "none".
                return !object.Equals(this.m_key, KeyInfo<KEY_TYPE_1>.EmptyKey.m_key) && !"".Equals(this.m_key);
            }
        }

        public KEY_TYPE_1 Key
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_key;
            }
        }

        public override int NumberOfColumnsInKey
        {
            get
            {
                return 1;
            }
        }

        public override bool Equals(object obj)
        {
            return this == obj as KeyInfo<KEY_TYPE_1>;
        }

        public bool Equals(KeyInfo<KEY_TYPE_1> keyInfo)
        {
            if ((object)keyInfo == null)
                return false;
            if (!EqualityComparer<KEY_TYPE_1>.Default.Equals(this.m_key, keyInfo.m_key))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            // A null column hashes as 0, so empty string keys can be held in a hashed map.
            return EqualityComparer<KEY_TYPE_1>.Default.GetHashCode(this.m_key);
        }

        public override string ToString()
        {
            return string.Format("Key({0})", this.m_key);
        }

        public override object KeyValue(int keyIndex)
        {
            switch (keyIndex)
            {
                case 0:
                    return this.m_key;
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public override Type TypeOfKey(int keyIndex)
        {
            switch (keyIndex)
            {
                case 0:
                    return typeof(KEY_TYPE_1);
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public static KeyInfo<KEY_TYPE_1> EmptyKey
        {
            get
            {
                if ((object)KeyInfo<KEY_TYPE_1>.s_EmptyKey == null)
                    KeyInfo<KEY_TYPE_1>.s_EmptyKey = new KeyInfo<KEY_TYPE_1>(default(KEY_TYPE_1));
                return KeyInfo<KEY_TYPE_1>.s_EmptyKey;
            }
        }

        public static bool operator ==(KeyInfo<KEY_TYPE_1> obj1, KeyInfo<KEY_TYPE_1> obj2)
        {
            if ((object)obj1 == null && (object)obj2 == null)
                return true;
            if ((object)obj1 == null && (object)obj2 != null)
                return false;
            return obj1.Equals(obj2);
        }

        public static bool operator !=(KeyInfo<KEY_TYPE_1> obj1, KeyInfo<KEY_TYPE_1> obj2)
        {
            return (!(obj1 == obj2));
        }
    }

    /// <summary>
    /// Composite key of two columns, built on the one-column key, which holds column 0.
    /// </summary>
    [Serializable]
    public class KeyInfo<KEY_TYPE_1, KEY_TYPE_2> : KeyInfo<KEY_TYPE_1>
    {
        protected readonly KEY_TYPE_2 m_key2;
        private static KeyInfo<KEY_TYPE_1, KEY_TYPE_2> s_EmptyKey;

        public KeyInfo(KEY_TYPE_1 value1, KEY_TYPE_2 value2) : base(value1)
        {
            m_key2 = value2;
        }

        public KeyInfo() : this(default(KEY_TYPE_1), default(KEY_TYPE_2))
        {
        }

        public override bool HasBeenAssigned
        {
            get
            {
                return !object.Equals(this.m_key2, KeyInfo<KEY_TYPE_1, KEY_TYPE_2>.EmptyKey.m_key2) || base.HasBeenAssigned;
            }
        }

        public KEY_TYPE_2 Key2
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_key2;
            }
        }

        public override int NumberOfColumnsInKey
        {
            get
            {
                return 2;
            }
        }

        public override bool Equals(object obj)
        {
            return this == obj as KeyInfo<KEY_TYPE_1, KEY_TYPE_2>;
        }

        public bool Equals(KeyInfo<KEY_TYPE_1, KEY_TYPE_2> keyInfo)
        {
            if ((object)keyInfo == null)
                return false;
            if (!EqualityComparer<KEY_TYPE_2>.Default.Equals(this.m_key2, keyInfo.m_key2))
                return false;
            return base.Equals(keyInfo);
        }

        public override int GetHashCode()
        {
            // A null column hashes as 0, so empty string keys can be held in a hashed map.
            return EqualityComparer<KEY_TYPE_2>.Default.GetHashCode(this.m_key2) + base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Key({0}, {1})", this.m_key, this.m_key2);
        }

        public override object KeyValue(int keyIndex)
        {
            switch (keyIndex)
            {
                case 0:
                    return this.m_key;
                case 1:
                    return this.m_key2;
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public override Type TypeOfKey(int keyIndex)
        {
            switch (keyIndex)
            {
                case 0:
                    return typeof(KEY_TYPE_1);
                case 1:
                    return typeof(KEY_TYPE_2);
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public static KeyInfo<KEY_TYPE_1, KEY_TYPE_2> EmptyKey
        {
            get
            {
                if ((object)KeyInfo<KEY_TYPE_1, KEY_TYPE_2>.s_EmptyKey == null)
                    KeyInfo<KEY_TYPE_1, KEY_TYPE_2>.s_EmptyKey = new KeyInfo<KEY_TYPE_1, KEY_TYPE_2>(default(KEY_TYPE_1), default(KEY_TYPE_2));
                return KeyInfo<KEY_TYPE_1, KEY_TYPE_2>.s_EmptyKey;
            }
        }

        public static bool operator ==(KeyInfo<KEY_TYPE_1, KEY_TYPE_2> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2> obj2)
        {
            if ((object)obj1 == null && (object)obj2 == null)
                return true;
            if ((object)obj1 == null && (object)obj2 != null)
                return false;
            return obj1.Equals(obj2);
        }

        public static bool operator !=(KeyInfo<KEY_TYPE_1, KEY_TYPE_2> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2> obj2)
        {
            return (!(obj1 == obj2));
        }
    }

    /// <summary>
    /// Composite key of three columns, built on the two-column key, which holds columns 0 and 1.
    /// </summary>
    [Serializable]
    public class KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> : KeyInfo<KEY_TYPE_1, KEY_TYPE_2>
    {
        protected readonly KEY_TYPE_3 m_key3;
        private static KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> s_EmptyKey;

        public KeyInfo(KEY_TYPE_1 value1, KEY_TYPE_2 value2, KEY_TYPE_3 value3) : base(value1, value2)
        {
            m_key3 = value3;
        }

        public KeyInfo() : this(default(KEY_TYPE_1), default(KEY_TYPE_2), default(KEY_TYPE_3))
        {
        }

        public override bool HasBeenAssigned
        {
            get
            {
                return !object.Equals(this.m_key3, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>.EmptyKey.m_key3) || base.HasBeenAssigned;
            }
        }

        public KEY_TYPE_3 Key3
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_key3;
            }
        }

        public override int NumberOfColumnsInKey
        {
            get
            {
                return 3;
            }
        }

        public override bool Equals(object obj)
        {
            return this == obj as KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>;
        }

        public bool Equals(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> keyInfo)
        {
            if ((object)keyInfo == null)
                return false;
            if (!EqualityComparer<KEY_TYPE_3>.Default.Equals(this.m_key3, keyInfo.m_key3))
                return false;
            return base.Equals(keyInfo);
        }

        public override int GetHashCode()
        {
            // A null column hashes as 0, so empty string keys can be held in a hashed map.
            return EqualityComparer<KEY_TYPE_3>.Default.GetHashCode(this.m_key3) + base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Key({0}, {1}, {2})", this.m_key, this.m_key2, this.m_key3);
        }

        public override object KeyValue(int keyIndex)
        {
            switch (keyIndex)
            {
                case 0:
                    return this.m_key;
                case 1:
                    return this.m_key2;
                case 2:
                    return this.m_key3;
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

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
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public static KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> EmptyKey
        {
            get
            {
                if ((object)KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>.s_EmptyKey == null)
                    KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>.s_EmptyKey = new KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>(default(KEY_TYPE_1), default(KEY_TYPE_2), default(KEY_TYPE_3));
                return KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3>.s_EmptyKey;
            }
        }

        public static bool operator ==(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> obj2)
        {
            if ((object)obj1 == null && (object)obj2 == null)
                return true;
            if ((object)obj1 == null && (object)obj2 != null)
                return false;
            return obj1.Equals(obj2);
        }

        public static bool operator !=(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3> obj2)
        {
            return (!(obj1 == obj2));
        }
    }
}
