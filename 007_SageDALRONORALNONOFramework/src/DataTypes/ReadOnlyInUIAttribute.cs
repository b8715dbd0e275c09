/*
 * Marker attribute with no data. It may appear several times on a property and is inherited.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = true)]
	public class ReadOnlyInUIAttribute : SageAttribute
	{
        public ReadOnlyInUIAttribute() { }
	}
}
