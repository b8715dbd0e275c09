/*
 * Numeric journal identifiers, where JournalEndControl takes the value 5001, one past
 * JournalBeginControl.
 */
namespace Sage.Zenvato.Common
{
    public enum JournalID : int 
	{
		JournalVendor = 196,
		JournalBeginControl = 5000,
		JournalEndControl	
	};
}
