/*
 * Declares the UncResults outcome codes and a struct holding one universal-name string.
 */
using System.Runtime.CompilerServices;

namespace Sage.Zenvato.DorveNix
{
	public enum UncResults
	{
		Success,
		Empty,
		LocalPath,
		ConnectionError,
		OtherError
	};

	public struct UNIVERSAL_NAME_INFO
	{
		public string  lpUniversalName;
	}
}
