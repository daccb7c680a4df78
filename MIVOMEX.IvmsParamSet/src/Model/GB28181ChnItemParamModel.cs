/*
 * Holds one channel's GUID and turns it into a single "Chn{index}GUID = {guid}," entry. LoadParams
 * only stores a non-empty config string and does not parse it, so DevChnGuid and ChIndex must be
 * set by the caller before FormatParams.
 */
using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// GB28181 通道参数
    /// </summary>
    public class GB28181ChnItemParamModel : ModelBase, IOperateParams
    {
        private bool _hasLoaded;
        private string _prevCfgStr;
        public int ChIndex { get; set; }
        public string ChName { get; set; }

        private string _devChnGuid;
        public string DevChnGuid
        {
            get { return _devChnGuid; }
            set { RaisePropertyChanged(() => DevChnGuid, ref _devChnGuid, value); }
        }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded) { return; }
            if (string.IsNullOrEmpty(cfgStr)) { return; }
            _prevCfgStr = cfgStr;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            string ipcGuidKey = string.Format("Chn{0}GUID", ChIndex);
            // With ChIndex 3 and DevChnGuid "abc" this yields "Chn3GUID = abc,", ending with a
            // comma; a null GUID gives "Chn3GUID = ,".
            return string.Format("{0} = {1},",ipcGuidKey, DevChnGuid);
        }
    }
}
