/*
 * Assembly-level attribute that may be applied several times, each time with a namespace name. The
 * constructor keeps no state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace vc.cppcli.attributes.aa {
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
	internal class CppInlineNamespaceAttribute : Attribute {
		public CppInlineNamespaceAttribute(string name){
		}
	}
}
