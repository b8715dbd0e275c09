using Sage.Zenvato.BusinessLogic;
using Privolia.AIDocCapture;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.Zenvato.AIDocCapture.TransactionProcessor
{
    /// <summary>
    /// Handles the steps of validating and mapping AI Doc data to a transaction
    /// </summary>
    public interface ITransactionProcessor
    {
        /// <summary>
        /// Validates the provided AI Doc review line
        /// </summary>
        /// <param name="transaction">The AI Doc review line to be validated</param>
        /// <returns>Returns a list of validation messages</returns>
        List<string> Validate(AIDocReviewLine transaction);

        /// <summary>
        /// Tries to create a transaction from the provided AI Doc result 
        /// </summary>
        /// <param name="transaction">The AI Doc review line to be converted</param>
        /// <param name="switchAccountingSigns">Conditionally switch accounting signs</param>
        /// <returns>Returns the transaction</returns>
        Invoice Map(AIDocReviewLine transaction, bool switchAccountingSigns = true);

        /// <summary>
        /// Launches the Zenvato transaction window for the given transaction
        /// </summary>
        /// <param name="JournalGuid">GUID</param>
        void LaunchTransactionWindow(Guid JournalGuid);
    }
}
