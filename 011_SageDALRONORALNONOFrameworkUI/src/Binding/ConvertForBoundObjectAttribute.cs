/*
 * Internal attribute that stores a method name, with or without a class type, by forwarding both
 * to the matching MethodBaseAttribute constructor.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.DALRONO.RALNONO.Framework.UI.Binding
{
	internal class ConvertForBoundObjectAttribute : MethodBaseAttribute
	{
		public ConvertForBoundObjectAttribute(string methodName) : base(methodName) {}
		public ConvertForBoundObjectAttribute(string methodName, Type classType) : base(methodName, classType) {}
	}
}
