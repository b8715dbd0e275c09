/*
 * Builds a property filter that is always an EqualTo comparison of one property ID against one
 * value.
 */
using System;

namespace Sage.Zenvato.Common.Filter
{
	public class EqualFilter : PropertyFilter
	{
        public EqualFilter(Enum propertyId, object propValue)
           : base(propertyId, PropertyFilter.ComparisonOperator.EqualTo, propValue)
        {

        }
    }
}
