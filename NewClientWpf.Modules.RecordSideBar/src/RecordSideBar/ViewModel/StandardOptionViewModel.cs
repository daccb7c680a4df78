using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NewClientWpf.Infrastructure;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    /// <summary>
    /// The JT/T 1078 search options: resource type, stream type, storage type and the alarm types.
    /// Each group is a set of radio choices, the first one (all) by default. ConfirmCommand takes
    /// the checked alarm rows into LsSlectAlermType (their bit numbers) and hands this model to
    /// OnConfirm.
    /// </summary>
    public class StandardOptionViewModel : ObservableBase
    {
        /// <summary>The 64 bits of the alarm flag that the search and the FTP task carry.</summary>
        public const int AlarmBitCount = 64;

        public Action<StandardOptionViewModel> OnConfirm;

        public StandardOptionViewModel(IEventAggregator eventAggregator)
        {
            lsStandOption = new ObservableCollection<StandardOptionModel>();
            for (int i = 0; i < AlarmBitCount; i++)
            {
                lsStandOption.Add(new StandardOptionModel { ID = i.ToString() });
            }
            LsSlectAlermType = new List<int>();
            ConfirmCommand = new DelegateCommand(Confirm);
        }

        public ObservableCollection<StandardOptionModel> lsStandOption { get; private set; }

        /// <summary>The alarm bits checked at the last confirm.</summary>
        public List<int> LsSlectAlermType { get; private set; }

        public DelegateCommand ConfirmCommand { get; private set; }

        private bool _checkAll;
        /// <summary>Checks or clears every alarm row.</summary>
        public bool CheckAll
        {
            get { return _checkAll; }
            set
            {
                Set(() => CheckAll, ref _checkAll, value);
                foreach (var item in lsStandOption)
                {
                    item.IsChecked = value;
                }
            }
        }

        private bool _audioVideoChecked = true;
        public bool AudioVideo_Checked { get { return _audioVideoChecked; } set { Set(() => AudioVideo_Checked, ref _audioVideoChecked, value); } }

        private bool _audioChecked;
        public bool Audio_Checked { get { return _audioChecked; } set { Set(() => Audio_Checked, ref _audioChecked, value); } }

        private bool _videoChecked;
        public bool Video_Checked { get { return _videoChecked; } set { Set(() => Video_Checked, ref _videoChecked, value); } }

        private bool _videoAudioVideoChecked;
        public bool Video_AudioVideo_Checked { get { return _videoAudioVideoChecked; } set { Set(() => Video_AudioVideo_Checked, ref _videoAudioVideoChecked, value); } }

        private bool _allBitStreamChecked = true;
        public bool AllBitStream_Checked { get { return _allBitStreamChecked; } set { Set(() => AllBitStream_Checked, ref _allBitStreamChecked, value); } }

        private bool _mainStreamChecked;
        public bool MainStream_Checked { get { return _mainStreamChecked; } set { Set(() => MainStream_Checked, ref _mainStreamChecked, value); } }

        private bool _substreamChecked;
        public bool Substream_Checked { get { return _substreamChecked; } set { Set(() => Substream_Checked, ref _substreamChecked, value); } }

        private bool _allStorageChecked = true;
        public bool AllStorage_Checked { get { return _allStorageChecked; } set { Set(() => AllStorage_Checked, ref _allStorageChecked, value); } }

        private bool _mainMemoryChecked;
        public bool MainMemory_Checked { get { return _mainMemoryChecked; } set { Set(() => MainMemory_Checked, ref _mainMemoryChecked, value); } }

        private bool _disasterMemoryChecked;
        public bool DisasterMemory_Checked { get { return _disasterMemoryChecked; } set { Set(() => DisasterMemory_Checked, ref _disasterMemoryChecked, value); } }

        private void Confirm()
        {
            LsSlectAlermType = lsStandOption.Where(x => x.IsChecked).Select(x => Convert.ToInt32(x.ID)).ToList();
            OnConfirm?.Invoke(this);
        }
    }
}
