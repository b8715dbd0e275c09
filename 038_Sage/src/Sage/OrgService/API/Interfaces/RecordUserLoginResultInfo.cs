/*
 * Adds the login-by-JWT response payload, null until assigned, to Result.
 */
using Sage.OrgService.Model;

namespace Sage.OrgService.API.Interfaces
{
    public class RecordUserLoginResultInfo : Result
    {
        public V1RecordUserLoginByJWTResponseModel Response { get; set; }
    }
}
