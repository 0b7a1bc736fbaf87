using System;

namespace Csrs.Stage2.Common
{
    /// <summary>
    /// Carries a message text, plus a reply that a handler may fill in.
    /// </summary>
    public class MessageEventArgs : System.EventArgs
    {
        #region Constructors

        public MessageEventArgs(string request)
        {
            Message = request;
            // Reply starts empty, so a caller reading it after raising the event never gets null
            // when no handler answered.
            Reply = string.Empty;
        }

        #endregion

        #region Properties

        public string Message { get; private set; }

        public string MessageText => Message;
        public string Data => Message;
        public string Messages => Message;
        // implemented to add reply ability after event has raised
        public string Reply { get; set; }

        #endregion
    
        /// <summary>The message (the form the hull girder targets screen reads).</summary>
        public string GetValue() => Message;
}
}
