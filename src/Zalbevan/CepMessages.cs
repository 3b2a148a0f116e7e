/*
 * Plain data holders that Newtonsoft.Json maps to lower-case JSON keys through JsonProperty: one
 * carries a script error's message, file, line and number, the other a message type and payload.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Zalbevan
{
	public class CepScriptException
	{
		private string _message;
		private string _file;
		private int _line;
		private int _number;

		[JsonProperty("message")]
		public string Message
		{
			get => this._message;
			set => this._message = value;
		}

		[JsonProperty("file")]
		public string File
		{
			get => this._file;
			set => this._file = value;
		}

		[JsonProperty("line")]
		public int Line
		{
			get => this._line;
			set => this._line = value;
		}

		[JsonProperty("number")]
		public int Number
		{
			get => this._number;
			set => this._number = value;
		}
	}

	public class CepMessage
	{
		private string _type;
		private string _payload;

		[JsonProperty("type")]
		public string Type
		{
			get => this._type;
			set => this._type = value;
		}

		[JsonProperty("payload")]
		public string Payload
		{
			get => this._payload;
			set => this._payload = value;
		}
	}
}
