// Stand-in for the notifications client library's web-socket transport
// (Sage.QUATATRA.Notifications.Client.WebSockets): JSON text frames both ways.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sage.QUATATRA.Notifications.Client.WebSockets
{
    public class NotificationSocket : IDisposable
    {
        private readonly Uri _address;
        private readonly ClientWebSocket _socket = new ClientWebSocket();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();

        public NotificationSocket(Uri address)
        {
            _address = address;
        }

        public event Action<JObject> Received;

        public bool IsOpen
        {
            get { return _socket.State == WebSocketState.Open; }
        }

        public void Open()
        {
            _socket.ConnectAsync(_address, _stop.Token).Wait();
            Task.Run(ReceiveLoop);
        }

        public void Send(object frame)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(frame));
            lock (_socket)
                _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, _stop.Token).Wait();
        }

        private async Task ReceiveLoop()
        {
            var buffer = new byte[8192];
            try
            {
                while (_socket.State == WebSocketState.Open)
                {
                    var text = new MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), _stop.Token);
                        text.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);
                    if (result.MessageType == WebSocketMessageType.Close)
                        break;
                    Received?.Invoke(JObject.Parse(Encoding.UTF8.GetString(text.ToArray())));
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (WebSocketException)
            {
            }
        }

        public void Dispose()
        {
            _stop.Cancel();
            _socket.Dispose();
        }
    }
}
