/*
 * Binds the signed integer edit base to Int16 values and their parser, adding no behaviour of its
 * own.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageInt16Edit.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SageInt16Edit : SageSignedIntegerEdit<Int16, SageInt16Parser>
	{
		public SageInt16Edit()
		{
		}
	}
}
