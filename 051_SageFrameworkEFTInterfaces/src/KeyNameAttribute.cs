/*
 * Marker attribute for fields; it carries no data, so only its presence counts.
 */
using System;

namespace Sage.Framework.EFT.Interfaces
{
    [AttributeUsage(AttributeTargets.Field)]
    public class KeyNameAttribute : Attribute
    {
    }
}
