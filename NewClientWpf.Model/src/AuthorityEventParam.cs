using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks for the account check window: its title, and the callback that gets the password
    /// entered and tells whether it was accepted.
    /// </summary>
    public class AuthorityEventParam
    {
        public string WindowTitle { get; set; }
        public bool FromVideo { get; set; }
        public Func<string,bool> Callback { get; set; }
    }
}
