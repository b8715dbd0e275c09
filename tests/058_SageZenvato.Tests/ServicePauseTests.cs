using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Sage.Zenvato.Network.Common.Helpers;
using Xunit;

namespace Sage.Zenvato.Network.Common.Tests
{
    public class ServicePauseTests
    {
        static readonly Assembly Part = typeof(NetworkServiceConfigHelper).Assembly;

        [Fact]
        public void APauseRegionPausesAndResumesTheRegisteredListener()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0); listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port; listener.Stop();
            string url = $"http://127.0.0.1:{port}/test/";

            Type listenerType = Part.GetType("Sage.Zenvato.Common.ServiceCommands.ServiceCommandListener");
            Type regionType = Part.GetType("Sage.Zenvato.Common.ServiceCommands.ServicePauseRegion");
            var received = new List<string>();
            var done = new CountdownEvent(2);
            using (var commands = (IDisposable)Activator.CreateInstance(listenerType, new EventLog(), url))
            {
                listenerType.GetEvent("Pause").AddEventHandler(commands, (EventHandler)((s, e) => { received.Add("Pause"); done.Signal(); }));
                listenerType.GetEvent("Resume").AddEventHandler(commands, (EventHandler)((s, e) => { received.Add("Resume"); done.Signal(); }));
                regionType.GetMethod("RegisterCommandUrl").Invoke(null, new object[] { "ZenvatoTest", url.TrimEnd('/') });
                try
                {
                    using ((IDisposable)Activator.CreateInstance(regionType, "zenvatotest")) { }
                    Assert.True(done.Wait(10000));
                }
                finally { regionType.GetMethod("UnregisterCommandUrl").Invoke(null, new object[] { "ZenvatoTest" }); }
            }
            Assert.Equal(new[] { "Pause", "Resume" }, received);
        }
    }
}
