namespace Zalbevan
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Represents a command sent from the plugin to the Adobe CEP extension.
    /// </summary>
    public class CepCommand
    {
        /// <summary>
        /// Gets or sets the name of the command for which to respond to.
        /// </summary>
        [JsonProperty("name")]
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the array of values by which to increment the current value of the control.
        /// </summary>
        [JsonProperty("incrementValues")]
        public Double[] IncrementValues { get; set; }

        /// <summary>
        /// Gets or sets the optional arguments for processing the command.
        /// </summary>
        [JsonProperty("args")]
        public String[] Args { get; set; }
    }
}
