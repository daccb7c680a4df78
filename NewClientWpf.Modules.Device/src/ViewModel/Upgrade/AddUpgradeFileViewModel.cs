/*
 * Backs a dialog that picks an offline-upgrade file, infers its module type and version number
 * from the file name, and sends it for one device. BrowseCommand opens a file dialog and passes
 * the path to CheckModule, which sets SelectModel and VersionNum. SureCommand validates these
 * values and packs the name, the numeric type and a comma-joined name and version into the
 * fixed-size byte arrays of a GPSFile2SvrMD5Ex_S. It then calls UpgradeBLL's OfflineUpgradeUp.
 * Results come back through AddUpgradeFileEvent: a failure or completion re-enables confirmation,
 * and completion also publishes list-refresh and dialog-close events.
 */
using Prism.Events;
using Prism.Commands;

using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Util;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.PubStubEvents;
using System.IO;
using System.Windows.Forms;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Modules.Device.Events;


namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    public class AddUpgradeFileViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private OpenFileDialog ofd;

        /// <summary>
        /// Device id given to the constructor and passed unchanged to OfflineUpgradeUp by
        /// SureCommand.
        /// </summary>
        private string devId = string.Empty;

        /// <summary>
        /// Upgrade types offered in the dialog. Each Value is a file-type constant written as a
        /// string, which CheckModule matches and SureCommand parses back to an int.
        /// </summary>
        public List<KeyValueModel> LstModeuls { get; set; }

        private string _txtMsg;
        public string TxtMsg
        {
            get { return _txtMsg; }
            set { Set(() => TxtMsg, ref _txtMsg, value); }
        }
        private string _title;
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }
        private KeyValueModel _SelectModel = new KeyValueModel();
        public KeyValueModel SelectModel
        {
            get { return _SelectModel; }
            set { Set(() => SelectModel, ref _SelectModel, value); }
        }
        /// <summary>
        /// Blocks repeat submissions: it is cleared once an upload is committed and set again only
        /// when AddUpgradeFileEvent reports result code 1 or 2.
        /// </summary>
        private bool _enableSure;
        public bool EnableSure
        {
            get { return _enableSure; }
            set { Set(() => EnableSure, ref _enableSure, value); }
        }
        private string _versionName;
        public string VersionName
        {
            get { return _versionName; }
            set { Set(() => VersionName, ref _versionName, value); }
        }
        private string _versionNum;
        public string VersionNum
        {
            get { return _versionNum; }
            set { Set(() => VersionNum, ref _versionNum, value); }
        }
        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }
        #region Command

        public DelegateCommand BrowseCommand { get; set; }
        public DelegateCommand SureCommand { get; set; }
        public DelegateCommand LoadcCommand { get; set; }

        #endregion
        public AddUpgradeFileViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.devId = devId;
            Init();
        }

        /// <summary>
        /// Builds the type list and commands, enables confirmation and sets the starting title,
        /// then subscribes to upload results. The title is overwritten with the failure text if an
        /// upload fails.
        /// </summary>
        private void Init()
        {
            InitDataSource();
            InitCmd();
            EnableSure = true;

            Title = ResourceHelper.FindKey("OffListFileUp");
            Subscribe();
        }

        private void InitDataSource()
        {
            LstModeuls = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name=ResourceHelper.FindKey("OffUpMasterMode"), Value=ConstDef.GPS_OLF_TYPE_UPGRADE.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("OffUpMasterSingle"),Value=ConstDef.GPS_OLF_TYPE_UPGRADE_SCM.ToString()},
                new KeyValueModel(){Name="APK",Value=ConstDef.GPS_OLF_TYPE_UPGRADE_APK.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("OnlineUpgradeAnroid"), Value=ConstDef.GPS_OLF_TYPE_UPGRADE_ANDROID_SYSTEM.ToString()},
                new KeyValueModel(){Name=ResourceHelper.FindKey("OnlineUpgradeAIModul"), Value=ConstDef.GPS_OLF_TYPE_UPGRADE_AIMODULE.ToString()}
            };
            // The first entry is the default until CheckModule or the user picks another.
            SelectModel = LstModeuls[0];
            // The map-file type is appended only when OfflineUpgradeViewModel.IsChuanBiao is set.
            // CheckModule never selects it, so it can only be chosen by hand.
            if (OfflineUpgradeViewModel.IsChuanBiao)
            {
                LstModeuls.Add(new KeyValueModel() { Name = ResourceHelper.FindKey("OnlineUpgradeMapFile"), Value = ConstDef.GPS_OLF_TYPE_UPGRADE_MAPFILE.ToString() });
            }
        }

        /// <summary>
        /// Infers type and version from the file name, testing case-insensitively in this order:
        /// aimodule*.crc, dvr-*.crc, *.apk, *.bin. Any other file leaves SelectModel and VersionNum
        /// as they were. The .apk branch sets only the type, so a version from an earlier file can
        /// remain.
        /// </summary>
        private void CheckModule(string path)
        {
            var filename = Path.GetFileName(path);
            var ext = Path.GetExtension(path);
            if (filename.ToLower().StartsWith("aimodule") && ext.ToLower() == ".crc")
            {
                SelectModel = LstModeuls.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_AIMODULE.ToString());
                // The version comes from the fields after the underscores. For example,
                // aimodule_x_V1_02.crc has four parts and gives V1_02, aimodule_x_V1.crc gives V1,
                // and aimodule_V1.crc gives V1. Any other part count keeps the previous
                // VersionNum.
                var arr = filename.Split('_');
                if (arr.Length == 4)
                {
                    VersionNum = arr[2] + "_" + arr[3].Replace(".crc", "");
                }
                else if (arr.Length == 3)
                {
                    VersionNum = arr[2].Replace(".crc", "");
                }
                else if (arr.Length == 2)
                {
                    VersionNum = arr[1].Replace(".crc", "");
                }

            }
            else if (filename.ToLower().StartsWith("dvr-") && ext.ToLower() == ".crc")
            {
                SelectModel = LstModeuls.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE.ToString());
                // The last hyphen-separated part without .crc is the version, so dvr-abc-V2.crc
                // gives V2. Because the name starts with dvr-, the split always yields at least
                // two parts.
                var arr = filename.Split('-');
                if (arr.Length > 1)
                {
                    VersionNum = arr[arr.Length - 1].Replace(".crc", string.Empty);
                }

            }
            else if (ext.ToLower() == ".apk")
            {
                SelectModel = LstModeuls.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_APK.ToString());
            }
            else if (ext.ToLower() == ".bin")
            {
                SelectModel = LstModeuls.Find(x => x.Value == ConstDef.GPS_OLF_TYPE_UPGRADE_SCM.ToString());
                // The version is the text between the last hyphen and the next underscore, so
                // mcu-V3_20.bin gives V3. A last part with no underscore sets an empty version,
                // and a name with no hyphen keeps the previous one.
                var arr = filename.Split('-');
                if (arr.Length > 1)
                {
                    var nameArr = arr[arr.Length - 1].Split('_');
                    VersionNum = nameArr.Length > 1 ? nameArr[0] : string.Empty;
                }
            }
        }

        private void InitCmd()
        {
            BrowseCommand = new DelegateCommand(() =>
            {
                // Creates a new single-file dialog each time. Cancelling leaves the path, name and
                // version untouched, but the message line is cleared either way.
                ofd = new OpenFileDialog();
                ofd.Filter = ResourceHelper.FindKey("OffUpAllFile") + "(*.*)|*.*";
                ofd.Title = ResourceHelper.FindKey("OffUpSelUpFile");
                ofd.CheckPathExists = true;
                ofd.ValidateNames = true;
                ofd.Multiselect = false;
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FilePath = ofd.FileName;
                    // VersionName gets the bare file name, which SureCommand places before the
                    // version number in the parameter string.
                    VersionName = ofd.SafeFileName;
                    CheckModule(FilePath);
                }
                TxtMsg = string.Empty;
            });
            SureCommand = new DelegateCommand(() =>
            {
                TxtMsg = string.Empty;
                // The checks run in order and stop at the first failure, showing its message:
                // empty version number, then empty path, then a file name longer than 64
                // characters.
                if (string.IsNullOrEmpty(VersionNum))
                {
                    TxtMsg = ResourceHelper.FindKey("OffUpNumEmpty");
                    return;
                }
                if (string.IsNullOrEmpty(FilePath))
                {
                    TxtMsg = ResourceHelper.FindKey("OffUpFileEmpty");
                    return;
                }

                // The file name is encoded with code page 936 for the 64-byte szFileName field.
                // The length test counts characters, and any encoded bytes past 64 are dropped by
                // the bounded copy below.
                Encoding des = Encoding.GetEncoding(936);
                byte[] path = des.GetBytes(FilePath);
                string fileNameStr = Path.GetFileName(FilePath);
                byte[] fileName = des.GetBytes(fileNameStr);
                if (fileNameStr.Length > 64)
                {
                    TxtMsg = ResourceHelper.FindKey("OffUpVisionLongLessThan64");
                    return;
                }

                // The parameter is the name and version joined by a comma, for example
                // dvr-abc-V2.crc,V2. Text longer than 116 characters is cut to its first 115. Its
                // UTF-8 bytes must still fit the 116-byte szParam, so multi-byte text that encodes
                // longer ends in an error popup and nothing is sent.
                string paramStr = VersionName + "," + VersionNum;

                if (paramStr.Length > 116)
                {
                    paramStr = paramStr.Substring(0, 115);
                }

                byte[] Param = Encoding.UTF8.GetBytes(paramStr);
                if (Param.Length > 116)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel()
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("OffUpVisionLongLessThan52"),
                        }
                    });
                    return;
                }
                // From here the upload is committed, and the button stays disabled until a failure
                // or completion event arrives.
                EnableSure = false;
                GPSFile2SvrMD5Ex_S pFile;
                pFile = new GPSFile2SvrMD5Ex_S();
                pFile.szFileName = new byte[64];
                Array.Copy(fileName, pFile.szFileName, Math.Min(fileName.Length, pFile.szFileName.Length));

                // The selected entry's Value string is parsed back to the numeric file type.
                pFile.nFileType = Convert.ToInt32(SelectModel.Value);
                // szMd5 stays as 40 zero bytes, and szParam is zero-padded after the copied
                // parameter bytes.
                pFile.szMd5 = new byte[40];
                pFile.szParam = new byte[116];
                Array.Copy(Param, pFile.szParam, Param.Length);

                UpgradeBLL.GetInstance().OfflineUpgradeUp(FilePath, pFile, devId);
            });
        }

        /// <summary>
        /// Property changes are posted to the UI thread through DispatcherHelper. Result code 1
        /// puts the failure text and message into Title, 2 shows completion, and 3 shows progress;
        /// any other code is ignored.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<AddUpgradeFileEvent>().Subscribe((data) =>
            {
                if (data.ResultCode == 1)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        Title = ResourceHelper.FindKey("OffUpUpFail") + ":" + data.Message + " ";
                        EnableSure = true;
                    });
                }
                else if (data.ResultCode == 2)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        TxtMsg = ResourceHelper.FindKey("OnLineUpComplete") + " ";
                        EnableSure = true;
                    });
                    // The refresh and close events are published immediately rather than after the
                    // posted UI update.
                    _eventAggregator.GetEvent<UpgradeListRefreshEvent>().Publish(0);
                    _eventAggregator.GetEvent<AddUpgradeCloseEvent>().Publish(0);
                }
                else if (data.ResultCode == 3)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Persent is divided by 100 for the P1 format, so 45 becomes 0.45 and
                        // shows as 45.0 percent in the current culture's style.
                        TxtMsg = ResourceHelper.FindKey("OffListFileUp") + " " + string.Format(" {0:P1}", data.Persent / 100.00) + " ";
                    });
                }
            });
        }
    }
}
