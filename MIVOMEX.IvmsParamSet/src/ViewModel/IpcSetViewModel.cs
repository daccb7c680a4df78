/*
 * Manages the IP camera list for a device's parameter page. LoadParams runs only once per
 * instance: it lets the model parse the configuration string, sorts the model's cameras into valid
 * and invalid collections by their status string, and builds the channel options offered for
 * searched cameras. Commands add a searched camera into a channel, open the add-camera window with
 * the free (invalid) entries, or release a camera. Releasing a camera returns its channel to the
 * search channel list and rebuilds the options. Saving and change detection are forwarded to the
 * model.
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace MIVOMEX.ParamSet.ViewModel
{
    public class IpcSetViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// This is set on the first LoadParams call, and later calls return at once, so the valid
        /// and invalid collections are not filled twice.
        /// </summary>
        private bool _hasLoaded;
        private readonly IEventAggregator _eventAggregator;
        private bool _ShowSearch;
        public IpcSetViewModel()
        {

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            CurrentData = new IpcSetModel();
            ValidIpcs = new ObservableCollection<IpcCameraModel>();
            InvalidIpcs = new ObservableCollection<IpcCameraModel>();
            ChannelDataSource = new List<KeyValueModel>();
            CurrentIpc = new IpcCameraModel();
            InitCommand();
            InitDataSource();
            Subscribe();
        }

        public IpcSetModel CurrentData { get; }

        public List<KeyValueModel> ProtocolTypeDataSource { get; private set; }

        public List<KeyValueModel> IpcStatusDataSource { get; private set; }

        public List<KeyValueModel> ChannelDataSource { get; private set; }

        public bool ShowSearch
        {
            get { return _ShowSearch; }
            set { Set(() => ShowSearch, ref _ShowSearch, value); }
        }

        public ObservableCollection<IpcCameraModel> ValidIpcs { get; private set; }

        public ObservableCollection<IpcCameraModel> InvalidIpcs { get; private set; }

        public ObservableCollection<IpcCameraModel> SearchIpcs { get; private set; }
        public IpcCameraModel CurrentIpc { get; set; }



        public ICommand AddIpcCommand { get; private set; }

        public ICommand AddSearchIpcCommand { get; private set; }

        public ICommand DeleteIpcCommand { get; private set; }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<AddNewIpcEvent>().Subscribe(OnReceivedAddNewIpc, ThreadOption.UIThread);
        }

        private void OnReceivedAddNewIpc(IpcCameraModel newIpc)
        {
        }

        private void InitDataSource()
        {
            ProtocolTypeDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("IpcSetProtocolTypeOnvif"), Value = "1"},
                new KeyValueModel(){Name = ResourceHelper.FindKey("IpcSetProtocolTypeUndefined"), Value = "0"}
            };

            IpcStatusDataSource = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("Valid"), Value = ((int)StructIpcInfoStatus.CONSTSTATUS_IPCCAMERA).ToString()},
                new KeyValueModel(){Name = ResourceHelper.FindKey("InValid"), Value = ((int)StructIpcInfoStatus.CONSTSTATUS_EMPTY).ToString()}
            };
        }

        private void InitCommand()
        {
            AddIpcCommand = new DelegateCommand(OnAddIpc);
            AddSearchIpcCommand = new DelegateCommand<IpcCameraModel>(OnAddSearchIpc);
            DeleteIpcCommand = new DelegateCommand<IpcCameraModel>(OnDeleteIpc);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel { Message = message });
        }


        /// <summary>
        /// Channel.Value is 1-based while LocalChn is 0-based, so channel "3" matches an existing
        /// camera whose LocalChn is "2". A match is reactivated in place with the searched address
        /// and port; otherwise a clone is added. Both values go through Convert.ToInt32, which
        /// throws on non-numeric text.
        /// </summary>
        private void OnAddSearchIpc(IpcCameraModel ipc)
        {
            var existIpc = CurrentData.Ipcs
                .FirstOrDefault(x => Convert.ToInt32(x.LocalChn) == Convert.ToInt32(ipc.Channel.Value) - 1);
            if (existIpc != null)
            {
                existIpc.IpcInvaild = ((int)StructIpcInfoStatus.CONSTSTATUS_IPCCAMERA).ToString();
                existIpc.DeviceIP = ipc.DeviceIP;
                existIpc.NetDevPort = ipc.NetDevPort;
                existIpc.RowVisual = true;
                return;
            }
            // For channel "3" and localNum 4, the clone gets IpcIndex 3, LocalChn "2" and
            // LocalChnName "CH7".
            var newIpc=(IpcCameraModel)ipc.Clone();
            var channelValue = Convert.ToInt32(ipc.Channel.Value);
            newIpc.IpcIndex =Convert.ToInt32(ipc.Channel.Value);
            newIpc.LocalChnName = $"CH{channelValue + newIpc.localNum}";
            newIpc.LocalChn = (channelValue - 1).ToString();
            newIpc.IpcInvaild = ((int)StructIpcInfoStatus.CONSTSTATUS_IPCCAMERA).ToString();
            newIpc.RowVisual = true;
            newIpc.UserName = string.Empty;
            CurrentData.Ipcs.Add(newIpc);
            newIpc.UserName = "admin"; ;
        }

        /// <summary>
        /// No invalid entry means every slot is in use, so a tip is shown instead of the window.
        /// Otherwise the window receives a new list copied from InvalidIpcs.
        /// </summary>
        private void OnAddIpc()
        {
            if (InvalidIpcs.Count == 0)
            {
                ShowTip(ResourceHelper.FindKey("TooManyIpcs"));
                return;
            }
            _eventAggregator.GetEvent<ShowAddIpcWindowEvent>().Publish(InvalidIpcs.ToList());
        }

        /// <summary>
        /// Releasing a camera marks it empty and hides its row rather than removing it from the
        /// model.
        /// </summary>
        private void OnDeleteIpc(IpcCameraModel ipc)
        {
            if (ipc == null)
            {
                return;
            }
            ipc.IpcInvaild = ((int)StructIpcInfoStatus.CONSTSTATUS_EMPTY).ToString();
            ipc.RowVisual = false;

            // InitChnCombox reads localNum from the first search entry, so the released camera is
            // added when the search list is empty.
            if (CurrentData.SearchIpcs.Count==0)
            {
                CurrentData.SearchIpcs.Add(ipc);
            }
            // Each channel is kept only once in the search channel list.
            if (!CurrentData.LsSearchChannel.Contains(ipc.IpcIndex))
            {
                CurrentData.LsSearchChannel.Add(ipc.IpcIndex);
            }
            InitChnCombox();
        }

        public override void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
           
            CurrentData?.LoadParams(cfgStr);
            // ShowSearch only turns true here and stays false when the key is absent.
            if (cfgStr.Contains("SearchIpcNum"))
            {
                ShowSearch = true;
            }

            // Iterates a copy of the list, and any status other than the valid one lands in
            // InvalidIpcs.
            CurrentData?.Ipcs.ToList().ForEach(ipc =>
            {
                if (ipc.IpcInvaild == ((int)StructIpcInfoStatus.CONSTSTATUS_IPCCAMERA).ToString())
                {
                    ValidIpcs.Add(ipc);
                }
                else
                {
                    InvalidIpcs.Add(ipc);
                }
            });
           
            InitChnCombox();
            // Every search entry starts on the first channel option, or keeps its current channel
            // when there are no options.
            foreach (var item in CurrentData.SearchIpcs)
            {
                if (ChannelDataSource.Count > 0)
                {
                    item.Channel = ChannelDataSource[0];
                }
            }
        }

        /// <summary>
        /// Rebuilds the options from LsSearchChannel in its order. Value is the channel number, and
        /// Name adds the first search entry's localNum, so channel 2 with localNum 4 shows as
        /// "CH6". SearchIpcs must hold an entry whenever LsSearchChannel is non-empty.
        /// </summary>
        private void InitChnCombox()
        {
            ChannelDataSource.Clear();
            for (int i = 0; i < CurrentData.LsSearchChannel.Count; i++)
            {
               
                    ChannelDataSource.Add(new KeyValueModel()
                    {
                        Name = $"CH{CurrentData.LsSearchChannel[i] + CurrentData.SearchIpcs[0].localNum}",
                        Value = CurrentData.LsSearchChannel[i].ToString()
                    });
                
            }
            
        }
        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            return CurrentData?.FormatParams(saveAllParams);
        }

        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
