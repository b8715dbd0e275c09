/*
 * Server-side request/response object that hands a transaction to an acquirer component chosen by
 * SystemValues["TransactionProcessorName"]. When the acquirer finishes, this object takes the
 * acquirer's dictionaries back as its own. The five dictionaries are public properties that must
 * be set before Execute.
 */
using System;
using System.Collections.Generic;
using Sage.Framework.EFT.Interfaces;
using Sage.Framework.EFT.Acquirer;
using System.IO;

namespace Sage.Framework.EFT.Server
{
    class EFTServer : IEFTRequestResponse, IEFTClientRequestResponse
    {
        public EFTServer()
        {
        }

        public Dictionary<String, Object> RequestValues { get; set; }
        public Dictionary<String, Object> AcquirerValues { get; set; }
        public Dictionary<String, Object> SystemValues { get; set; }
        public Dictionary<String, Object> ResponseValues { get; set; }
        public Dictionary<String, Object> AppDataValues { get; set; }

        public void Execute()
        {
            // Use the TransactionProcessorName to create the correct acquirer component...
            Sage.Framework.EFT.EFTDiagnosticTools.DumpAcquirer(this, "Request received by EFTServer");
            Sage.Framework.EFT.EFTDiagnosticTools.DumpSystem(this, "Request received by EFTServer");
            // The SystemValues indexer throws if TransactionProcessorName is absent, so that entry
            // is required.
            IEFTAcquirerRequestResponse acquirer = EFTAcquirerFactory.Create(this.SystemValues["TransactionProcessorName"].ToString());
            // All five dictionaries are handed over before Execute. Afterwards four are read back,
            // all except SystemValues, so any dictionary the acquirer replaces becomes this
            // object's.
            acquirer.RequestValues = this.RequestValues;
            acquirer.ResponseValues = this.ResponseValues;
            acquirer.AcquirerValues = this.AcquirerValues;
            acquirer.SystemValues = this.SystemValues;
            acquirer.AppDataValues = this.AppDataValues;
            acquirer.Execute();
            this.RequestValues = acquirer.RequestValues;
            this.ResponseValues = acquirer.ResponseValues;
            this.AcquirerValues = acquirer.AcquirerValues;
            this.AppDataValues = acquirer.AppDataValues;
            // The response dump and the audit log run only after the acquirer returns. An
            // exception from the acquirer skips both.
            Sage.Framework.EFT.EFTDiagnosticTools.DumpResponse(this, "Response from EFTServer");
            this.WriteAuditLog();
        }

        public void PrintReceipt()
        {
        }

        private void WriteAuditLog()
        {
        }
    }
}
