using System.Threading.Tasks;

namespace Sage.Zenvato.UI.Operations
{
    /// <summary>
    /// A long operation that ProgressDialogForAsyncOperation runs while it shows the operation's title
    /// and status message; the dialog closes when ExecuteAsync ends.
    /// </summary>
    public interface IAsyncOperationForProgressDialog
    {
        string WindowTitle { get; }

        string StatusMessage { get; }

        Task ExecuteAsync();
    }
}
