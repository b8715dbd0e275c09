namespace Sage.Zenvato.Common.Filter
{
	/// <summary>
	/// Filters sales reps by entity type on top of inactive-record filtering.
	/// </summary>
	public class SalesRepFilter : InActiveFilter
	{
        public enum SalesRepFilterType
        {
	        // Returns sales reps that are of SalesRepEntity type
	        Only = 0,
	        // Returns sales reps that are only of UserEntity type
	        Exclude
        };

        private SalesRepFilterType m_FilterType;
		
        /// <summary>
        /// Constructor used by client serializer.
        /// </summary>
        public SalesRepFilter()
        {
            
        }

   	    /// <summary>
   	    /// Defaults to Only, which is 0.
   	    /// </summary>
   	    public SalesRepFilterType FilterType
	    {
		    get { return m_FilterType; }
		    set { m_FilterType = value; }
	    }
	}
}
