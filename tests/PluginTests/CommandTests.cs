using System;
using System.IO;
using System.Linq;
using System.Reflection;

using Xunit;
using Zalbevan;
using Zalbevan.Host;

namespace PluginTests
{
    public class CommandTests
    {
        [Fact]
        public void ResultCheckShowsWhetherTheEditorAnsweredSuccess()
        {
            using var session = new Session();
            session.NextCommand(); // the panel's port
            var command = ExampleHost.Find(session.Host.Commands, "SelectNextTrackCommand", c => c.Name);

            command.Press(null);
            Assert.Equal("ResultCheckCommand|SelectNextTrackCommand", session.NextCommand());
            Assert.Equal("Succeeded", command.States[command.CurrentStateIndex].Name);

            session.Editor.FailingCommands.Add("SelectNextTrackCommand");
            command.Press(null);
            Assert.Equal("Error", command.States[command.CurrentStateIndex].Name);

            // A handler that fails drops the link, and the next command connects again.
            Directory.CreateDirectory(Path.Combine(session.Root, "data", "workspaces.json"));
            session.Editor.SendEvent("Workspaces|Editing");
            Session.WaitFor(() => !session.Editor.PluginConnected.IsSet);
            var link = (PluginCommunication)typeof(PremiereProPlugin).GetField("_communication", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session.Host.Plugin);
            Session.WaitFor(() => !link.IsConnected);
            session.Editor.FailingCommands.Clear();
            command.Press(null);
            Assert.Equal("Succeeded", command.States[command.CurrentStateIndex].Name);
        }

        [Fact]
        public void TransportButtonsSendTheirCommandAndFollowTheEditorsState()
        {
            using var session = new Session();
            Assert.StartsWith("CepPort|", session.NextCommand());
            var play = ExampleHost.Find(session.Host.Commands, "PlayStopCommand", c => c.Name);
            var record = ExampleHost.Find(session.Host.Commands, "RecordCommand", c => c.Name);
            var stop = ExampleHost.Find(session.Host.Commands, "PlayStopCommandPreviewCommand", c => c.Name);

            play.Press(null);
            Assert.Equal("PlayStopCommand|PlayStopCommand", session.NextCommand());

            // Fields 4, 5 and 9 are stop, record and play; the states shown follow them.
            session.Editor.SendEvent("TransportState|0|00:00:01:00|a|b|False|True|c|d|e|False|False");
            Session.WaitFor(() => record.CurrentStateIndex == 1);
            Assert.Equal(("Paused", "Running", "Playing"), (play.States[play.CurrentStateIndex].Name, record.States[record.CurrentStateIndex].Name, stop.States[stop.CurrentStateIndex].Name));
        }

        [Fact]
        public void AMalformedEventIsDroppedAndTheLinkKeepsWorking()
        {
            using var session = new Session();
            var record = ExampleHost.Find(session.Host.Commands, "RecordCommand", c => c.Name);

            // Both frames arrive in one write.
            session.Editor.SendEvent("TransportState|1|2|3|4|5|False|7|8|9|10\r\n0\0TransportState|0|00:00:01:00|a|b|False|True|c|d|e|False|False");
            Session.WaitFor(() => record.CurrentStateIndex == 1);
        }

        [Fact]
        public void ParseNeedsEveryFieldItReads()
        {
            Assert.Throws<FormatException>(() => TransportState.Parse("0|a|b|c|d|e|f|g|h|i"));
            Assert.Throws<ArgumentException>(() => TransportState.Parse(""));
            Assert.Equal(TransportState.SoloState.Enabled, TransportState.Parse("0|a|b|c|d|e|f|g|h|i|True").Solo);
        }

        [Fact]
        public void WorkspacesFromTheEditorBecomeTheMarkerPickersItemsAndAreKept()
        {
            using var session = new Session();
            var picker = session.Host.ActionEditors.Single();
            Assert.Contains("Assembly", picker.ActionEditor.RequestListboxItems().Select(i => i.Name));

            // A long name is read in several pieces, which split its characters.
            var longName = new String('€', 3000);
            session.Editor.SendEvent("Workspaces|Editing|Color|" + longName);
            Session.WaitFor(() => picker.ActionEditor.RequestListboxItems().Count == 3);
            Assert.Equal(new[] { "Editing", "Color", longName }, picker.ActionEditor.RequestListboxItems().Select(i => i.Name));
            var saved = Path.Combine(session.Root, "data", "workspaces.json");
            Session.WaitFor(() => File.Exists(saved) && File.ReadAllText(saved).Contains("Color"));

            session.NextCommand();
            Assert.True(picker.Run(new ActionEditorActionParameters(new System.Collections.Generic.Dictionary<String, String> { ["Color"] = "Editing" })));
            Assert.Equal("AddNewMarkerCommand|Editing", session.NextCommand());
        }
    }
}
