namespace Zalbevan
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Zalbevan.Implementations;
    using Zalbevan.Interfaces;

    /// <summary>
    /// The plugin the host creates: it links the device's commands and wheel tools to Premiere Pro.
    /// </summary>
    public class PremiereProPlugin : Plugin
    {
        private const String TransportStateEvent = "TransportState|";
        private const String WorkspacesEvent = "Workspaces|";

        private readonly IPluginCommunication _communication = new PluginCommunication();
        private readonly CepCommunication _cep = new CepCommunication();
        private Int32 _cepPort;

        public event EventHandler<TransportState> TransportStateChanged;

        public event EventHandler<List<String>> WorkspacesChanged;

        public override void Load()
        {
            var application = new PremiereProApplication();
            this.ClientApplication = application;

            // The panel's server runs first, so its port can go to Premiere Pro as soon as the link is up.
            this._cepPort = this._cep.Connect();
            this._communication.Connected += this.OnConnected;
            this._communication.EventReceived += this.OnEventReceived;
            this._communication.Init(Path.Combine(this.GetPluginDataDirectory(), "SocketPort.txt"));
            this._communication.Connect();

            IPremiereProShortcutsManager shortcutsManager = new PremiereProShortcutsManager(application);
            shortcutsManager.Load();
            this.KeyboardActions = shortcutsManager.Shortcuts;
            this.KeyboardActionParameters = shortcutsManager.ShortcutsActions.Select(p => p.ApplyBlacklistMap().ApplyRenameMap()).ToArray();
        }

        public override void Unload()
        {
            this._communication.Disconnect();
            this._cep.Disconnect();
        }

        public override void RunCommand(String commandName, String parameter)
        {
            this._communication.Send($"{commandName}|{parameter}");
        }

        /// <summary>
        /// Runs the command and tells whether Premiere Pro answered success; no answer in time is a failure.
        /// </summary>
        public Boolean TryRunCommand(String commandName, String parameter)
        {
            return this._communication.SendAndReceive($"{commandName}|{parameter}").Result.Trim() == "success";
        }

        public override void ExecuteWheelToolAction(String action, String parameter, Int32 ticks)
        {
            if (!this._cep.Connected)
            {
                Tracer.Warning($"Panel is not connected, '{action}' is not sent.");
                return;
            }

            this._cep.Send(new CepCommand { Name = action, IncrementValues = new Double[] { ticks }, Args = new[] { parameter } });
        }

        private void OnConnected(Object sender, EventArgs e)
        {
            this._communication.Send($"CepPort|{this._cepPort}");
        }

        private void OnEventReceived(Object sender, MessageEventArgs e)
        {
            var message = e.Message.Trim();
            try
            {
                if (message.StartsWith(TransportStateEvent))
                {
                    this.TransportStateChanged?.Invoke(this, TransportState.Parse(message.Substring(TransportStateEvent.Length)));
                }
                else if (message.StartsWith(WorkspacesEvent))
                {
                    this.WorkspacesChanged?.Invoke(this, message.Substring(WorkspacesEvent.Length).Split('|', StringSplitOptions.RemoveEmptyEntries).ToList());
                }
                else
                {
                    Tracer.Warning($"Unknown event: {message}");
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                Tracer.Warning($"Invalid event: {message}", ex);
            }
        }
    }
}
