using System.Threading.Tasks;

namespace Sage.Zenvato.UI.Users
{
    /// <summary>
    /// Defines a user provisioning operation.
    /// </summary>
    public interface IUserProvisionOperation
    {
        /// <summary>
        /// Gets the title for the wait window that shows progress.
        /// </summary>
        string WindowTitle { get; }

        /// <summary>
        /// Gets the status message to display while users are processed.
        /// </summary>
        string StatusMessage { get; }

        /// <summary>
        /// Gets or sets the running total of provisioned users processed across operation types.
        /// </summary>
        int TotalProvisioned { get; set; }

        /// <summary>
        /// Gets whether there are users to process for this operation.
        /// </summary>
        bool AnyToProcess { get; }

        /// <summary>
        /// Executes the operation on a background thread.
        /// </summary>
        Task ExecuteAsync();
    }
}
