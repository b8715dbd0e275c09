/*
 * Core exception types: BaseException derives from ApplicationException, and
 * UsageDataNotReadyException adds no members and has only a parameterless constructor.
 */
using System;

namespace MelmeNex.Core
{
    public class BaseException : System.ApplicationException
    {
        public BaseException() { }
        public BaseException(string message, System.Exception innerException) : base(message, innerException) { }
    }
    public class UsageDataNotReadyException : BaseException
    {
        public UsageDataNotReadyException() { }
    }
}
