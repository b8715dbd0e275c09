/*
 * Exceptions for OAuth mail failures. OAuthExceptionBase keeps an error code beside the message,
 * and MailboxNotEnabledException only adds a distinct type to catch.
 */
using System;

namespace Sage.Zenvato.BusinessLogic.WebEmail.Errors
{
    public class MailboxNotEnabledException : OAuthExceptionBase
    {
        public MailboxNotEnabledException(string errorCode, string message)
            : base(errorCode, message) { }
    }
    public class OAuthExceptionBase : Exception
    {
        public string ErrorCode { get; }

        public OAuthExceptionBase(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
