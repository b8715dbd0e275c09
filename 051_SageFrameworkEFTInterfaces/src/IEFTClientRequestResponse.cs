/*
 * Contract for a transaction object that carries four string-keyed Object dictionaries, for
 * request, acquirer, response and app data, and exposes Execute and PrintReceipt.
 */
using System;
using System.Collections.Generic;

namespace Sage.Framework.EFT.Interfaces
{
    public interface IEFTClientRequestResponse
    {
        void Execute();
        void PrintReceipt();

        Dictionary<string, Object> RequestValues { get; set; }
        Dictionary<string, Object> AcquirerValues { get; set; }
        Dictionary<string, Object> ResponseValues { get; set; }
        Dictionary<string, Object> AppDataValues { get; set; }
    }
}
