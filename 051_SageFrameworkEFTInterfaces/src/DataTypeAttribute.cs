/*
 * Attribute for fields that records one Type, set by the constructor; afterwards only subclasses
 * can change it.
 */
using System;

namespace Sage.Framework.EFT.Interfaces
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DataTypeAttribute : Attribute
    {
        public Type DataType
        {
            get;
            protected set;
        }

        public DataTypeAttribute(Type type)
        {
            DataType = type;
        }
    }
}
