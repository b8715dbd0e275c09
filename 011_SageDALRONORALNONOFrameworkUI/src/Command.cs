/*
 * Base command type whose Execute subclasses override; the base Execute does nothing.
 */
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
	public class Command
	{
		protected SafeDelegate m_ExecuteHandler;

		public virtual void Execute()
		{
		}
	}
}
