using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A client log entry published to the log view: a text and, for a failure, the exception.
    /// </summary>
    public class ClientLog
    {
        public string Content { get; set; }
        public Exception ExceptionInfo { get; set; }
    }
}
