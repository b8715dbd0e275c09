namespace Sage.Zenvato.Domain.Entities
{
	/// <summary>
	/// This interface should be implemented by a business object to indicate that the object
	/// exposes job functionality.
	/// </summary>
    internal interface ISupportsJobs
	{
		/// <summary>
		/// Gets or sets the job reference for the transaction.
		/// </summary>
        EntityReference<Job> JobReference { get; set; }
	}
}
