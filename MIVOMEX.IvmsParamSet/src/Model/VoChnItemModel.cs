/*
 * Represents one video output channel mapping. FormatParams emits two pairs keyed by Chn.
 * LoadParams reads nothing from its text: its first call only marks the item loaded and clears
 * IsChanged, and later calls return at once.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System.Xml;

namespace MIVOMEX.ParamSet.Model
{
    public class VoChnItemModel : ModelBase, IOperateParams
    {
        private int _chn;

        private string _chnName;

        private bool _hasLoaded;

        private string _prevCfgStr;

        private int _viChnMap;

        private int _voChn;

        public string ChnName
        {
            get { return _chnName; }
            set { Set(() => ChnName, ref _chnName, value); }
        }

        public int Chn
        {
            get { return _chn; }
            set { Set(() => Chn, ref _chn, value); }
        }

        public int VoChn
        {
            get { return _voChn; }
            set { RaisePropertyChanged(() => VoChn, ref _voChn, value); }
        }

        public int ViChnMap
        {
            get { return _viChnMap; }
            set { RaisePropertyChanged(() => ViChnMap, ref _viChnMap, value); }
        }

        public void LoadParams(XmlNode doc)
        {
        }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            else
            {
                _hasLoaded = true;
            }

            IsChanged = false;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            // With Chn 1, VoChn 3 and ViChnMap 5 this gives "VoChn1Number = 3,ViChn1MapNumber =
            // 5,", trailing comma included, whatever the flag arguments are.
            return $"VoChn{Chn}Number = {VoChn},ViChn{Chn}MapNumber = {ViChnMap},";
        }
    }
}
