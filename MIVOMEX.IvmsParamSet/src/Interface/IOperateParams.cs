namespace MIVOMEX.ParamSet.Interface
{
    /// <summary>
    /// A parameter model reads its values from the device parameter text and writes them back.
    /// </summary>
    public interface IOperateParams
    {
        void LoadParams(string cfgStr);

        /// <summary>
        /// Returns the "[Block]" sections to send. Unless saveAllParams is set, only changed keys
        /// are written.
        /// </summary>
        string FormatParams(bool saveToMulti = false, bool saveAllParams = false);

        bool IsDataChanged();
    }
}
