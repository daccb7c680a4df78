using System;

namespace MIVOMEX.Framework.CommonStructs
{
    public static class ConstDef
    {
        /// <summary>
        /// The time the server sends for a time that is not set (1970-01-01).
        /// </summary>
        public static readonly DateTime INVALID_TIME = new DateTime(1970, 1, 1);
    }
}
