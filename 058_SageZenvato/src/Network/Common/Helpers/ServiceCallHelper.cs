/*
 * Wraps calls to the settings listener service in a short-lived WCF client over plain HTTP. Each
 * public method takes its host from the company URI (the UNC server or the local machine) or uses
 * the local machine directly. It then passes an action to RunInClient, which builds the endpoint
 * address, runs a health check, invokes the action and closes the client. The bool results are
 * true only when the health check and the action both finish without an exception. Errors are
 * traced, not thrown.
 */
using Sage.Zenvato.Network.Common.SettingsListenerService;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;

namespace Sage.Zenvato.Network.Common.Helpers
{
    public static class ServiceCallHelper
    {
        public static bool IsServiceRunning(Uri companyUri)
        {
            return RunInClient(companyUri, (client) =>
            {
                //No operation; just check the client is running
            });
        }

        public static Dictionary<string, string[]> GetServerForms(Uri companyUri)
        {
            // Returned unchanged when the call fails, so a failure yields an empty dictionary.
            Dictionary<string, string[]> result = new Dictionary<string, string[]>();
            RunInClient(companyUri, (client) =>
            {
                result = client.GetServerForms();
            });

            return result;
        }

        public static bool SetServerForms(Dictionary<string, string[]> forms)
        {
            // Always targets the service on the local machine.
            return RunInClient(Dns.GetHostName(), (client) =>
            {
                client.SetServerForms(forms);
            });
        }

        public static bool DeleteLocalData(Guid companyId, Uri companyUri)
        {
            return RunInClient(companyUri, (client) =>
            {
                client.DeleteLocalData(companyId, companyUri.AbsoluteUri);
            });
        }

        public static bool SyncNow(Guid companyId, Uri companyUri, bool fullSync)
        {
            return RunInClient(companyUri, (client) =>
            {
                client.SyncNow(companyId, companyUri.AbsoluteUri, fullSync);
            });
        }

        public static bool PauseService(Uri companyUri, bool pause)
        {
            return RunInClient(companyUri, (client) =>
            {
                if (pause)
                {
                    client.Pause();
                }
                else
                {
                    client.Resume();
                }
            });
        }

        private static bool RunInClient(Uri companyUri, Action<SettingsListenerClient> action)
        {
            if (companyUri == null)
            {
                return false;
            }

            // A UNC path such as \\server\share\company.dat gives the host server. Local paths and
            // other URIs use this machine's name.
            return RunInClient(companyUri.IsUnc ? companyUri.Host : Dns.GetHostName(), action);
        }

        private static bool RunInClient(string hostName, Action<SettingsListenerClient> action)
        {
            if (string.IsNullOrEmpty(hostName))
            {
                return false;
            }

            SettingsListenerClient client = null;
            try
            {
                client = new SettingsListenerClient(new BasicHttpBinding(BasicHttpSecurityMode.None), new EndpointAddress(string.Format(ServiceConstants.UnformattedServiceUrl, hostName)));
                // Running HealthCheck first makes an unreachable service return false before the
                // action runs.
                client.HealthCheck();
                action?.Invoke(client);
                return true;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return false;
            }
            finally
            {
                if (client != null)
                {
                    try
                    {
                        // Close on a faulted channel throws, so faulted clients are aborted. A
                        // Close that fails also falls back to Abort.
                        if (client.State == CommunicationState.Faulted)
                        {
                            client.Abort();
                        }
                        else
                        {
                            client.Close();
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError(e.ToString());
                        client.Abort();
                    }
                }
            }
        }
    }
}
