using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

namespace Sage.Zenvato.Network.DataCollector.DataTypes
{
    /// <summary>
    /// Arguments for when data is extracted
    /// </summary>
    internal class DataExtractedEventArgs
    {
        #region Instance Properties

        /// <summary>
        /// Information about the data that was extracted
        /// </summary>
        public ExtractedData Data { get; internal set; }

        #endregion
    }
}
