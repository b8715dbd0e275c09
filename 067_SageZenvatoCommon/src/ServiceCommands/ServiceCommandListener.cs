/*
 * Runs a small HTTP endpoint that turns incoming requests into Pause or Resume events. The
 * constructor starts an HttpListener on the given prefix and posts one asynchronous accept; each
 * callback handles a single request, answers it with an empty text/plain body, then posts the next
 * accept, so requests are handled one after another. Disposing stops the listener and clears the
 * field, which ends the accept loop.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;

namespace Sage.Zenvato.Common.ServiceCommands
{
    class ServiceCommandListener : IDisposable
    {
        private HttpListener m_commandListener;
        private bool disposedValue;

        public EventLog EventLog { get; }

        public ServiceCommandListener(EventLog eventLog, string commandListenerUrl)
        {
            EventLog = eventLog;
            m_commandListener = new HttpListener();
            m_commandListener.Prefixes.Add(commandListenerUrl);
            m_commandListener.Start();
            // Handlers are attached after construction, so a request arriving before that raises
            // no event but is still answered with 200.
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
                        // With the field null, ListenForCommand and the callback's IsListening
                        // check both do nothing, which stops the accept loop.
                        m_commandListener = null;
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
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
                // If the listener was stopped or cleared, EndGetContext is skipped and response
                // stays null, so the finally block writes nothing.
                if (m_commandListener?.IsListening == true)
                {
                    var context = m_commandListener.EndGetContext(result);
                    var request = context.Request;
                    response = context.Response;

                    var command = request.Url.Segments.Last();

                    if (command.EndsWith(ServicePauseRegion.PauseVerb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Pause?.Invoke(this, EventArgs.Empty);
                    }
                    else if (command.EndsWith(ServicePauseRegion.ResumeVerb, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Resume?.Invoke(this, EventArgs.Empty);
                    }
                    response.StatusCode = (int) HttpStatusCode.OK;
                }
            }
            catch (Exception e)
            {
                EventLog.WriteEntry(e.ToString(), EventLogEntryType.Error);

                if (response != null)
                {
                    response.StatusCode = (int)HttpStatusCode.InternalServerError;
                }
            }
            finally 
            {
                if (response != null)
                {
                    try
                    {
                        response.ContentType = "text/plain";
                        // The zero-length write followed by Close sends the status code with an
                        // empty body and ends the request.
                        response.OutputStream.Write(new byte[] { }, 0, 0);
                        response.OutputStream.Close();
                    }
                    catch (Exception e)
                    {
                        EventLog.WriteEntry(e.ToString(), EventLogEntryType.Error);
                    }
                }
            }

            // Re-arms the accept after every request, including failed ones.
            ListenForCommand();
        }
    }
}
