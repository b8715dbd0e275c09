/*
 * Binds the signed integer edit base to Int32 values and their parser, adding no behaviour of its
 * own.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageInt32Edit.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SageInt32Edit : SageSignedIntegerEdit<Int32, SageInt32Parser>
	{
		public SageInt32Edit()
		{
		}
	}
}
