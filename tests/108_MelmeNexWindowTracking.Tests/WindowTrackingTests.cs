using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using MelmeNex.Core;
using MelmeNex.Core.MsgMonitorTypes;
using MelmeNex.Data;
using Xunit;

namespace MelmeNex.WindowTracking.Tests
{
    public class WindowTrackingTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "advisor-tracking-" + Guid.NewGuid().ToString("N"));

        public WindowTrackingTests()
        {
            Directory.CreateDirectory(m_dir);
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvisorSettings.xml"),
                "<AdvisorSettings><Category Name=\"System\">" +
                "<Setting Name=\"ProductIdentification\" Value=\"ZenvatoTest\" />" +
                $"<Setting Name=\"CommonFilesPath\" Value=\"{m_dir}\" />" +
                $"<Setting Name=\"DefaultLogPath\" Value=\"{m_dir}\" />" +
                "<Setting Name=\"PulseRate\" Value=\"3600000\" />" +
                "</Category></AdvisorSettings>");
            AdvisorSystem.ResetAdvisorInstance();
            AdvisorSystem.Instance.Initialize();
            AdvisorSystem.Instance.SetContext("Bellwether Garden Supply", "Manager");
        }

        public void Dispose()
        {
            AdvisorSystem.Instance.Shutdown();
            AdvisorSystem.ResetAdvisorInstance();
        }

        static MsgEvent Event(MsgEventTypes type, bool? activated = null)
        {
            var args = new GeneralEventArgs(2);
            if (activated.HasValue)
                args[GeneralEventArgs.EventArg_IsWindowActivatedFlag] = activated.Value;
            return new MsgEvent(DateTime.Now, new WindowIdKeyDescription("hwnd:42", "Sales Invoicing", null), type.ToString(), new MsgEventType_GeneralContent(args));
        }

        [Fact]
        public void UseOfAHostWindowIsRecordedInTheAdvisorDatabase()
        {
            var engine = new WindowTrackingEngine();
            AdvisorSystem.Instance.AddEngine(engine);
            Assert.True(engine.Start());

            // The message monitor asks the engines whether they need a new top window, then sends
            // its events to the queue the engine registered with it. Win32 hooks can't see windows
            // under Mono/X11, so the events are put on that queue as the window monitor sends them.
            var events = (MonitorEvents)typeof(WindowTrackingEngine).GetField("m_msgMonitorEvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
            Assert.True(events.SendTopLevelIsNeeded(new WindowIdDescription("Sales Invoicing", null)));
            foreach (var e in new[] { Event(MsgEventTypes.InitialShow), Event(MsgEventTypes.ActivateStateChange, true), Event(MsgEventTypes.ActivateStateChange, false), Event(MsgEventTypes.WindowDestroyed) })
            {
                events.MonitorMsgQue.AddMsgEventToQueue(e);
                events.MonitorMsgQue.SendMsgEventsAdded(e.EventType);
            }
            var closed = (IList)typeof(WindowTrackingEngine).GetField("m_aggregatedWindowList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
            var watch = Stopwatch.StartNew();
            while (closed.Count == 0 && watch.Elapsed.TotalSeconds < 20)
                Thread.Sleep(20);

            Assert.True(engine.Stop());   // saves the closed windows

            using (var reader = (IDataReader)DefaultDataProvider.DataAdapter.Execute(
                "SELECT WindowName, ContextID, UserId, ActivationCount, ActivationTime FROM WindowTrackingData;", null, SqlExecutionType.ExecuteReader))
            {
                Assert.True(reader.Read());
                Assert.Equal("Sales Invoicing", reader.GetString(0));
                Assert.Equal("Bellwether Garden Supply", reader.GetString(1));
                Assert.Equal("Manager", reader.GetString(2));
                Assert.Equal(1L, reader.GetInt64(3));
                Assert.Equal(1L, reader.GetInt64(4));   // a span under a second counts as one second
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void StartRefusesAnAssemblyDataProvider()
        {
            AdvisorSystem.Instance.Configuration = new MelmeNex.Shared.Configuration.ConfigurationProvider(WriteSettings(
                "<Assembly Name=\"DataProviderFilePath\" AssemblyName=\"Other.Data.dll\" />"));
            AdvisorSystem.Instance.Configuration.DeserializeDefaultSettings();
            var engine = new WindowTrackingEngine();
            AdvisorSystem.Instance.AddEngine(engine);
            Assert.Throws<NotImplementedException>(() => engine.Start());
        }

        string WriteSettings(string extra)
        {
            string file = Path.Combine(m_dir, "other-settings.xml");
            File.WriteAllText(file, "<AdvisorSettings><Category Name=\"System\">" +
                "<Setting Name=\"ProductIdentification\" Value=\"ZenvatoTest\" />" +
                $"<Setting Name=\"CommonFilesPath\" Value=\"{m_dir}\" />" + extra + "</Category></AdvisorSettings>");
            return file;
        }
    }
}
