using System.Data;

namespace Sage.DALRONO.RALNONO.Framework.DataTypes
{
    /// <summary>
    /// A container for currency information.
    /// </summary>
    public interface ICurrencyInfo
    {
        #region Accessors
        /// <summary>
        /// Gets the current currency decimal separator character.
        /// </summary>
        /// <value>The dec sep.</value>
        char DecSep { get; set; }

        /// <summary>
        /// Gets the number of places of precision for the currency element.
        /// </summary>
        /// <value>The dec place.</value>
        short DecPlace { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance's currency code is the home currency of this business system.
        /// </summary>
        /// <value><c>true</c> if this instance is home; otherwise, <c>false</c>.</value>
        bool IsHome { get; set; }

        /// <summary>
        /// Gets the primary key value for the currency information
        /// </summary>
        /// <value>The identifier.</value>
        int ID { get; set; }

        /// <summary>
        /// Gets the current currency code.
        /// </summary>
        /// <value>The curr code.</value>
        string CurrCode { get; set; }

        /// <summary>
        /// Gets the current currency thousands separator character.
        /// </summary>
        /// <value>The thou sep.</value>
        char ThouSep { get; set; }

        /// <summary>
        /// Gets the current currency symbol.
        /// </summary>
        /// <value>The symbol.</value>
        string Symbol { get; set; }
        #endregion // Accessors

        #region Methods
        /// <summary>
        /// Determines if the symbol is leading the formatted currency display
        /// </summary>
        /// <returns></returns>
        bool IsSymbolLeading();
        #endregion // Methods
    }

    /// <summary>
    /// Contract for a key that produces its own database parameters and reports how many columns it
    /// spans.
    /// </summary>
    public interface ICustomKey
    {
        /// <summary>
        /// Builds database parameters necessary to process SET/GET queries on this table.
        /// </summary>
        /// <returns>An array of database parameters.</returns>
        IDbDataParameter[] CreateDbParametersForKey();

        /// <summary>
        /// Gets the number of columns in the custom key definition
        /// </summary>
        /// <value>The num cols.</value>
        int NumberOfColumnsInKey { get; }
    }

    /// <summary>
    /// Defines the contract for a physically keyed object.
    /// </summary>
    /// <typeparam name="T">A <see cref="KeyInfo&lt;KEY_TYPE&gt;">KeyInfo</see> derived type.</typeparam>
    public interface IKeyedData<T>
    {
        /// <summary>
        /// Gets the key value for the record.
        /// </summary>
        T Key { get; }
    }

    /// <summary>
    /// Defines the contract for merging (persistent) objects.
    /// </summary>
    public interface IMergeable
    {
        /// <summary>
        /// Performs special merging of objects (i.e. non-field level).
        /// </summary>
        /// <param name="fromDisk">The object (instance of <see cref="IMergeable"/>) participating in the merge.</param>
        /// <param name="throwIfMergeRequired"></param>
        /// <exception cref="MergePropertyException">Upon property merge conflict.</exception>
        void PerformSpecialMerging(object fromDisk, bool throwIfMergeRequired);

        /// <summary>
        /// Performs the merging for the object implementing this interface.
        /// </summary>
        /// <param name="fromDisk">The object (instance of <see cref="IMergeable"/>) participating in the merge.</param>
        /// <param name="throwIfMergeRequired"></param>
        /// <exception cref="MergePropertyException">Upon property merge conflict.</exception>
        void Merge(object fromDisk, bool throwIfMergeRequired);
    }
}
