/*
 * Declares an empty class with no state and an empty constructor.
 */
namespace Sage.Zenvato.Common
{
    public class ConversionTextLog
	{
		public ConversionTextLog()
		{
		}
	}
}
