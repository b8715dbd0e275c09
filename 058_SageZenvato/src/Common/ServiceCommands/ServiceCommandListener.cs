/*
 * Accepts HTTP requests on one URL prefix and turns the last path segment into Pause or Resume
 * events, answering each request with an empty plain-text body. The constructor starts the
 * listener and arms the first asynchronous accept. Each callback handles one request and then arms
 * the next, so only one accept is pending at a time. Dispose stops the listener and clears the
 * field, so later callbacks skip the request and the loop stops re-arming.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;

namespace Sage.Zenvato.Common.ServiceCommands
{
    internal class ServiceCommandListener : IDisposable
    {
        public EventLog EventLog { get; }

        /// <summary>
        /// Set to null by Dispose; the null checks in ListenForCommand and the callback rely on
        /// that.
        /// </summary>
        private HttpListener m_commandListener;

        private bool disposedValue;

        public ServiceCommandListener(EventLog eventLog, string commandListenerUrl)
        {
            EventLog = eventLog;
            m_commandListener = new HttpListener();
            // HttpListener rejects a prefix that does not end in a slash, and Start throws if the
            // prefix cannot be registered.
            m_commandListener.Prefixes.Add(commandListenerUrl);
            m_commandListener.Start();
            ListenForCommand();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (m_commandListener != null)
                    {
                        m_commandListener.Stop();
                        m_commandListener = null;
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public event EventHandler Pause;
        public event EventHandler Resume;

        private void ListenForCommand()
        {
            m_commandListener?.BeginGetContext(CommandListenerCallback, m_commandListener);
        }

        private void CommandListenerCallback(IAsyncResult result)
        {
            HttpListenerResponse response = null;

            try
            {
                // After Stop the pending accept still completes, so this check keeps EndGetContext
                // from being called on a stopped or cleared listener.
                if (m_commandListener?.IsListening ?? false)
                {
                    HttpListenerContext httpContext = m_commandListener.EndGetContext(result);
                    HttpListenerRequest request = httpContext.Request;
                    response = httpContext.Response;

                    // Only the final segment is examined. For a request to
                    // .../CommandListener/Pause it is "Pause", matched by suffix and ignoring
                    // case. Any other segment raises no event but still gets status 200.
                    string command = request.Url.Segments.Last();
                    if (command.EndsWith(ServicePauseRegion.PauseVerb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Handlers run on the thread that completes the accept, and the next
                        // request is not accepted until they return.
                        Pause?.Invoke(this, EventArgs.Empty);
                    }
                    else if (command.EndsWith(ServicePauseRegion.ResumeVerb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Resume?.Invoke(this, EventArgs.Empty);
                    }

                    response.StatusCode = 200;
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(e.ToString(), EventLogEntryType.Error);
                // response is still null when the failure came before or inside EndGetContext, so
                // there is nothing to answer.
                if (response != null)
                {
                    response.StatusCode = 500;
                }
            }
            finally
            {
                if (response != null)
                {
                    try
                    {
                        response.ContentType = "text/plain";
                        // Closing the output stream sends the response; the zero-length write
                        // leaves the body empty.
                        response.OutputStream.Write(new byte[0], 0, 0);
                        response.OutputStream.Close();
                    }
                    catch (Exception e)
                    {
                        EventLog.WriteEntry(e.ToString(), EventLogEntryType.Error);
                    }
                }
            }

            // Runs after every callback, whether the request succeeded or failed, so the listener
            // waits for the next request.
            ListenForCommand();
        }
    }
}
