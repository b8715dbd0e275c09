using System;
using  Sage.Zenvato.Network.DataCollector.DataTypes;

namespace Sage.Zenvato.Network.DataCollector
{
    /// <summary>
    /// Base exception for a failure to extract data on a per record basis during iteration for processed company
    /// </summary>
    internal class DataExtractionException : Exception
    {
        /// <summary>
        /// Catch this base type to handle every per-record extraction failure in one place.
        /// </summary>
        public DataExtractionException(string message): base(message)
        {
            
        }

        public DataExtractionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    //Failure to extract data because there is no current open company
    internal class CompanyNotOpenException : DataExtractionException
    {
        public CompanyNotOpenException() : base("There is no current open company")
        {

        }

    }

    //Failure to extract data because the backing dat file could not be found
    internal class BackingDatFileNotFound : DataExtractionException
    {
        public BackingDatFileNotFound(Exception innerEx = null) : base("The backing dat file could not be found", innerEx)
        {

        }

    }

    //failure to extract data because method does not support the requested erpAction, and dataType.
    internal class UnsupportedActionException : DataExtractionException
    {
        public NetworkDataTypes DataType { get; private set; }
        public string Action { get; private set; }

        public UnsupportedActionException(NetworkDataTypes dataType, string action) :
            base($"{action} is not supported for DataType: {dataType}")
        {
            this.Action = action;
            this.DataType = dataType;
        }
    }

    internal class DataFormatException : DataExtractionException
    {
        /// <summary>
        /// Raised when the number of values in a row differs from the number of columns.
        /// </summary>
        public DataFormatException(int expected, int actual) :
            base($"Data/Column Mismatch. Expected {expected}, Actual {actual}") { }

        /// <summary>
        /// Raised when a column list contains a repeated name.
        /// </summary>
        public DataFormatException(string[] duplicateColumns) :
            base($"Duplicate column names detected: [{string.Join(",", duplicateColumns)}]") { }
    }

    /// <summary>
    /// Both constructors share the same message, which is built from Limits.MaxDecimalLength.
    /// </summary>
    internal class DecimalLengthOverflowException : DataExtractionException
    {
        public DecimalLengthOverflowException() :
            base($"Sage Connect does not support numbers over {SageNetworkModels.Limits.MaxDecimalLength} characters.") { }

        public DecimalLengthOverflowException(Exception innerException) :
            base($"Sage Connect does not support numbers over {SageNetworkModels.Limits.MaxDecimalLength} characters.", innerException) { }
    }
}
