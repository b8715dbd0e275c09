using System;
using System.Collections.Generic;

namespace MelmeNex.Monitor.Communication
{
    /// <summary>
    /// The rule authoring tool's (RAT) remoting contract: the monitor sends it the identification
    /// of the focused window.
    /// </summary>
    public interface v1_0_IWindowMonitorCommunicator
    {
        bool TestConnection();

        void SendWindowId(GeneralDataPacket packet);
    }

    /// <summary>
    /// Name/value pairs sent to the RAT.
    /// </summary>
    [Serializable]
    public class GeneralDataPacket
    {
        public GeneralDataPacket(KeyValuePair<string, string>[] values)
        {
            Values = values;
        }

        public KeyValuePair<string, string>[] Values { get; private set; }
    }

    /// <summary>
    /// Where the RAT's IPC server listens (on this machine only).
    /// </summary>
    public static class MonitorCommunicationValues
    {
        public const string PORT_NAME = "MelmeNexRemotingWindowServer";
        public const string OBJECT_URI = "WindowMonitorCommunicator";

        public static string RemotingUriChannel()
        {
            return "ipc://" + PORT_NAME + "/" + OBJECT_URI;
        }

        public static string FullRemotingUri()
        {
            return RemotingUriChannel();
        }
    }
}
