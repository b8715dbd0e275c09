/*
 * Same attribute shape in another namespace: assembly only, repeatable, and the name argument
 * exists only in the attribute's metadata.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace vc.cppcli.attributes.i {
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
	internal class CppInlineNamespaceAttribute : Attribute{
		public CppInlineNamespaceAttribute(string name){
		}
	}
}
