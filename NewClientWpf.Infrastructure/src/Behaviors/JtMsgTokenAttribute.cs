using System;

namespace NewClientWpf.Infrastructure.Behaviors
{
    /// <summary>
    /// Marks a method of the net service as the handler of the server messages of type MsgType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class JtMsgTokenAttribute : Attribute
    {
        public string MsgType { get; set; }
    }
}
