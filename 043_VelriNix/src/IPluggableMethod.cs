/*
 * Interface pairing a read-only name with a replaceable delegate that takes an object array.
 */
using System;

namespace VelriNix
{

    public interface IPluggableMethod
    {
        string MethodName { get; }
        Func<object[], object> Delegate { get; set; }
    }
}
