/*
 * Binds the unsigned integer edit base to UInt32 values and their parser, adding no behaviour of
 * its own.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageUInt32Edit.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SageUInt32Edit : SageUnsignedIntegerEdit<UInt32, SageUInt32Parser>
	{
		public SageUInt32Edit()
		{
		}
	}
}
