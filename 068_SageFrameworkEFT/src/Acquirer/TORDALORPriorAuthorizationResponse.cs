/*
 * Maps the reply to a capture by reference into the caller's response dictionary, copying six
 * values read by the base response class: result code, raw code, authorization code, message,
 * reference and transaction ID.
 */
using System.Collections.Generic;
using clSedApi;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    public class TORDALORPriorAuthorizationResponse : TORDALORResponseDocument
    {
        public TORDALORPriorAuthorizationResponse(IModuleResponse mr)
            : base(mr)
        {
        }

        public override void MarshalToResponseValues(Dictionary<string, object> requestValues, Dictionary<string, object> responseValues)
        {
            // Indexer assignment overwrites any entry already under the same key instead of
            // throwing as Add would.
            responseValues["ResultCode"] = ResultCode;
            responseValues["RawResultCode"] = Code;
            responseValues["AuthorizationCode"] = AuthorizationCode;
            responseValues["Message"] = Message;
            responseValues["Reference"] = Reference;
            responseValues["TransactionID"] = TransactionID;
        }
    }
}
