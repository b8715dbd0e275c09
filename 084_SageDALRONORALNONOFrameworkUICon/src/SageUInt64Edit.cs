/*
 * Binds the unsigned integer edit base to UInt64 values and their parser, adding no behaviour of
 * its own.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageUInt64Edit.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SageUInt64Edit : SageUnsignedIntegerEdit<UInt64, SageUInt64Parser>
	{
		public SageUInt64Edit()
		{
		}
	}
}
