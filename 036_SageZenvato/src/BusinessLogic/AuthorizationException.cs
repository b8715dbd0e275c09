/*
 * An exception that carries only a message, which it hands to the base Exception.
 */
using System;

namespace Sage.Zenvato.BusinessLogic
{
    public class AuthorizationException : Exception
    {
        public AuthorizationException(string message) : base(message)
        {
        }
    }
}
