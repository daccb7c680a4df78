using System;

namespace MIVOMEX.ParamSet.CommonStructs
{
    /// <summary>
    /// Names the "[Block]" section of the device parameter text that a model, or one of its
    /// properties, is read from and written to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class ParamBlockAttribute : Attribute
    {
        public ParamBlockAttribute(string paramBlock)
        {
            ParamBlock = paramBlock;
        }

        /// <summary>
        /// Section name without the brackets.
        /// </summary>
        public string ParamBlock { get; }
    }
}
