/*
 * Runs a delegate and swallows any exception it throws. InvalidTokenException goes to the sync
 * error log, and any other exception goes to the general log with its full text, so callers always
 * continue afterwards.
 */
using System;
using System.Threading.Tasks;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    internal static class ExceptionHelper
    {
        public static void ExceptionHandler(Action action)
        {
            try
            {
                action();
            }
            catch (InvalidTokenException mEx)
            {
                SageNetworkSyncLogFile.LogSyncError(mEx.Message, true);
            }
            catch (Exception ex)
            {
                SageNetworkLogFile.Instance.Exception($"Unexpected Exception\n{ex}");
            }
        }

        public static async Task ExceptionHandlerAsync(Func<Task> action)
        {
            try
            {
                // Awaiting inside the try means faults from the returned task are caught here too.
                await action();
            }
            catch (InvalidTokenException mEx)
            {
                SageNetworkSyncLogFile.LogSyncError(mEx.Message, true);
            }
            catch (Exception ex)
            {
                SageNetworkLogFile.Instance.Exception($"Unexpected Exception\n{ex}");
            }
        }
    }
}
