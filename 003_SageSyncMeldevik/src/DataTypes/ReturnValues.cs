/*
 * Holds a service result as a data string plus a ResultInfo object. The result is either built
 * from an endpoint result or starts empty.
 */
using Sage.Sync.Meldevik.Helpers;
using Sage.Sync.Meldevik.SNCEndpoint;
using Sage.Sync.Meldevik.Xml;

namespace Sage.Sync.Meldevik.DataTypes
{
    internal class ReturnValues
    {
        #region "Constructors"

        public ReturnValues(Sage.Sync.Meldevik.SNCEndpoint.ReturnValues endpointResult)
        {
            ReturnedData = endpointResult.Data;
            // ResultInfo comes from the endpoint as serialized text and is deserialized here. Any
            // exception thrown by SerializationHelper passes out of the constructor.
            ResultInfo = SerializationHelper.Deserialize<ResultInfo>(endpointResult.ResultInfo);
        }

        public ReturnValues()
        {
            // Both properties start non-null, so callers can read them without null checks.
            ReturnedData = string.Empty;
            ResultInfo = new ResultInfo();
        }
        #endregion

        #region "Properties"

        /// <summary>Gets or sets the result data.</summary>
        public string ReturnedData { get; internal set; }

        /// <summary>Gets the result information.</summary>
        public ResultInfo ResultInfo { get; private set; }
        #endregion
    }
}
