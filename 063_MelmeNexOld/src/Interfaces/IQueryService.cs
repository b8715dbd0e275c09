using System.Collections.Generic;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the QueryService interface
    /// </summary>
    public interface IQueryService : IDataSerializable
    {
        /// <summary>
        /// QueryService classification
        /// </summary>
        string Classification { get; set; }

        /// <summary>
        /// Prepares the IQueryData for consumption.
        /// </summary>
        IQueryData PrepareQueryData(object queryData);

        /// <summary>
        /// Evaluate the QueryService
        /// </summary>
        object Evaluate(object queryData, IList<Parameter> parameters);
    }
}
