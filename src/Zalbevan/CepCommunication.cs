namespace Zalbevan
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    using Newtonsoft.Json;

    using WebSocketSharp;
    using WebSocketSharp.Server;

    /// <summary>
    /// Provides a communication mechanism between an Adobe CEP extension and the Zalbevan plugin.
    /// </summary>
    public class CepCommunication
    {
        // =================================================================================================================
        // PUBLIC PROPERTIES
        // =================================================================================================================

        /// <summary>
        /// Gets a value that indicates whether a CEP extension is currently connected to the plugin.
        /// </summary>
        public Boolean Connected => this._webSocket?.IsConnected ?? false;

        // =================================================================================================================
        // PUBLIC EVENTS
        // =================================================================================================================

        /// <summary>
        /// Occurs when a message is received from the CEP extension.
        /// </summary>
        public event EventHandler<CepMessage> OnMessageReceived;

        /// <summary>
        /// Occurs when the CEP extension is disconnected from the server.
        /// </summary>
        public event EventHandler OnDisconnected;

        /// <summary>
        /// Occurs when an error takes place during a communication with the client (CEP extension).
        /// </summary>
        public event EventHandler<Exception> OnClientError;

        /// <summary>
        /// Occurs when the CEP extension establishes a connection to the server.
        /// </summary>
        public event EventHandler OnConnected;

        // =================================================================================================================
        // PRIVATE FIELDS
        // =================================================================================================================

        /// <summary>
        /// Stores the WebSocket server used for establishing communication with CEP extension.
        /// </summary>
        private WebSocketServer _server = null;

        /// <summary>
        /// Stores the WebSocket session used for communication with CEP extension.
        /// </summary>
        private CepSocketSession _webSocket = null;

        // =================================================================================================================
        // PUBLIC METHODS
        // =================================================================================================================

        /// <summary>
        /// Starts the WebSocket server that the CEP extension connects to.
        /// </summary>
        /// <returns>Port number the server listens on.</returns>
        public Int32 Connect()
        {
            var sendPort = 0;

            try {
                var port = GetAvailablePort();
                this._server = new WebSocketServer($"ws://localhost:{port}");

                this._server.AddWebSocketService<CepSocketSession>("/panel", this.OnWebSocketInitialized);

                this._server.Start();

                sendPort = this._server.Port;
            }
            catch (Exception ex) {
                Console.WriteLine(ex);
                throw;
            }

            return sendPort;
        }

        /// <summary>
        /// Closes the communication with CEP extension.
        /// </summary>
        public void Disconnect()
        {
            this._webSocket?.CloseSession();
            this._server?.Stop();
        }

        /// <summary>
        /// Sends a command over to the CEP extension.
        /// </summary>
        /// <param name="command">Command to send.</param>
        /// <exception cref="Exception">
        /// Thrown when the method is called and this.CepConnected property is false - i.e. the CEP extension is not connected to the plugin.
        /// </exception>
        public void Send(CepCommand command)
        {
            if (!this.CepConnected) {
                throw new Exception("This method can only be called when CEP extension is connected.");
            }

            this._webSocket.SendText(JsonConvert.SerializeObject(command));
        }        

        // private
        /// <summary>
        /// Gets a value that indicates whether the CEP extension is currently connected to the plugin.
        /// </summary>
        private Boolean CepConnected => this._webSocket?.IsConnected ?? false;

        /// <summary>
        /// Gets an available port to run a WebSocket service on.
        /// </summary>
        /// <returns>Free port number.</returns>
        private static Int32 GetAvailablePort()
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)) {
                try {
                    socket.Bind(new IPEndPoint(IPAddress.Any, 0));

                    return ((IPEndPoint)socket.LocalEndPoint).Port;
                }
                finally {
                    socket.Close();
                }
            }
        }

        /// <summary>
        /// Initializes event wiring and stores the WebSocket session object.
        /// </summary>
        /// <param name="socket">Initialized web socket session.</param>
        private void OnWebSocketInitialized(CepSocketSession socket)
        {
            socket.MessageReceived += (sender, message) => this.OnMessageReceived?.Invoke(sender, message);
            socket.Errored += (sender, exception) => this.OnClientError?.Invoke(sender, exception);
            socket.Closed += (sender, args) => this.OnDisconnected?.Invoke(sender, args);
            socket.Opened += (sender, args) => this.OnConnected?.Invoke(sender, args);

            this._webSocket = socket;
        }

        // =================================================================================================================
        // WEBSOCKET BEHAVIOR IMPLEMENTATION
        // =================================================================================================================

        /// <summary>
        /// Overrides <see cref="WebSocketBehavior"/> class and allows to send data to Adobe and handle various communication events, such as disconnects or errors.
        /// </summary>
        private class CepSocketSession : WebSocketBehavior
        {
            // =================================================================================================================
            // PUBLIC PROPERTIES
            // =================================================================================================================

            /// <summary>
            /// Gets a value that indicates whether the CEP extension is currently connected and communicating with the plugin over this WebSocket.
            /// </summary>
            public Boolean IsConnected => this.State == WebSocketState.Open;

            // =================================================================================================================
            // PUBLIC EVENTS
            // =================================================================================================================

            /// <summary>
            /// Occurs when a message is received from on-screen panel.
            /// </summary>
            public event EventHandler<CepMessage> MessageReceived;

            /// <summary>
            /// Occurs when the connection to the on-screen panel is closed.
            /// </summary>
            public event EventHandler Closed;

            /// <summary>
            /// Occurs when an error takes place during a communication with the on-screen panel.
            /// </summary>
            public event EventHandler<Exception> Errored;

            /// <summary>
            /// Occurs when the connection to the on-screen panel is opened.
            /// </summary>
            public event EventHandler Opened;

            // =================================================================================================================
            // PUBLIC METHODS
            // =================================================================================================================

            /// <summary>
            /// Sends specified string to the CEP extension.
            /// </summary>
            /// <param name="data">String to send to the CEP extension.</param>
            public void SendText(String data)
            {
                base.Send(data);
            }

            /// <summary>
            /// Closes the communication.
            /// </summary>
            public void CloseSession()
            {
                this.Context.WebSocket.Close();
            }

            // =================================================================================================================
            // WEBSOCKET EVENT OVERRIDES
            // =================================================================================================================

            /// <summary>
            /// Overrides the base's method and is triggered when the connection to <see cref="WebSocketServer"/> is established.
            /// </summary>
            protected override void OnOpen()
            {
                try {
                    this.Opened?.Invoke(this, EventArgs.Empty);
                }
                catch {
                    // ignored
                }
            }

            /// <summary>
            /// Overrides the base's method and is triggered when the connection to <see cref="WebSocketServer"/> is closed.
            /// </summary>
            /// <param name="args">Event arguments.</param>
            protected override void OnClose(CloseEventArgs args)
            {
                try {
                    this.Closed?.Invoke(this, args);
                }
                catch {
                    // ignored
                }
            }

            /// <summary>
            /// Overrides the base's method and is triggered when a message is received from the on-screen panel.
            /// </summary>
            /// <param name="args">Event arguments.</param>
            protected override void OnMessage(WebSocketSharp.MessageEventArgs args)
            {
                try {
                    var message = JsonConvert.DeserializeObject<CepMessage>(args.Data);
                    this.MessageReceived?.Invoke(this, message);
                }
                catch {
                    // ignored
                }
            }

            /// <summary>
            /// Overrides the base's method and is triggered when an error occurs while communicating with <see cref="WebSocketServer"/>.
            /// </summary>
            /// <param name="args">Event arguments.</param>
            protected override void OnError(ErrorEventArgs args)
            {
                try {
                    this.Errored?.Invoke(this, args.Exception);
                }
                catch {
                    // ignored
                }
            }
        }
    }
}
