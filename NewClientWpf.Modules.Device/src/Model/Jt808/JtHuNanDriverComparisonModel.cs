/*
 * Holds four integer settings as bindable properties, each kept in its own private field and
 * written only through the base class's Set helper. There is no constructor, so every value starts
 * at 0 until a caller assigns it, and nothing here checks ranges or relations between the values.
 */
namespace NewClientWpf.Modules.Device.Model.Jt808
{
    public class JtHuNanDriverComparisonModel : NewClientWpf.Infrastructure.ObservableBase
    {
        private int _audioPlayResultEnable;

        private int _dsmSimilarDegreeThreshold;

        private int _offlineSwitch;

        private int _teleSimilarDegreeThreshold;

        public int OfflineSwitch
        {
            get
            {
                return this._offlineSwitch;
            }
            set
            {
                // The property is passed as an expression rather than a string, so the name the
                // helper receives follows the property through renames; every setter in these
                // models passes false as the last argument.
                base.Set<int>(() => this.OfflineSwitch, ref this._offlineSwitch, value, false);
            }
        }

        public int DsmSimilarDegreeThreshold
        {
            get
            {
                return this._dsmSimilarDegreeThreshold;
            }
            set
            {
                base.Set<int>(() => this.DsmSimilarDegreeThreshold, ref this._dsmSimilarDegreeThreshold, value, false);
            }
        }

        public int TeleSimilarDegreeThreshold
        {
            get
            {
                return this._teleSimilarDegreeThreshold;
            }
            set
            {
                base.Set<int>(() => this.TeleSimilarDegreeThreshold, ref this._teleSimilarDegreeThreshold, value, false);
            }
        }

        public int AudioPlayResultEnable
        {
            get
            {
                return this._audioPlayResultEnable;
            }
            set
            {
                base.Set<int>(() => this.AudioPlayResultEnable, ref this._audioPlayResultEnable, value, false);
            }
        }
    }
}
