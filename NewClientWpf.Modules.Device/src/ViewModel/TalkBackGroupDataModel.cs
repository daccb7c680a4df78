using System.Collections.ObjectModel;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// A talk-back group of the intercom list, or a vehicle in it (DevID set): its text and icon,
    /// the check that picks the vehicles to talk with, and the talking state shown beside it.
    /// </summary>
    public class TalkBackGroupDataModel : ObservableBase
    {
        public int GroupId { get; set; }
        public string DevID { get; set; }

        private string _name;
        public string Name { get => _name; set => Set(() => Name, ref _name, value); }
        private string _text;
        public string Text { get => _text; set => Set(() => Text, ref _text, value); }
        private string _groupText;
        public string GroupText { get => _groupText; set => Set(() => GroupText, ref _groupText, value); }
        private string _icon;
        public string Icon { get => _icon; set => Set(() => Icon, ref _icon, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
        private bool _isTalking;
        public bool IsTalking { get => _isTalking; set => Set(() => IsTalking, ref _isTalking, value); }
        private string _talkBackDes;
        public string TalkBackDes { get => _talkBackDes; set => Set(() => TalkBackDes, ref _talkBackDes, value); }
        private ObservableCollection<TalkBackGroupDataModel> _childs = new ObservableCollection<TalkBackGroupDataModel>();
        public ObservableCollection<TalkBackGroupDataModel> Childs { get => _childs; set => Set(() => Childs, ref _childs, value); }
    }
}
