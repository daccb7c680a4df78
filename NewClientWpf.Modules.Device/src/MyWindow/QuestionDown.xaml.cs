using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.ViewModel.Jt808;
using NewClientWpf.PubStubEvents;
using Prism.Events;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// A question with up to four answers sent to the checked vehicles; the view model's cancel
    /// closes the window through CloseJt808QuestionDownWindowEvent.
    /// </summary>
    public partial class QuestionDown : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        public QuestionDown(string plateNo)
        {
            InitializeComponent();
            DataContext = new QuestionDownViewModel(plateNo);
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseJt808QuestionDownWindowEvent>().Subscribe(OnCloseWindow, ThreadOption.UIThread);
            Closed += (s, e) => _eventAggregator.GetEvent<CloseJt808QuestionDownWindowEvent>().Unsubscribe(OnCloseWindow);
        }

        private void OnCloseWindow(string obj)
        {
            Close();
        }
    }
}
