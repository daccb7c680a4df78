using MIVOMEX.Framework.Model;

namespace MIVOMEX.Framework.ViewModel
{
    /// <summary>
    /// What a tip window shows.
    /// </summary>
    public class TipWindowViewModel : ObservableBase
    {
        private string _message;

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }
    }
}
