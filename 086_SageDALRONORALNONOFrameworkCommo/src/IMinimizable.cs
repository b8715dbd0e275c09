/*
 * Exposes a Minimize event together with an OnMinimize method that takes EventArgs.
 */
using System;

namespace Sage.DALRONO.RALNONO.Framework.Common
{
	public interface IMinimizable
	{
		event EventHandler Minimize;

		void OnMinimize( EventArgs e );
	}
}
