/*
 * Binds the unsigned integer edit base to UInt16 values and their parser, adding no behaviour of
 * its own.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageUInt16Edit.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SageUInt16Edit : SageUnsignedIntegerEdit<UInt16, SageUInt16Parser>
	{
		public SageUInt16Edit()
		{
		}
	}
}
