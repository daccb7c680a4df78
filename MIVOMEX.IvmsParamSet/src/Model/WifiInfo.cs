/*
 * A bindable record of one Wi-Fi network, carrying an SSID, a combined SSID-and-signal text, and
 * integer encryption and authentication modes. Every setter goes through RaisePropertyChanged from
 * ModelBase, and nothing in the type parses or formats device text.
 */
namespace MIVOMEX.ParamSet.Model
{
    public class WifiInfo : ModelBase
    {
        private string _SSID;
        public string SSID
        {
            get { return _SSID; }
            set
            {
                RaisePropertyChanged(() => SSID, ref _SSID, value);
            }
        }

        private string _SSIDAndSignal;
        public string SSIDAndSignal
        {
            get { return _SSIDAndSignal; }
            set { RaisePropertyChanged(() => SSIDAndSignal, ref _SSIDAndSignal, value); }
        }

        private int _EncryptMode;
        public int EncryptMode
        {
            get { return _EncryptMode; }
            set { RaisePropertyChanged(() => EncryptMode, ref _EncryptMode, value); }
        }

        private int _AuthMode;
        public int AuthMode
        {
            get { return _AuthMode; }
            set { RaisePropertyChanged(() => AuthMode, ref _AuthMode, value); }
        }


    }
}
