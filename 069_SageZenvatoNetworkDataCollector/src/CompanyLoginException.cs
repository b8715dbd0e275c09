/*
 * Defines the connector's exception types: a base type with a message and optional inner
 * exception, a login failure whose message names the server and the company database, and a token
 * failure with a fixed message asking for reauthorization.
 */
using Sage.Zenvato.BusinessLogic;
using System;

namespace Sage.Zenvato.Network.DataCollector
{
    public class NetworkConnectorException : Exception
    {
        public NetworkConnectorException(string message) : base(message) { }
        public NetworkConnectorException(string message, Exception innerException) : base(message, innerException) { }

    }

    public class CompanyLoginException : NetworkConnectorException
    {
        /// <summary>
        /// companyInfo must not be null, because its DbName and DbPath are read while the message
        /// is built.
        /// </summary>
        public CompanyLoginException(string server, DatabaseInfo companyInfo, Exception innerException = null) :
            base($"Error logging into {server} - {companyInfo.DbName} - {companyInfo.DbPath}", innerException) { }

    }

    public class InvalidTokenException : NetworkConnectorException
    {
        public InvalidTokenException() :
            base($"Failed to read access token. Reauthorization is required.")
        { }
    }

}
