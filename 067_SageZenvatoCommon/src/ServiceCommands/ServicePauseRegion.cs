/*
 * Pauses and later resumes services that registered an HTTP control URL under one HKLM registry
 * key. Creating an instance sends a GET to each URL with "Pause" appended; disposing it sends
 * "Resume", so a using block brackets work that needs the services paused. Services add or remove
 * their URL through the static register and unregister methods, which store it under a value named
 * after the service. The constructor that takes a name limits both calls to that one value.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;

namespace Sage.Zenvato.Common.ServiceCommands
{
    /// <summary>
    /// Used to read the registered control Url(s) from the registry, issue Pause requests
    /// to the URL(s) and issue Resume requests to the url(s) when disposed.
    /// </summary>
    class ServicePauseRegion : IDisposable
    {
        const string RegistryKey = @"SOFTWARE\Zenvato\Applications\Install\Services\ControlUrls";
        /// <summary>
        /// These verbs are appended to each registered URL and matched by ServiceCommandListener
        /// against the last path segment.
        /// </summary>
        public const string ResumeVerb = "Resume";
        public const string PauseVerb = "Pause";

        bool disposedValue = false;
        /// <summary>
        /// Null for the default constructor, which makes ReadServiceUrls take every registered
        /// value.
        /// </summary>
        string m_singleServiceName;

        public ServicePauseRegion()
        {
            PauseProcesses();
        }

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
                    // Resume is sent only through Dispose, and at most once because disposedValue
                    // is set afterwards.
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
            RegistryKey controlUrlsKey = null;

            try
            {
                controlUrlsKey = Registry.LocalMachine.OpenSubKey(RegistryKey, true);
                if (controlUrlsKey == null)
                {
                    // Creates the key on first registration when it does not exist yet.
                    controlUrlsKey = Registry.LocalMachine.CreateSubKey(RegistryKey, true);
                }
                if (!controlUrl.EndsWith("/"))
                {
                    controlUrl += "/";
                }
                controlUrlsKey.SetValue(name, controlUrl);
            }
            finally
            {
                controlUrlsKey?.Dispose();
            }
        }

        public static void UnregisterCommandUrl(string name)
        {
            using RegistryKey controlUrlsKey = Registry.LocalMachine.OpenSubKey(RegistryKey, true); 
            // A missing key or value is ignored: the null-conditional covers the key, and false
            // keeps DeleteValue from throwing.
            controlUrlsKey?.DeleteValue(name, false);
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

            using HttpClient client = new HttpClient();

            foreach (var url in urls)
            {
                // Values that are empty are skipped instead of being requested as a bare verb.
                if (string.IsNullOrEmpty(url))
                {
                    continue;
                }

                string commandVerbUrl = url + verb;

                try
                {
                    // Each request blocks until its reply arrives; failures are only traced, so
                    // one unreachable service does not stop the rest from being called.
                    using var responseMessage = client.GetAsync(commandVerbUrl).GetAwaiter().GetResult();
                    Trace.TraceInformation($"{commandVerbUrl}: {responseMessage.StatusCode}");
                }
                catch (Exception ex)
                {
                    Trace.TraceError($"{commandVerbUrl}: {ex}");
                }
            }
        }

        private string[] ReadServiceUrls()
        {
            List<string> urls = new List<string>();

            using var controlUrlsKey = Registry.LocalMachine.OpenSubKey(RegistryKey, false);
            if (controlUrlsKey == null)
            {
                // With no key, nothing has registered, so an empty array makes CallUrls send no
                // requests.
                return urls.ToArray();
            }
            var valueNames = controlUrlsKey.GetValueNames();
            foreach (var valueName in valueNames)
            {
                // Value names are compared ignoring case; with no single service name every value
                // is taken.
                if(string.IsNullOrEmpty(m_singleServiceName) || m_singleServiceName.Equals(valueName, StringComparison.InvariantCultureIgnoreCase))
                {
                    urls.Add(controlUrlsKey.GetValue(valueName, string.Empty).ToString());
                }
            }

            return urls.ToArray();
        }
    }
}
