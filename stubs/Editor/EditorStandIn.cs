// Stand-in for the video editor and its panel extension (not available here): it answers the plug-in's TCP link
// and connects to the plug-in's websocket panel server, printing what arrives on both.
namespace Zalbevan.Editor
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Net.WebSockets;
    using System.Text;
    using System.Threading;

    public class EditorStandIn : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly ClientWebSocket _panel = new ClientWebSocket();
        private StreamWriter _writer;

        /// <summary>Commands whose name or parameter is listed here are answered with an error.</summary>
        public HashSet<String> FailingCommands { get; } = new HashSet<String>();

        /// <summary>Payloads of the frames the plug-in sent, in order.</summary>
        public BlockingCollection<String> Commands { get; } = new BlockingCollection<String>();

        /// <summary>Texts of the messages the plug-in sent to the panel, in order.</summary>
        public BlockingCollection<String> PanelMessages { get; } = new BlockingCollection<String>();

        public ManualResetEventSlim PanelConnected { get; } = new ManualResetEventSlim();

        public ManualResetEventSlim PluginConnected { get; } = new ManualResetEventSlim();

        public Action<String> Log { get; set; } = _ => { };

        /// <summary>Listens on a free loopback port and writes it to the port file the plug-in reads.</summary>
        public void Start(String portFilePath)
        {
            this._listener.Start();
            File.WriteAllText(portFilePath, ((IPEndPoint)this._listener.LocalEndpoint).Port.ToString());
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        /// <summary>Sends an event frame (id 0) to the plug-in.</summary>
        public void SendEvent(String payload)
        {
            lock (this)
            {
                this._writer?.Write($"0\0{payload}\r\n");
            }
        }

        public void Dispose()
        {
            this._listener.Stop();
            this._panel.Dispose();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using var client = this._listener.AcceptTcpClient();
                    using var stream = client.GetStream();
                    using var reader = new StreamReader(stream, new UTF8Encoding(false));
                    this._writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                    this.PluginConnected.Set();
                    this.Log("plug-in connected");
                    String line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        this.OnFrame(line);
                    }

                    this.PluginConnected.Reset();
                    this.Log("plug-in disconnected");
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is IOException || ex is ObjectDisposedException)
            {
            }
        }

        private void OnFrame(String frame)
        {
            var separator = frame.IndexOf('\0');
            if (separator < 0 || !Int32.TryParse(frame.Substring(0, separator), out var id))
            {
                this.Log($"bad frame: {frame}");
                return;
            }

            var payload = frame.Substring(separator + 1);
            this.Log($"command: {payload}");
            this.Commands.Add(payload);
            if (payload.StartsWith("CepPort|") && Int32.TryParse(payload.Substring(8), out var port))
            {
                new Thread(() => this.ConnectPanel(port)) { IsBackground = true }.Start();
            }

            if (id > 0)
            {
                var answer = payload.Split('|').Any(this.FailingCommands.Contains) ? "error" : "success";
                lock (this)
                {
                    this._writer.Write($"{id}\0{answer}\r\n");
                }
            }
        }

        private void ConnectPanel(Int32 port)
        {
            try
            {
                this._panel.ConnectAsync(new Uri($"ws://localhost:{port}/panel"), CancellationToken.None).Wait();
                this.PanelConnected.Set();
                this.Log($"panel connected to port {port}");
                var buffer = new Byte[8192];
                while (this._panel.State == WebSocketState.Open)
                {
                    var result = this._panel.ReceiveAsync(new ArraySegment<Byte>(buffer), CancellationToken.None).Result;
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }

                    var text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                    this.Log($"panel: {text}");
                    this.PanelMessages.Add(text);
                }
            }
            catch (Exception ex)
            {
                this.Log($"panel link failed: {ex.GetBaseException().Message}");
            }
        }
    }
}
