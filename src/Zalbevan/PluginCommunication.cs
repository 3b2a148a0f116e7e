/*
 * Keeps a TCP connection to a loopback port whose number is read from a file, and exchanges
 * line-delimited text messages over it, each headed by a numeric id and a NUL character. Connect
 * reads the port, opens the socket and starts a chain of asynchronous reads, in which OnEndRead
 * splits incoming text into messages and starts the next read. Replies with a positive id are
 * stored in a shared dictionary and signalled through an event handle that SendAndReceive waits
 * on, while id zero or below is raised as EventReceived. Init must run before Connect, and SendRaw
 * connects on demand when no connection is up.
 */
namespace Zalbevan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public class PluginCommunication : IPluginCommunication, IDisposable
    {
        private String _filePath;
        private Object _lockObj = new Object();
        private Boolean _isConnecting = false;
        private Int32 _requestId = 0;
        /// <summary>
        /// Single receive buffer shared by every read, so only one read may be in flight at a time.
        /// </summary>
        private readonly Byte[] _buffer;
        private readonly Char[] _chars;
        /// <summary>
        /// The decoder keeps state between reads, so a multi-byte UTF-8 character split across two
        /// reads still decodes correctly; Connect resets it for each new connection.
        /// </summary>
        private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// Holds decoded text that has no closing line break yet, carried over to the next read.
        /// </summary>
        private readonly StringBuilder _received = new StringBuilder();
        /// <summary>
        /// Maps request id to reply payload, filled by OnEndRead and drained by SendAndReceive; it
        /// is also the lock for the id counter.
        /// </summary>
        private Dictionary<Int32, String> _messages = new Dictionary<Int32, String>();
        /// <summary>
        /// Set whenever any reply is stored, so a waiter must still check that its own id arrived.
        /// </summary>
        private ManualResetEvent _gotMessage = new ManualResetEvent(true);

        private TcpClient _tcpClient = null;
        private NetworkStream _stream = null;

        public Boolean IsConnected => _tcpClient?.Connected ?? false;

        public event EventHandler<EventArgs> Connected;
        public event EventHandler<EventArgs> Disconnected;
        public event EventHandler<MessageEventArgs> EventReceived;

        public PluginCommunication()
        {
            this._buffer = new Byte[4096];
            // Sized for the worst case of 4096 bytes decoding to chars, so GetChars can never
            // overflow it.
            this._chars = new Char[Encoding.UTF8.GetMaxCharCount(this._buffer.Length)];
        }

        public void Init(String portFilePath)
        {
            this._filePath = portFilePath;
        }

        public void Connect()
        {
            // The connecting flag stops a second caller from starting a new connection while one
            // is in progress.
            if (this.IsConnected || _isConnecting)
            {
                Tracer.Trace("Socket is already connected or already trying to connect.");
                return;
            }


            if (!File.Exists(path: this._filePath))
            {
                Tracer.Warning("Socket port file does not exist.");
                return;
            }

            Int32 port = -1;

            try
            {
                // The whole file content must parse as an integer, so surrounding text makes the
                // read fail.
                if (!Int32.TryParse(s: File.ReadAllText(path: this._filePath), result: out port))
                {
                    Tracer.Warning("Socket port value is not an integer.");
                    return;
                }
            }
            catch (Exception ex)
            {
                Tracer.Warning("Reading socket port failed: {exception}", ex);
                return;
            }

            if (port <= 0)
            {
                Tracer.Warning("Invalid port value.");
                return;
            }

            Tracer.Trace($"Trying to connect to port {port}");

            // Closes any earlier socket before a new client replaces the field.
            this.Disconnect();

            lock (this._lockObj)
            {
                _isConnecting = true;

                try
                {
                    this._tcpClient = new TcpClient(AddressFamily.InterNetwork);

                    IPEndPoint endpoint = new IPEndPoint(address: IPAddress.Loopback, port: port);
                    this._tcpClient.Connect(remoteEP: endpoint);
                    this._stream = this._tcpClient.GetStream();
                    this._decoder.Reset();
                    this._received.Clear();

                    // Starts the read loop only after the decoder and pending text are cleared, so
                    // no data from an earlier connection gets mixed in.
                    this.BeginReceive();

                    Tracer.Trace("Connected.");

                    Connected?.Invoke(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    // One specific native socket error code gets its own log message; every other
                    // failure gets the generic one.
                    if ((ex is SocketException socketEx) && 10061 == socketEx.NativeErrorCode)
                    {
                        Tracer.Error(ex, "PremierePro is not reachable.");
                    }
                    else
                    {
                        Tracer.Error("Connecting to socket failed: {exception}", ex);
                    }
                    // Releases the half-built client so IsConnected stays false after a failed
                    // attempt.
                    this.Disconnect();
                }

                _isConnecting = false;
            }
        }

        public void Disconnect()
        {
            lock (this._lockObj)
            {
                try
                {
                    if (this._tcpClient != null)
                    {
                        // Disconnected is raised only when the socket was still connected, so
                        // repeated calls raise it at most once per connection.
                        if (this._tcpClient.Connected)
                        {
                            this._tcpClient.GetStream()?.Close();

                            Tracer.Trace("Disconnected");
                            Disconnected?.Invoke(this, new EventArgs());
                        }

                        this._tcpClient.Close();
                        this._tcpClient = null;
                    }
                }
                catch (Exception ex)
                {
                    Tracer.Error("Disconnection of socket port failed: {exception}", ex);
                }
            }
        }

        private void BeginReceive()
        {
            // OnEndRead calls this again at its end, which keeps exactly one read pending for the
            // life of the connection.
            this._stream.BeginRead(buffer: this._buffer, offset: 0, count: this._buffer.Length, callback: this.OnEndRead, state: null);
        }

        private void OnEndRead(IAsyncResult ar)
        {
            try
            {
                Int32 bytes = this._stream.EndRead(asyncResult: ar);

                // A zero-byte read means the peer closed the connection.
                if (bytes == 0)
                {
                    Tracer.Warning("Connection closed");
                    this.Disconnect();
                    return;
                }

                StringBuilder sb = this._received;
                int dataReadLength = 0;

                while (bytes > 0)
                {
                    dataReadLength += bytes;

                    Tracer.Trace($"Read {bytes} bytes from the stream");

                    sb.Append(value: this._chars, startIndex: 0, charCount: this._decoder.GetChars(bytes: this._buffer, byteIndex: 0, byteCount: bytes, chars: this._chars, charIndex: 0));
                    // Drains bytes that are already buffered with blocking reads before parsing;
                    // when none remain, the loop stops and parsing begins.
                    bytes = this._stream.DataAvailable ? this._stream.Read(buffer: this._buffer, offset: 0, count: this._buffer.Length) : 0;
                }

                Tracer.Trace($"Total read bytes: {dataReadLength}.");

                // Messages end with a line break: a read may hold part of one or several of them.
                Int32 indexEOM;
                // For example, pending text "7\0ok\n5\0" yields one message "7\0ok\n" with id 7
                // and payload "ok\n", and "5\0" stays in the builder until its line break arrives.
                while ((indexEOM = sb.ToString().IndexOf(value: '\n')) >= 0)
                {
                    // The message keeps its line break, so payloads passed on also end with it.
                    String message = sb.ToString(startIndex: 0, length: indexEOM + 1);
                    sb.Remove(startIndex: 0, length: indexEOM + 1);
                    String log = message.Substring(startIndex: 0, length: Math.Min(val1: 500, val2: message.Length));
                    Tracer.Trace("Read message page 1: " +  log + (log.Length < message.Length ? "... (truncated) " : "") + " "); 

                    // Parse response ID
                    Int32 indexEOH = message.IndexOf(value: '\0');
                    // The header before the NUL must be non-empty and numeric; otherwise the
                    // message is logged and dropped.
                    if (indexEOH > 0 && Int32.TryParse(s: message.Substring(startIndex: 0, length: indexEOH), result: out var messageId))
                    {
                        // Positive ids are replies to SendAndReceive, and zero or negative ids are
                        // unsolicited events.
                        if (messageId > 0)
                        {
                            lock (this._messages)
                            {
                                this._messages[messageId] = message.Substring(startIndex: indexEOH + 1);
                            }
                            this._gotMessage.Set();
                        }
                        else
                        {
                            EventReceived?.Invoke(this, new MessageEventArgs(message.Substring(startIndex: indexEOH + 1)));
                        }
                    }
                    else
                    {
                        Tracer.Warning("Message does not contain valid ID.");                                   
                    }
                }

                // Any exception thrown above skips this call, which ends the read loop.
                this.BeginReceive();
            }
            catch (ObjectDisposedException ex)
            {
                // This catch is reached when Disconnect closes the stream while a read is pending;
                // the loop ends without calling Disconnect again.
                Tracer.Error(ex, "Peer disconnect");
            }
            catch (Exception ex)
            {
                Tracer.Error("Error processing received message: {exception}", ex);
                this.Disconnect();
            }
        }

        public void Send(String message)
        {
            try
            {
                // Id 0 marks a message that expects no reply, because SendAndReceive ids start at
                // 1.
                this.SendRaw("0\u0000" + message);
            }
            catch (Exception ex)
            {
                Tracer.Error("Error sending message: {exception}", ex);
            }
        }

        public async Task<String> SendAndReceive(String message, Int32 millisecondsTimeout = 5000)
        {
            try
            {
                // Reset before sending, so a signal left over from an earlier reply is not taken
                // as this request's reply.
                this._gotMessage.Reset();
                Int32 messageId;
                lock (this._messages)
                {
                    // Pre-increment from 0 gives ids 1, 2, 3 and so on.
                    messageId = ++this._requestId;
                }
                // If SendRaw cannot connect, it returns without sending, and this method then
                // waits out the full timeout.
                this.SendRaw($"{messageId}\u0000{message}");
                Int32 timeoutMs = millisecondsTimeout;
                DateTime start = DateTime.Now;
                while (true)
                {
                    // The blocking wait runs on a pool thread so the caller's thread is not held.
                    await Task.Run(function: () => this._gotMessage.WaitOne(millisecondsTimeout: timeoutMs)).ConfigureAwait(continueOnCapturedContext: false);
                    lock (this._messages)
                    {
                        if (this._messages.ContainsKey(key: messageId))
                        {
                            String response = this._messages[key: messageId];
                            this._messages.Remove(key: messageId);
                            return response;
                        }
                    }
                    // The wait budget shrinks by the elapsed time; for example, with 5000 ms and a
                    // wake at 1200 ms for another id, the next wait is 3800 ms.
                    timeoutMs = millisecondsTimeout - Convert.ToInt32((DateTime.Now - start).TotalMilliseconds);
                    if (timeoutMs <= 0)
                    {
                        String str = $"SendAndReceive timeout! cur_requestId={messageId}, millisecondsTimeout={millisecondsTimeout}.";
                        Tracer.Trace(str);
                        throw new TimeoutException(str);
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.Error("Error sending and receiving message: {exception}", ex);
                // A timeout and any other failure both yield an empty string rather than an
                // exception.
                return "";
            }
        }

        private void SendRaw(String message)
        {
            try
            {
                byte[] send;

                // Sending tries to connect lazily, so a caller never has to call Connect first.
                if (!IsConnected)
                {
                    Connect();
                }

                if (!IsConnected)
                {
                    Tracer.Trace("Still can't connect...");
                    return;
                }

                Tracer.Trace("Sending: " + message + "...");

                // The line break is the end-of-message marker that the receiving side also splits
                // on.
                message += "\r\n";

                send = Encoding.UTF8.GetBytes(message);
                // The byte count travels as the async state so OnWriteEnded can log it.
                this._tcpClient.GetStream().BeginWrite(send, 0, send.Length, OnWriteEnded, send.Length);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex, $"Send error.");
                throw;
            }

        }

        private void OnWriteEnded(IAsyncResult ar)
        {
            Int32 sendCount = (Int32)ar.AsyncState;

            try
            {
                this._stream.EndWrite(asyncResult: ar);
            }
            catch (Exception ex)
            {
                Tracer.Error("Error sending message: {exception}", ex);
                return;
            }

            Tracer.Trace($"{sendCount} bytes sent.");
        }

        public void Dispose()
        {
            try
            {
                // Dispose only disconnects; the object's fields are left in place.
                this.Disconnect();
            }
            catch (Exception ex)
            {
                Tracer.Error("Dispose faied: {exception}", ex);
            }
        }
    }
}
