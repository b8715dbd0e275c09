using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.AIDocCapture;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.InterOp.Managed;
using Privolia.AIDocCapture;

namespace Sage.Zenvato.AIDocCapture.TransactionProcessor
{
    /// <summary>
    /// Wraps one captured review line with the processor chosen for its document type.
    /// </summary>
    public sealed class AIDocTransProcessor
    {
        private readonly ITransactionProcessor _processor;

        #region Public Methods and Properties

        /// <summary>
        /// Creates processor for specified transaction
        /// </summary>
        /// <param name="transaction">Transaction to process</param>
        public AIDocTransProcessor(AIDocReviewLine transaction)
        {
            // The document type is fixed at construction; the processor and journal type both
            // derive from it.
            _documentType = AIDocCaptureUtils.GetDocumentType(transaction.Type);
            _processor = TransactionProcessorFactory.GetProcessor(_documentType);
            _transaction = transaction;
        }

        /// <summary>
        /// Get document type passed in when the transaction processor was created
        /// </summary>
        /// <returns></returns>
        public DocumentType GetDocumentType()
        {
            return _documentType;
        }

        /// <summary>
        /// Validates specified transaction
        /// </summary>
        /// <returns>The detected errors</returns>
        public List<string> Validate()
        {
            return _processor.Validate(_transaction);
        }

        /// <summary>
        /// Maps the captured document into a Zenvato transaction
        /// </summary>
        /// <param name="switchAccountingSigns">switch signs when true</param>
        /// <returns>A mapped Zenvato transaction</returns>
        public Invoice Map(bool switchAccountingSigns = true)
        {
            return _processor.Map(_transaction, switchAccountingSigns);
        }

        /// <summary>
        /// Opens the transaction for review
        /// </summary>
        public void ReviewTransaction()
        {
            // A transaction in progress already has a stored record to reopen
            if (_transaction.StatusOfTrans == AIDocReviewLine.TransStatus.InProgress)
            {
                // Throws RecordNotFoundException when no stored record matches the orchestration
                // id, rather than opening a new window.
                var orcId = _transaction.OrchestrationId;
                var aidcTransaction = AIDocCaptureUtils.GetAIDocTransaction(orcId);
                if (aidcTransaction != null)
                    _processor.LaunchTransactionWindow(aidcTransaction.JournalGuid);
                else
                    throw new Sage.DALRONO.RALNONO.Framework.DataTypes.RecordNotFoundException(orcId.ToString(), $"AIDC transaction record not found:{orcId}");
            }
            else
            {
                // Lines not in progress open a fresh window built from the mapped data, then show
                // their validation errors.
                LaunchNewTransactionReviewWindow();
                AIDocCallbacks.ShowValidatingErrors(_transaction);
            }
        }

        /// <summary>
        /// Maps without switching signs and passes the orchestration id and file name so the window
        /// can relate back to the captured document.
        /// </summary>
        public void LaunchNewTransactionReviewWindow()
        {
            LaunchUnmanagedWindow.LaunchTransactionReviewWindow(transaction: Map(false),
                                                                orchestrationId: _transaction.OrchestrationId,
                                                                fileName: _transaction.FileName,
                                                                journalType: AIDocCaptureUtils.GetJournalType(_documentType));
        }

        #endregion

        #region Fields

        private readonly AIDocReviewLine _transaction;
        private readonly DocumentType _documentType;

        #endregion
    } //AIDocTransProcessor
}
