/*
 * Extends the four-component composite key with a fifth component, giving a key of five typed
 * values. Constructors pass the first four values up to the base class and keep the fifth here.
 * Equality, assignment checks, indexed access and formatting each handle the fifth value and defer
 * to the base class for the others. A shared EmptyKey built from default values is the reference
 * point for deciding whether a key has been assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{ 
    [Serializable]
    public class KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> : KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4>
    { 
        protected readonly KEY_TYPE_5 m_key5;
        /// <summary>
        /// Cached all-default key, created by EmptyKey on first access; as a static field of a
        /// generic class, each closed set of type arguments has its own instance.
        /// </summary>
        private static KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> s_EmptyKey;

        public KeyInfo(KEY_TYPE_1 value1, KEY_TYPE_2 value2, KEY_TYPE_3 value3, KEY_TYPE_4 value4, KEY_TYPE_5 value5) : base(value1, value2,value3,value4)
        { 
            m_key5 = value5;
        }

        /// <summary>
        /// All five components take their type defaults, so the result compares equal to EmptyKey
        /// and reports HasBeenAssigned as false.
        /// </summary>
        public KeyInfo() : this(default(KEY_TYPE_1), default(KEY_TYPE_2), default(KEY_TYPE_3), default(KEY_TYPE_4), default(KEY_TYPE_5))
        { 
        }

        public override bool HasBeenAssigned
        { 
            get
            { 
                // EmptyKey's fifth value is default(KEY_TYPE_5), so with five int components
                // (0,0,0,0,7) gives true here, while (0,0,0,0,0) falls through to the base check
                // of the first four.
                return !object.Equals((object)this.m_key5, (object)KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5>.EmptyKey.m_key5) || base.HasBeenAssigned;
            }
        }

        public KEY_TYPE_5 Key5
        { 
            [DebuggerStepThrough]
            get
            { 
                return this.m_key5;
            }
        }

        public override int NumberOfColumnsInKey
        { 
            get
            { 
                return 5;
            }
        }

        public override bool Equals(object obj)
        { 
            // The as-cast yields null for a null argument or an object of another type, and the ==
            // operator then returns false for a non-null instance.
            return this == obj as KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5>;
        }

        public bool Equals(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> keyInfo)
        { 
            if (null == keyInfo)
                return false;
            if (!EqualityComparer<KEY_TYPE_5>.Default.Equals(this.m_key5, keyInfo.m_key5))
                return false;
            // The cast makes the call bind to the four-component typed Equals of the base class,
            // so the remaining components are compared there.
            return base.Equals((KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4 >)keyInfo);
        }

        public override int GetHashCode()
        { 
            return (this.m_key4.GetHashCode() + base.GetHashCode());
        }

        public override string ToString()
        { 
            // ToString is called on each component directly, so a null reference-type component
            // throws instead of printing.
            return string.Format("Key({0}, {1}, {2}, {3}, {4})", (object)this.m_key.ToString(), (object)this.m_key2.ToString(), (object)this.m_key3.ToString(), (object)this.m_key4.ToString(), (object)this.m_key5.ToString());
        }

        public override object KeyValue(int keyIndex)
        { 
            // Indexes are zero-based: 0 to 4 map to the first to fifth components, and any other
            // value, such as 5 or -1, throws IndexOutOfRangeException.
            switch (keyIndex)
            { 
                case 0:
                return (object)this.m_key;
                case 1:
                return (object)this.m_key2;
                case 2:
                return (object)this.m_key3;
                
                case 3:
                return (object)this.m_key4;
                
                case 4:
                return (object)this.m_key5;
                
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
                
                case 3:
                return typeof(KEY_TYPE_4);
                
                case 4:
                return typeof(KEY_TYPE_5);
                
                default:
                    throw new IndexOutOfRangeException("Requested a non-existent key type.");
            }
        }

        public static KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> EmptyKey
        { 
            get
            { 
                if ((object)KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5>.s_EmptyKey == null)
                    KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5>.s_EmptyKey = new KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5>(default(KEY_TYPE_1), default(KEY_TYPE_2), default(KEY_TYPE_3), default(KEY_TYPE_4), default(KEY_TYPE_5));
                return KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5>.s_EmptyKey;
            }
        }

        public static bool operator ==(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> obj2)
        { 
            // Two null references are equal; a null left side with a non-null right side is not,
            // and a non-null left side hands over to the typed Equals, which returns false for a
            // null argument.
            if ((object)obj1 == null && (object)obj2 == null)
                return true;
            if ((object)obj1 == null && (object)obj2 != null)
                return false;
            return obj1.Equals(obj2);
        }

        public static bool operator !=(KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> obj1, KeyInfo<KEY_TYPE_1, KEY_TYPE_2, KEY_TYPE_3, KEY_TYPE_4, KEY_TYPE_5> obj2)
        { 
            return (!(obj1 == obj2));
        }
    }
}
