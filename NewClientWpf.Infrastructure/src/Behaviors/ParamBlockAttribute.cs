using System;

namespace NewClientWpf.Infrastructure.Behaviors
{
    /// <summary>
    /// Names the "[Block]" section of the device parameter text that a parameter property is read
    /// from and written to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ParamBlockAttribute : Attribute
    {
        public ParamBlockAttribute(string paramBlock)
        {
            ParamBlock = paramBlock;
        }

        public string ParamBlock { get; }
    }
}
