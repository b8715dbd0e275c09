/*
 * Declares conversion of an object to a string and back, given the target Type.
 */
using System;

namespace Sage.Collaboration.Common
{
    public interface ISerializer
    {
        object Deserialize(string input, Type type);

        string Serialize(object obj);
    }
}
