using System.Collections.Generic;

namespace MelmeNex.Core
{
	/// <summary>
	/// Defines how to interface with a Query Service
	/// </summary>
	public interface IQueryService : IDataSerializable
	{
		/// <summary>
		/// A unique identifier used to match a service to a query.
		/// </summary>
		string Classification { get; }

		/// <summary>
		/// This populates an IQueryData object that is related to 
		/// the service target. The IQueryData object is intentionally 
		/// vague to allow flexibility in what consumers use as the common data type.
		/// </summary>
		IServiceData PrepareQueryData(object queryData);

		/// <summary>
		/// Performs the query based on the parameters and the target for the query.
		/// </summary>
		/// <param name="queryData">the origional query data to be evaluated.</param>
		object Evaluate(object queryData, IList<Parameter> parameters);
	}

	/// <summary>
	/// Factory for creating query services.
	/// </summary>
	public interface IQueryServiceFactory
	{
		/// <summary>
		/// Each call returns an IQueryService for evaluation.
		/// </summary>
		IQueryService Create();
	}
}
