using System.Collections.Generic;
using System.ComponentModel;


namespace Sage.Zenvato.Common
{
    /// <summary>
    /// This interface allows you to search for a value in the collection.
    /// </summary>
    public interface ISearchableList 
    {
        
        /// <summary>
        /// This method allows you to search for a value in the collection.
        /// </summary>
        /// <param name="propertyList"></param>
        /// <param name="mode"></param>
        /// <param name="text"></param>
        /// <param name="caseSensitive"></param>
        /// <returns></returns>
        int Find(List<PropertyDescriptor> propertyList, Filter.StringPropertyFilter.LikeComparisonMode mode, string text, bool caseSensitive);
        /// <summary>
        /// Same as the four-argument Find, but starts searching at startIndex. The matching rules
        /// come from LikeComparisonMode.
        /// </summary>
        int Find(List<PropertyDescriptor> propertyList, Filter.StringPropertyFilter.LikeComparisonMode mode, string text, bool caseSensitive, int startIndex);
    }
}
