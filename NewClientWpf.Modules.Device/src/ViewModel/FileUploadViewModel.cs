/*
 * Collects the parameters of a face photo library update (version, download address, protocol,
 * control flag, file length) along with the devices checked in a vehicle tree. It sends them as
 * one updateFacePhotoLibrary request over the JT808 service. The constructor builds the tree with
 * check boxes and the given device preselected. InitCmd then wires SureCommand, which validates
 * the input, builds the FileUploadModel and shows either the device reply or a send-failure tip.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Modules.Device.ViewModel {
    public class FileUploadViewModel : Infrastructure.ObservableBase {
        private readonly IEventAggregator _eventAggregator;
        public VehicleTreeViewModel VehicleTreeVm { get; private set; }

        private string _version;
        public string Version { get => _version; set => Set(() => Version, ref _version, value); }

        private int _ControlFlag;
        public int ControlFlag { get => _ControlFlag; set => Set(() => ControlFlag, ref _ControlFlag, value); }

        private int _DownProtocal;
        public int DownProtocal { get => _DownProtocal; set => Set(() => DownProtocal, ref _DownProtocal, value); }

        private string _DownAddress;
        public string DownAddress { get => _DownAddress; set => Set(() => DownAddress, ref _DownAddress, value); }

        private int _Filelen;
        public int Filelen { get => _Filelen; set => Set(() => Filelen, ref _Filelen, value); }
        private IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        /// <summary>
        /// devId becomes the tree's default selection, and channel nodes are not shown, so only
        /// devices can be checked.
        /// </summary>
        public FileUploadViewModel(string devId) {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            VehicleTreeVm = new VehicleTreeViewModel() { IsSupportCheck = true, ShowChannels = false, SelectNodeChangedCommand = new DelegateCommand<DeviceNode>(OnSelectNode) };
            VehicleTreeVm.DefSelectDev = devId;
            InitCmd();
        }

        private void OnSelectNode(DeviceNode node) {
            if (node == null) { return; }
            int nodeType = node.NodeType;//节点类型
            switch (nodeType) {
                case DeviceNodeType.Device:
                {
                }
                break;
            }
        }

        private void InitCmd() {
            // Checks run in the order Version, DownAddress, then tree selection, and the first
            // failure shows its message and stops. The first two failures appear as error popups
            // and the third as a tip.
            SureCommand = new DelegateCommand(() =>
            {
                if (string.IsNullOrEmpty(Version)) {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel() { WindowType = PopupWindowType.Error, Vm = new SimplePopupDialogViewModel() { Message = ResourceHelper.FindKey("OffUpNumEmpty") } });
                    return;
                }
                if (string.IsNullOrEmpty(DownAddress)) {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel() { WindowType = PopupWindowType.Error, Vm = new SimplePopupDialogViewModel() { Message = ResourceHelper.FindKey("OffUpFileEmpty") } });
                    return;
                }
                if (VehicleTreeVm.SelectedNodes == null || VehicleTreeVm.SelectedNodes.Count == 0) {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Ftp_UnselectedTerminal") });
                    return;
                }
                // Copies the bound values unchanged; Filelen, DownProtocal and ControlFlag stay 0
                // if the view never set them.
                FileUploadModel settingModel = new FileUploadModel();
                settingModel.Cmd = "updateFacePhotoLibrary";
                settingModel.filelen = Filelen;
                settingModel.downAddress = DownAddress;
                settingModel.downProtoca = DownProtocal;
                settingModel.controlFlag = ControlFlag;
                settingModel.version = Version;
                List<string> lsDevId = new List<string>();
                // Drops duplicate node ids while keeping first-seen order, so checked nodes A, B,
                // A produce the list "A,B".
                foreach (var item in VehicleTreeVm.SelectedNodes) {
                    if (!lsDevId.Contains(item.NodeId)) {
                        lsDevId.Add(item.NodeId);
                    }
                }
                string devIdnos = string.Join(",", lsDevId.ToArray());
                settingModel.devIdnos = devIdnos;
                // The first callback receives the reply as JSON text, deserializes it and shows
                // its message field; the second callback shows the localized send-failure text.
                jt808.WebSocketRequest<FileUploadModel>(settingModel, (data) => {
                    TelCallbackModelResultModel result = JsonConvert.DeserializeObject<TelCallbackModelResultModel>(data);
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = result.message });
                }, () => {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Jt808_PopUp_SendFail") });
                }, 30000);
            });
        }

        /// <summary>
        /// 点击浏览
        /// </summary>
        public DelegateCommand BrowseCommand { get; set; }
        public DelegateCommand SureCommand { get; set; }
        public DelegateCommand LoadcCommand { get; set; }
    }
}
