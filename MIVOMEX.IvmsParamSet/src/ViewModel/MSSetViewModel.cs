using MIVOMEX.ParamSet.Model;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Platform settings page ("[MSSet]"); saving to several devices leaves it out.
    /// </summary>
    public class MSSetViewModel : ParamPageViewModel<MSSetModel>
    {
    }
}
