using MIVOMEX.ParamSet.Interface;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Parameter page whose model does all the reading, writing and change tracking itself.
    /// </summary>
    public class ParamPageViewModel<TModel> : ParamBaseViewModel where TModel : IOperateParams, new()
    {
        public ParamPageViewModel()
        {
            CurrentData = new TModel();
        }

        public TModel CurrentData { get; }

        public override void LoadParams(string cfgStr)
        {
            CurrentData.LoadParams(cfgStr);
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData.FormatParams(saveToMulti, saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
