/*
 * Fallback processor for document types with no real mapping. It maps nothing, reports one "not
 * supported" validation message and refuses to open a window.
 */
using System;
using System.Collections.Generic;
using Privolia.AIDocCapture;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.AIDocCapture.TransactionProcessor
{
    public class DefaultTransProcessor : ITransactionProcessor
    {
        public Invoice Map(AIDocReviewLine transaction, bool switchAccountingSigns = true)
        {
            // Callers get null rather than an Invoice, so validation should be checked before
            // mapping.
            return null;
        }

        public List<string> Validate(AIDocReviewLine transaction)
        {
            return new List<string> {
                ResourceManager.Instance.GetString("AIDocCapture.Error.DocumentTypeNotSupported")
            };
        }

        public void LaunchTransactionWindow(Guid JournalGuid)
        {
            throw new NotSupportedException("Launching existing transactions is not supported for the default transaction processor.");
        }
    }
}
