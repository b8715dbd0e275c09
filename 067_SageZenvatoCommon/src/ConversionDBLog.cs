/*
 * Declares an empty class with a do-nothing constructor and no state.
 */
namespace Sage.Zenvato.Common
{
    using System.Resources;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    public class ConversionDBLog
	{
		public ConversionDBLog()
		{
		}
	}
}
