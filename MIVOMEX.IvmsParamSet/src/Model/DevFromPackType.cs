namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Type code of a network device attached to the terminal.
    /// </summary>
    public enum DevFromPackType
    {
        /// <summary>
        /// People counter.
        /// </summary>
        NetworkDevType01 = 1
    }
}
