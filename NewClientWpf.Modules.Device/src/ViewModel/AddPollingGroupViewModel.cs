/*
 * View model for a dialog that adds a polling group: the confirm command checks the name and
 * interval, then publishes the model through the event aggregator and asks the dialog to close.
 * Existing groups are loaded once at construction and used for the duplicate-name check.
 */
using NewClientWpf.Model;
using NewClientWpf.Apis;
using NewClientWpf.Util;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Infrastructure;
using Prism.Events;
using Prism.Commands;
using CommonServiceLocator;
using System.Collections.ObjectModel;
using System.Linq;
using System;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class AddPollingGroupViewModel: ObservableBase
    {
        private IEventAggregator _eventAggregator;
        private ObservableCollection<PollingGroupModel> _pollingGroups;
        private string _errText;

        public AddPollingGroupViewModel()
        {
            Init();
        }

        private void Init()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Model = new PollingGroupModel();
            _pollingGroups = SettingManager.GetPollingGroupByUserName(UserHelper.Instance.CurrentUser.UserName);
            InitCmd();
            // Defaults to "20", the lowest interval the confirm command accepts.
            Model.TimeInterval = "20";
        }

        private void InitCmd()
        {
            SureCommand = new DelegateCommand(() =>
            {
                if (string.IsNullOrEmpty(Model.Name))
                {
                    ErrText = ResourceHelper.FindKey("PollingAddNameEmpty");
                    return;
                }
                // string.Equals is ordinal and case-sensitive, so "Group" and "group" count as
                // different names.
                if (_pollingGroups != null && _pollingGroups.Any(p => p.Name.Equals(Model.Name)))
                {
                    ErrText = ResourceHelper.FindKey("PollingAddNameExisted");
                    return;
                }
                int interval = -1;
                // If parsing fails, TryParse sets interval to 0, so text like "abc" fails the
                // range check; "300" passes and "301" fails.
                int.TryParse(Model.TimeInterval, out interval);
                if (interval < 20 || interval > 300)
                {
                    ErrText = ResourceHelper.FindKey("PollingAddTimeError");
                    return;
                }
                ErrText = "";
                // For example, name "A" and interval "30" give "A (30 sec)".
                Model.Text = Model.Name + " (" + Model.TimeInterval + " sec)";
                Model.Icon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Common/root.bmp";
                _eventAggregator.GetEvent<AddPollingGroupEvent>().Publish(Model);
                // The close event is published after the add event.
                _eventAggregator.GetEvent<CloseAddPollingGroupEvent>().Publish(0);
            });

            CloseCommand = new DelegateCommand(() =>
            {
                // Closes without publishing the add event.
                _eventAggregator.GetEvent<CloseAddPollingGroupEvent>().Publish(0);
            });
        }

        public PollingGroupModel Model { get; set; }

        public string ErrText
        {
            get { return _errText; }
            set { Set(() => ErrText, ref _errText, value); }
        }

        public DelegateCommand SureCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }
    }
}
