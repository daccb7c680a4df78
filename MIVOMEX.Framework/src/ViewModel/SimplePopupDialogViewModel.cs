using System.Windows.Input;
using MIVOMEX.Framework.Model;

namespace MIVOMEX.Framework.ViewModel
{
    /// <summary>
    /// A title and message with the commands that the confirm and cancel buttons run.
    /// </summary>
    public class SimplePopupDialogViewModel : ObservableBase
    {
        private string _title;
        private string _message;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        public ICommand ConfirmCommand { get; set; }

        public ICommand CancelCommand { get; set; }
    }
}
