/*
 * Pauses registered services for the lifetime of a using block. Constructing the region sends an
 * HTTP GET ending in Pause to each control URL stored as a value under one local-machine registry
 * key, and disposing it sends the matching Resume. The static register and unregister methods
 * maintain those values, one per service name. The verbs are the ones ServiceCommandListener looks
 * for in the last URL segment, so a registered listener receives these calls as Pause and Resume
 * events. A failure on one URL is traced and does not stop the others.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.ServiceProcess;

namespace Sage.Zenvato.Common.ServiceCommands
{
    internal class ServicePauseRegion : IDisposable
    {
        private const string RegistryApplicationRoot = @"SOFTWARE\Zenvato\Applications";
        private const string RegistryApplicationInstallLocation = @"Install";
        private const string RegistryApplicationInstallServices = @"Services";
        private const string RegistryApplicationInstallServicesControlUrls = @"ControlUrls";
        private const string RegistryKey = RegistryApplicationRoot + @"\" + RegistryApplicationInstallLocation + @"\" + RegistryApplicationInstallServices + @"\" + RegistryApplicationInstallServicesControlUrls;

        public const string ResumeVerb = "Resume";
        public const string PauseVerb = "Pause";

        private bool disposedValue;
        private string m_singleServiceName;

        public ServicePauseRegion()
        {
            PauseProcesses();
        }

        /// <summary>
        /// Limits both calls to the registry value whose name equals serviceName, ignoring case. A
        /// null or empty name means all values.
        /// </summary>
        public ServicePauseRegion(string serviceName)
        {
            m_singleServiceName = serviceName;
            PauseProcesses();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Resume is sent at most once, because disposedValue blocks repeat calls, and
                    // only when disposing is true.
                    ResumeProcesses();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public static void RegisterCommandUrl(string name, string controlUrl)
        {
            RegistryKey key = null;

            try
            {
                // Opening for write needs access to the local machine hive. The key is created
                // when it is absent.
                key = Registry.LocalMachine.OpenSubKey(RegistryKey, true);

                if (key == null)
                {
                    key = Registry.LocalMachine.CreateSubKey(RegistryKey, true);
                }

                if (!controlUrl.EndsWith("/"))
                {
                    controlUrl += "/";
                }

                key.SetValue(name, controlUrl);
            }
            finally
            {
                key?.Dispose();
            }
        }

        public static void UnregisterCommandUrl(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey, true))
            {
                // Passing false makes DeleteValue do nothing when the value is missing, and the
                // null check skips a missing key.
                key?.DeleteValue(name, false);
            }
        }

        public void PauseProcesses()
        {
            CallUrls(PauseVerb);
        }

        public void ResumeProcesses()
        {
            CallUrls(ResumeVerb);
        }

        private void CallUrls(string verb)
        {
            string[] urls = ReadServiceUrls();
            using (HttpClient httpClient = new HttpClient())
            {
                foreach(string url in urls)
                {
                    if (!string.IsNullOrEmpty(url))
                    {
                        string controlUrl = $"{url}{verb}";
                        try
                        {
                            // The call blocks, so the constructor and Dispose return only after
                            // every URL has answered or failed. The status code is only traced, so
                            // a non-success response is treated like success.
                            using (HttpResponseMessage result = httpClient.GetAsync(controlUrl).GetAwaiter().GetResult())
                            {
                                Trace.TraceInformation($"{controlUrl}: {result.StatusCode}");
                            }
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError($"{controlUrl}: {e}");
                        }
                    }
                }
            }
        }

        private string[] ReadServiceUrls()
        {
            List<string> urls = new List<string>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey, false))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        if (string.IsNullOrEmpty(m_singleServiceName) || (m_singleServiceName.Equals(name, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // Values are read as text. Empty ones are kept here and skipped in
                            // CallUrls.
                            urls.Add(key.GetValue(name, string.Empty).ToString());
                        }
                    }
                }
            }

            return urls.ToArray();
        }
    }
}
