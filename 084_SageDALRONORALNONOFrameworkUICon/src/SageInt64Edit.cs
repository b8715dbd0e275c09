/*
 * Binds the signed integer edit base to Int64 values and their parser, adding no behaviour of its
 * own.
 */
using System;
using System.ComponentModel;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
	/// <summary>
	/// Summary description for SageInt64Edit.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SageInt64Edit : SageSignedIntegerEdit<Int64, SageInt64Parser>
	{
		public SageInt64Edit()
		{
		}
	}
}
