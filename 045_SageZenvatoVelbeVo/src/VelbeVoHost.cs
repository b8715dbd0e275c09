using System;
using System.Configuration;
using System.ServiceModel;

namespace Sage.Zenvato.VelbeVo
{
    /// <summary>
    /// Hosts the screen automation service in the running desktop program: the program starts it
    /// once its main window exists (on that window's thread, so requests open screens there) and
    /// stops it when it closes. The address is the appSetting VelbeVoServiceUrl, else 127.0.0.1.
    /// </summary>
    public static class VelbeVoHost
    {
        public const string AddressSetting = "VelbeVoServiceUrl";
        public const string DefaultAddress = "http://127.0.0.1:18745/VelbeVo";

        private static ServiceHost s_host;

        public static Uri Address
        {
            get { return new Uri(ConfigurationManager.AppSettings[AddressSetting] ?? DefaultAddress); }
        }

        public static void Start()
        {
            if (s_host != null)
                return;
            ServiceHost host = new ServiceHost(typeof(VelbeVo));
            host.AddServiceEndpoint(typeof(IVelbeVo), new BasicHttpBinding(), Address);
            host.Open();
            s_host = host;
        }

        public static void Stop()
        {
            if (s_host == null)
                return;
            try
            {
                s_host.Close();
            }
            catch (CommunicationException)
            {
                s_host.Abort();
            }
            s_host = null;
        }
    }
}
