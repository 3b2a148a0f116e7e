/*
 * Holds a playback transport snapshot that Parse builds from a pipe-delimited string; each enum
 * property is set from one field compared with "True", and the two display fields come from the
 * first two fields.
 */
using System;

namespace Zalbevan
{
	public class TransportState
	{
		public enum RecordState
		{
			Stopped,
			Running
		};

		public enum StopState
		{
			Stopped,
			Playing
		};

		public enum PlayState
		{
			Playing,
			Paused
		};

		public enum SoloState
		{
			Enabled,
			Disabled
		};

		private int _outTimeDisplayMode;
		private string _outTimeDisplayString;
		private RecordState _record;
		private StopState _stop;
		private PlayState _play;
		private SoloState _solo;

		public int OutTimeDisplayMode
		{
			get => this._outTimeDisplayMode;
			set => this._outTimeDisplayMode = value;
		}

		public string OutTimeDisplayString
		{
			get => this._outTimeDisplayString;
			set => this._outTimeDisplayString = value;
		}

		public RecordState Record
		{
			get => this._record;
			set => this._record = value;
		}

		public StopState Stop
		{
			get => this._stop;
			set => this._stop = value;
		}

		public PlayState Play
		{
			get => this._play;
			set => this._play = value;
		}

		public SoloState Solo
		{
			get => this._solo;
			set => this._solo = value;
		}

		public static TransportState Parse(string input)
		{
			if (input.IsNullOrEmpty())
			{
				throw new ArgumentException("Input is null or empty.");
			}

			// Empty entries are dropped, so "a||b" yields two fields and every later index shifts
			// left.
			String[] fields = input.Split('|', StringSplitOptions.RemoveEmptyEntries);

			// Index 10 is the highest read; extra fields are ignored.
			if (fields.Length < 11)
			{
				throw new FormatException("Input does not contain enough elements.");
			}

			// Example: "0|1:00|a|b|True|False|c|d|e|True|x" gives Stop Stopped, Record Stopped,
			// Play Playing, Solo Disabled; only exact "True" counts, and int.Parse throws on a
			// non-integer field 0.
			return new TransportState()
			{
				OutTimeDisplayMode = int.Parse(fields[0]),
				OutTimeDisplayString = fields[1],
				Record = (fields[5] == "True" ? RecordState.Running : RecordState.Stopped),
				Stop = (fields[4] == "True" ? StopState.Stopped : StopState.Playing),
				Play = (fields[9] == "True" ? PlayState.Playing : PlayState.Paused),
				Solo = (fields[10] == "True" ? SoloState.Enabled : SoloState.Disabled),
			};
		}
	}
}
