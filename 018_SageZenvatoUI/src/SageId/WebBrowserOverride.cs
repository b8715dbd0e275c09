/*
 * Supplies a browser window for an OAuth sign-in flow. `Start` opens a `WebBrowserContainer`, on
 * the calling thread if it is STA or otherwise on a new STA thread with its own dispatcher, and
 * returns a task. Each navigation URL goes to `OnBeforeNavigateToURL`, which either lets browsing
 * continue or completes the task with the helper's result or exception and then closes the window.
 * Closing the window, cancelling the token or calling `Dispose` all go through `CancelExisting`,
 * which cancels the task and closes the form. State is shared under `lockOnObject`, and a new
 * `Start` cancels any earlier flow.
 */
using SageID.OAuthClientLibrary.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Sage.Zenvato.UI.SageId
{
    /// <summary>
    /// WebBrowserOverride implements Sage ID's IOAuthWebBrowserOverride interface, which provides a web browser for logging in to Sage ID.
    /// </summary>
    public class WebBrowserOverride : IOAuthWebBrowserOverride, IDisposable
    {
        #region Fields

        /// <summary>
        /// Set on each `Start` and consulted on every navigation to decide whether the final URL
        /// has been reached.
        /// </summary>
        private IFinalURLHelper finalURLHelper { get; set; }
        private OAuthOptions Options { get; set; }
        private CancellationTokenRegistration? cancellationTokenRegistration { get; set; }
        /// <summary>
        /// Non-null only while a flow is pending; null makes later navigations get cancelled and
        /// makes `CancelExisting` do nothing.
        /// </summary>
        private TaskCompletionSource<FinalURLResult> resultPromise { get; set; }
        /// <summary>
        /// C# `lock` is reentrant on one thread, so `Start` can call `CancelExisting`, which takes
        /// the same lock, without deadlocking.
        /// </summary>
        private object lockOnObject = new object();
        /// <summary>
        /// Marked `volatile` because it is written on the browser thread and read from the caller's
        /// thread.
        /// </summary>
        private volatile WebBrowserContainer webBrowserForm;
        private volatile Thread thread;

        #endregion

        #region Public Methods

        public Task<FinalURLResult> Start(Uri initialURL, IFinalURLHelper finalURLHelperParam, OAuthOptions options, CancellationToken cancellationToken)
        {
            if (initialURL == null)
            {
                throw new ArgumentNullException("initialURL");
            }

            if (finalURLHelperParam == null)
            {
                throw new ArgumentNullException("finalURLHelper");
            }

            lock (lockOnObject)
            {
                // Any earlier flow ends here: its task becomes Canceled and its window closes.
                CancelExisting();

                // A token that is already cancelled yields a canceled task without opening a
                // window or storing any state.
                if (cancellationToken.IsCancellationRequested)
                {
                    var completionSource = new TaskCompletionSource<FinalURLResult>();

                    completionSource.SetCanceled();

                    return completionSource.Task;
                }

                finalURLHelper = finalURLHelperParam;
                Options = options;

                // `CancellationToken.None` can never be cancelled, so registering on it would be
                // pointless.
                if (cancellationToken != CancellationToken.None)
                {
                    // The callback takes the same lock through `CancelExisting`; the registration
                    // is disposed there as well.
                    cancellationTokenRegistration = cancellationToken
                        .Register(() =>
                                  {
                                      CancelExisting();
                                  });
                }

                resultPromise =
                    new TaskCompletionSource<FinalURLResult>();

                OpenWebBrowser(initialURL, options);

                return resultPromise.Task;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CancelExisting();
            }
        }

        #endregion

        #region Private Members

        protected void CancelExisting()
        {
            lock (lockOnObject)
            {
                if (cancellationTokenRegistration != null)
                {
                    cancellationTokenRegistration.Value.Dispose();
                    cancellationTokenRegistration = null;
                }

                if (resultPromise != null)
                {
                    resultPromise.TrySetCanceled();
                    CloseWebBrowser(Options);
                    resultPromise = null;
                }
            }
        }

        protected void OpenWebBrowser(Uri initialURL, OAuthOptions options)
        {
            // Closes any form left over before a new one is created.
            CloseWebBrowser(options);

            // Signalled once the form is shown and its navigation handlers are attached.
            var formReady = new ManualResetEventSlim();

            // Returns null when the action ran inline on an STA caller; otherwise it returns the
            // new STA thread that hosts the form.
            thread = Invoke(() =>
            {
                var form = new WebBrowserContainer();
                webBrowserForm = form;
                form.Closed += Window_Closed;
                form.Show();

                form.Browser.Navigating += WebBrowser_Navigating;
                form.Browser.Navigated += WebBrowser_Navigated;
                formReady.Set();

                // Builds one header line of the form "name: value" to send with the first request.
                var additionalHeaders = $"{"X-SageIDClientLibraryVersion"}: {OAuthConstants.SageIDClientLibraryVersionHeaderValue}";

                form.Browser.Navigate(initialURL, "_self", null, additionalHeaders);
            });

            // Waits only when a new thread was started, so `Start` returns after the form and its
            // handlers exist; the inline case has already finished.
            if (thread != null)
            {
                formReady.Wait();
            }
        }

        protected void CloseWebBrowser(OAuthOptions options)
        {
            // The fields are copied and cleared first, so a repeated call sees null and does
            // nothing.
            if (webBrowserForm != null)
            {
                var form = webBrowserForm;
                var formThread = thread;
                webBrowserForm = null;
                thread = null;
                Dispatcher currentDispatcher = form.FormDispatcher;

                // Runs directly on the form's thread, or is queued with `BeginInvoke` otherwise;
                // in the queued case this method does not wait for the close.
                Invoke(currentDispatcher, () =>
                {
                    // `Closed` is detached before `Close` so that this close does not re-enter
                    // `CancelExisting`.
                    form.Browser.Navigating -= WebBrowser_Navigating;
                    form.Closed -= Window_Closed;
                    form.Close();

                    // Only a thread created by `Invoke` runs `Dispatcher.Run`; shutting down its
                    // dispatcher ends that loop so the thread can exit.
                    if (formThread != null)
                    {
                        form.FormDispatcher.InvokeShutdown();
                    }
                });
            }
        }

        /// <summary>
        /// Returns true to allow navigation. A null helper result allows it; a non-null result or a
        /// thrown exception completes the task, closes the form and returns false.
        /// </summary>
        protected bool OnBeforeNavigateToURL(Uri url)
        {
            lock (lockOnObject)
            {
                // With no pending flow, every navigation is refused.
                if (resultPromise == null)
                {
                    return false;
                }

                try
                {
                    var result = finalURLHelper.CheckForFinalURL(url);

                    if (result == null)
                    {
                        return true;
                    }

                    resultPromise.SetResult(result);
                }
                catch (Exception exception)
                {
                    resultPromise.SetException(exception);
                }

                // Reached only after the task has been completed; clearing `resultPromise` makes
                // later events return false.
                CloseWebBrowser(Options);
                resultPromise = null;

                return false;
            }
        }

        /// <summary>
        /// A user closing the window cancels the pending task.
        /// </summary>
        private void Window_Closed(Object sender,
                                   EventArgs eventArguments)
        {
            CancelExisting();
        }

        private void WebBrowser_Navigating(Object sender,
                                           WebBrowserNavigatingEventArgs eventArguments)
        {
            eventArguments.Cancel = !OnBeforeNavigateToURL(eventArguments.Url);
        }

        private void WebBrowser_Navigated(Object sender,
                                          WebBrowserNavigatedEventArgs eventArguments)
        {
            // The URL is checked again once navigation has finished; the return value is ignored
            // because this navigation can no longer be cancelled.
            OnBeforeNavigateToURL(eventArguments.Url);
        }

        private static void Invoke(Dispatcher dispatcher,
                                   Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// The WinForms `WebBrowser` control needs an STA thread, which is why a new one is created
        /// when the caller is not STA.
        /// </summary>
        private static Thread Invoke(Action action)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                action();

                return null;
            }

            var thread = new Thread(() =>
            {
                action();
                // Pumps messages for the form until `InvokeShutdown` is called in
                // `CloseWebBrowser`.
                Dispatcher.Run();
            });

            thread.SetApartmentState(ApartmentState.STA);

            // A background thread does not keep the process alive if the form is never closed.
            thread.IsBackground = true;

            thread.Start();

            return thread;
        }
        #endregion
    }
}
