using System;
using System.Net;
using System.Web.Services.Protocols;
using System.Text;

using Sage.PEP.Logging;

namespace Sage.PEP.Client
{
    // Base class from which all internal PEP exceptions derive
    public abstract class PEPBaseException : ApplicationException
    {
        /// <summary>
        /// HResult carries the PEPCOMErrorCode, so COM callers receive it as the failure HRESULT
        /// when the exception crosses interop.
        /// </summary>
        public PEPBaseException(string msg, PEPCOMErrorCode errorCode)
            : base(msg)
        {
            HResult = (int)errorCode;
        }

        /// <summary>
        /// Exposes HResult, whose setter is protected.
        /// </summary>
        public int COMErrorCode { get { return HResult; } }

        protected static string GetExceptionInfo(Exception ex)
        {
            return ex.Message;
        }
    }

    // Exception raised when certain data constraints are not met (e.g. data size exceeded, or 
    // ApplicationID is not specified)
    public class InvalidDataException : PEPBaseException
    {
        public InvalidDataException(string msg)
            : base(msg, PEPCOMErrorCode.INVALID_DATA)
        {
        }
    }

    // Exception raised when an attempt is made to change data that was previously locked in 
    // an upload
    public class DataLockedException : PEPBaseException
    {
        public DataLockedException(string msg)
            : base(msg, PEPCOMErrorCode.DATA_LOCKED)
        {
        }
    }

    // Base class from which all wrapped PEP exceptions derive
    public abstract class PEPWrappedException : PEPBaseException
    {
        public PEPWrappedException(Exception ex, PEPCOMErrorCode errorCode)
            : base(GetMessage(ex), errorCode)
        {
        }

        // Determine the message to which ex evaluates and yield this message
        // attached to the accumulated message of all inner exceptions

        // Uses a StringBuilder to append inner exception message to outer one
        private static string GetMessage(Exception ex)
        {
            // Example: "A" with inner "B" yields the lines "A", "InnerException 1" and "B". The
            // count starts at 1 for the first inner exception.
            Exception current = ex;

            StringBuilder sb = new StringBuilder();
            int i = 0;
            sb.AppendLine(GetExceptionInfo(current));
            while (current.InnerException != null)
            {
                current = current.InnerException;
                i++;
                sb.AppendLine("InnerException " + i.ToString());
                sb.AppendLine(GetExceptionInfo(current));
            }
            return sb.ToString();
        }
    }

    // Exception raised on any general error, including file or internal error
    public class GeneralException : PEPWrappedException
    {
        public GeneralException(Exception ex) : base(ex, PEPCOMErrorCode.GENERAL)
        {
        }
    }

    // Exception raised on a connection error with the remote service
    public class ConnectionException : PEPWrappedException
    {
        public ConnectionException(WebException ex) : base(ex, PEPCOMErrorCode.CONNECTION)
        {
        }
    }

    // Exception raised on an internal server error with the remote service
    public class ServerException : PEPWrappedException
    {
        public ServerException(SoapException ex) : base(ex, PEPCOMErrorCode.SERVER)
        {
        }
    }

    // Wraps any exception in a PEPWrapped class
    public class PEPExceptionHelper
    {
        // Returns a PEP exception that wraps ex
        public static PEPBaseException GetWrappedException(Exception ex)
        {
            // WebException maps to CONNECTION, SoapException to SERVER, anything else to GENERAL.
            // Neither type derives from the other, so the order of these checks does not change
            // the result.
            WebException WebEx = ex as WebException;
            if (WebEx != null)
            {
                return new ConnectionException(WebEx);
            }
            else
            {
                SoapException soapEx = ex as SoapException;
                if (soapEx != null)
                {
                    return new ServerException(soapEx);
                }

                else
                {
                    return new GeneralException(ex);
                }
            }
        }
    }
}
