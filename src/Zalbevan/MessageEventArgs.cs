namespace Zalbevan
{
    using System;

    /// <summary>
    /// Holds information about message sent between the plugin and AdobeSDK Panel
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(String message)
        {
            this.Message = message;
        }

        #region props

        public String Message { get; }

        #endregion props
    }
}
