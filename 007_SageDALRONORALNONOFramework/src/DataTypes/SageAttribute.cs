/*
 * Abstract root of the framework's attributes. Its protected constructor allows only subclasses to
 * be created.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    public abstract class SageAttribute : Attribute
    {
        protected SageAttribute() { }
    }
}
