/*
 * Internal attribute that records a method name, and optionally a class type, by passing them to
 * MethodBaseAttribute's matching constructors.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	internal class ConvertForBoundControlAttribute : MethodBaseAttribute
	{
		public ConvertForBoundControlAttribute(string methodName) : base(methodName) {}
		public ConvertForBoundControlAttribute(string methodName, Type classType) : base(methodName, classType) {}
	}
}
