using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// One segment of the company's account numbers, as GLPeriods.AccountSegments holds them: its
    /// length and the character that separates it from the next (none: char.MinValue).
    /// </summary>
    public class AccountSegment
    {
        public AccountSegment(AccountSegmentData data)
        {
            Name = data.Name;
            Length = data.Length;
            Separator = string.IsNullOrEmpty(data.Separator) ? char.MinValue : data.Separator[0];
        }

        public string Name { get; private set; }

        public int Length { get; private set; }

        public char Separator { get; private set; }

        public static explicit operator AccountSegment(AccountSegmentData data)
        {
            return data == null ? null : new AccountSegment(data);
        }
    }
}
