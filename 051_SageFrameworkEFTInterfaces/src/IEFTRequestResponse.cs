/*
 * Extends the client request-response with a fifth dictionary, for system values.
 */
using System;
using System.Collections.Generic;

namespace Sage.Framework.EFT.Interfaces
{
    public interface IEFTRequestResponse : IEFTClientRequestResponse
    {
        Dictionary<string, Object> SystemValues { get; set; }
    }

}
