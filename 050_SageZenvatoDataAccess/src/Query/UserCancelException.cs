/*
 * An exception type whose only content is the fixed message "User Canceled Query".
 */
using System;

namespace Sage.Zenvato.DataAccess.Query
{
    public class UserCancelException : Exception
    {
        public UserCancelException()
            : base("User Canceled Query")
        {
        }
    }
}
