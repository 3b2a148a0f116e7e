namespace Zalbevan
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The plugin's request and event link to the editor.
    /// </summary>
    public interface IPluginCommunication
    {
        event EventHandler<EventArgs> Connected;

        event EventHandler<MessageEventArgs> EventReceived;

        void Init(String portFilePath);

        void Connect();

        void Disconnect();

        void Send(String message);

        Task<String> SendAndReceive(String message, Int32 millisecondsTimeout = 5000);
    }
}
