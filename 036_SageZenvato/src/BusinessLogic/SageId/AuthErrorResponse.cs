/*
 * Lists authentication outcomes; zero means no error, and each failure kind has a fixed explicit
 * value.
 */
using Sage.Zenvato.Common.Configuration;

namespace Sage.Zenvato.BusinessLogic.SageId
{
    public enum AuthErrorResponse
    {
        No_Error = 0,
        User_Cancelled = 1,
        User_Authentication_Failed = 2,
        User_Denied_Authorisation = 3,
        User_Not_Entitled = 4,
        Communications_Error = 5,
        Other_Error = 6
    }
}
