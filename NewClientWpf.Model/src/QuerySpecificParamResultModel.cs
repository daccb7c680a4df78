/*
 * Observable row for one queried parameter: numeric id, name, raw value, a description of that
 * value, and its unit.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class QuerySpecificParamResultModel : ObservableBase
    {
        int _ParamId;
        /// <summary>
        /// Set and base.Set reach the same inherited helper here, because this class declares no
        /// Set of its own.
        /// </summary>
        public int ParamId { get { return _ParamId; } set { base.Set(() => this.ParamId, ref this._ParamId, value); } }

        string _ParamName;

        public string ParamName { get { return _ParamName; } set { Set(() => this.ParamName, ref this._ParamName, value); } }

        string _ParamValue;

        public string ParamValue { get { return _ParamValue; } set { Set(() => this.ParamValue, ref this._ParamValue, value); } }

        string _ParamValueDes;

        public string ParamValueDes { get { return _ParamValueDes; } set { Set(() => this.ParamValueDes, ref this._ParamValueDes, value); } }

        string _ParamUnit;

        public string ParamUnit { get { return _ParamUnit; } set { Set(() => this.ParamUnit, ref this._ParamUnit, value); } }
    }
}
