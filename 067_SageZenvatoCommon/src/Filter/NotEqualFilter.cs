/*
 * Builds an equal-to filter with Not set to true, so the match is negated.
 */
using System;

namespace Sage.Zenvato.Common.Filter
{
	public class NotEqualFilter : EqualFilter
	{
	    public NotEqualFilter(Enum propertyId, object propertyValue) : base(propertyId, propertyValue)
        {
            this.Not = true;
        }
    }
}
