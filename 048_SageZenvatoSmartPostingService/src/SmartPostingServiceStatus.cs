using System;
using System.IO;
using System.Xml.Serialization;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>The service's state that the program reads (SPState.xml): heartbeats and the client interval.</summary>
    [Serializable]
    public class SmartPostingServiceStatus
    {
        public int ClientHBInterval { get; set; }
        public int DispatcherHeartbeat { get; set; }
        public int PostingHeartbeat { get; set; }
        public int StopRequestHeartbeat { get; set; }
    }

    /// <summary>Which values of a SmartPostingServiceStatus a Save writes.</summary>
    [Flags]
    public enum SmartPostingServiceStatusElements
    {
        ClientHBInterval = 1,
        DispatcherHeartbeat = 2,
        PostingHeartbeat = 4,
        StopRequestHeartbeat = 8,
        Heartbeats = DispatcherHeartbeat | PostingHeartbeat | StopRequestHeartbeat
    }

    /// <summary>Reads and writes SPState.xml in the service's own folder.</summary>
    public static class SmartPostingServiceStatusPersister
    {
        public const string FileName = "SPState.xml";
        private static readonly object s_lock = new object();
        private static readonly XmlSerializer s_serializer = new XmlSerializer(typeof(SmartPostingServiceStatus));

        public static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName); }
        }

        public static SmartPostingServiceStatus Load()
        {
            lock (s_lock)
            {
                if (!File.Exists(FilePath))
                    return new SmartPostingServiceStatus();
                using (FileStream stream = File.OpenRead(FilePath))
                    return (SmartPostingServiceStatus)s_serializer.Deserialize(stream);
            }
        }

        /// <summary>Writes the given elements of status, keeping the others as the file has them.</summary>
        public static void Save(SmartPostingServiceStatus status, SmartPostingServiceStatusElements elements)
        {
            lock (s_lock)
            {
                SmartPostingServiceStatus saved = Load();
                if ((elements & SmartPostingServiceStatusElements.ClientHBInterval) != 0)
                    saved.ClientHBInterval = status.ClientHBInterval;
                if ((elements & SmartPostingServiceStatusElements.DispatcherHeartbeat) != 0)
                    saved.DispatcherHeartbeat = status.DispatcherHeartbeat;
                if ((elements & SmartPostingServiceStatusElements.PostingHeartbeat) != 0)
                    saved.PostingHeartbeat = status.PostingHeartbeat;
                if ((elements & SmartPostingServiceStatusElements.StopRequestHeartbeat) != 0)
                    saved.StopRequestHeartbeat = status.StopRequestHeartbeat;
                string temp = FilePath + ".tmp";
                using (FileStream stream = File.Create(temp))
                    s_serializer.Serialize(stream, saved);
                if (File.Exists(FilePath))
                    File.Delete(FilePath);
                File.Move(temp, FilePath);
            }
        }

        public static void SaveHeartbeat(int clientHBInterval, int dispatcher, int posting, int stopRequest)
        {
            Save(new SmartPostingServiceStatus
            {
                ClientHBInterval = clientHBInterval,
                DispatcherHeartbeat = dispatcher,
                PostingHeartbeat = posting,
                StopRequestHeartbeat = stopRequest
            }, SmartPostingServiceStatusElements.ClientHBInterval | SmartPostingServiceStatusElements.Heartbeats);
        }
    }
}
