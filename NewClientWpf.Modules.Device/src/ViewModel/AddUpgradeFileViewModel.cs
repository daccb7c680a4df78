/*
 * Drives the dialog that uploads an offline upgrade file. BrowseCommand picks the file and
 * pre-fills the version name. ModuleIndex selects the module type, and the user supplies a version
 * number. SureCommand validates these, packs them into a GPSFile2SvrMD5Ex_S and passes the path
 * and struct to UpgradeBLL.OfflineUpgradeUp. Later AddUpgradeFileEvent messages are turned into
 * title progress, an error popup, or refresh-and-close events. EnableSure is how the dialog blocks
 * a second submit while an upload is pending.
 */
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.Modules.Device.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class AddUpgradeFileViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// A new dialog is assigned on every browse, and it is only read inside that handler.
        /// </summary>
        private OpenFileDialog ofd;

        public AddUpgradeFileViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Init();
        }

        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        /// <summary>
        /// Position in LstModeuls. SureCommand maps 0 to 3 onto UpgradeType in the same order as
        /// that list.
        /// </summary>
        private int _moduleIndex;
        public int ModuleIndex
        {
            get { return _moduleIndex; }
            set { Set(() => ModuleIndex, ref _moduleIndex, value); }
        }

        /// <summary>
        /// Built once in InitDataSource. The upload reads ModuleIndex, not the Value strings, so
        /// the order of the entries is what matters.
        /// </summary>
        public List<KeyValueModel> LstModeuls { get; set; }

        private bool _enableSure;
        /// <summary>
        /// 启用确定按钮
        /// </summary>
        public bool EnableSure
        {
            get { return _enableSure; }
            set { Set(() => EnableSure, ref _enableSure, value); }
        }

        private string _versionName;
        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName
        {
            get { return _versionName; }
            set { Set(() => VersionName, ref _versionName, value); }
        }

        private string _versionNum;
        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNum
        {
            get { return _versionNum; }
            set { Set(() => VersionNum, ref _versionNum, value); }
        }

        private string _filePath;
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }

        /// <summary>
        /// 浏览命令
        /// </summary>
        public DelegateCommand BrowseCommand { get; set; }
        /// <summary>
        /// 确定命令
        /// </summary>
        public DelegateCommand SureCommand { get; set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public DelegateCommand LoadcCommand { get; set; }

        private void Init()
        {
            InitDataSource();
            InitCmd();

            // Sure starts enabled. SureCommand turns it off only after all checks pass, and only a
            // ResultCode 1 (failure) message turns it back on.
            EnableSure = true;
            Title = ResourceHelper.FindKey("OffListFile");
            // Subscribes last, after the title and commands exist, since the progress handler
            // rewrites Title.
            Subscribe();
        }

        /// <summary>
        /// 初始数据源
        /// </summary>
        private void InitDataSource()
        {
            // Keep this order in step with the ModuleIndex mapping in SureCommand: MainProgram,
            // Singlechip, Apk, Android.
            LstModeuls = new List<KeyValueModel>()
            {
                new KeyValueModel(){Name = ResourceHelper.FindKey("OffUpMasterMode"), Value = UpgradeType.MainProgram.ToString()},
                new KeyValueModel(){Name = ResourceHelper.FindKey("OffUpMasterSingle"), Value = UpgradeType.Singlechip.ToString()},
                new KeyValueModel(){Name = "APK", Value = UpgradeType.Apk.ToString()},
                new KeyValueModel(){Name = ResourceHelper.FindKey("OnlineUpgradeAnroid"), Value = UpgradeType.Android.ToString()}
            };
        }

        /// <summary>
        /// 初始命令
        /// </summary>
        private void InitCmd()
        {
            BrowseCommand = new DelegateCommand(() =>
            {
                ofd = new OpenFileDialog();
                ofd.Filter = ResourceHelper.FindKey("OffUpAllFile") + "(*.*)|*.*";
                ofd.Title = ResourceHelper.FindKey("OffUpSelUpFile");
                ofd.CheckPathExists = true;
                ofd.ValidateNames = true;
                ofd.Multiselect = false;

                // Cancelling the dialog leaves FilePath and VersionName as they were.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    FilePath = ofd.FileName;
                    VersionName = ofd.SafeFileName;
                }
            });

            SureCommand = new DelegateCommand(() =>
            {
                // Checks run in order: version number, file path, file name bytes, parameter
                // bytes. The first failure shows a popup and returns, leaving EnableSure true so
                // the user can correct and retry.
                if (string.IsNullOrEmpty(VersionNum))
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("OffUpNumEmpty")
                        },
                    });
                    return;
                }

                if (string.IsNullOrEmpty(FilePath))
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("OffUpFileEmpty")
                        },
                    });
                    return;
                }

                // The name is measured in code page 936 because those are the bytes copied into
                // szFileName. One ASCII character is one byte, so a 64-character ASCII name passes
                // and a 65-character one is rejected.
                Encoding encoding = Encoding.GetEncoding(936);

                string fileName = System.IO.Path.GetFileName(FilePath);
                byte[] fileNameByte = encoding.GetBytes(fileName);
                if (fileNameByte.Length > 64)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("OffUpVisionLongLessThan64")
                        },
                    });
                    return;
                }

                // Stored as "name,number". OfflineUpgradeViewModel splits szParam on the comma to
                // read the two parts back.
                var tempStr = VersionName + "," + VersionNum;
                // Characters are trimmed first, then UTF-8 bytes are checked. For example, 120
                // ASCII characters are cut to 115 and pass as 115 bytes. 60 characters of 3 bytes
                // each are not cut, but give 180 bytes and are rejected.
                if (tempStr.Length > 116)
                {
                    tempStr = tempStr.Substring(0, 115);
                }
                var paramByte = Encoding.UTF8.GetBytes(tempStr);
                if (paramByte.Length > 116)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("OffUpVisionLongLessThan52")
                        },
                    });
                    return;
                }
                // Disabled before the upload starts so repeated clicks cannot start a second
                // upload.
                EnableSure = false;

                GPSFile2SvrMD5Ex_S gpsInfor = new GPSFile2SvrMD5Ex_S();
                // A fixed 64-byte field: the name fills the front and the rest stays zero. The
                // earlier length check keeps Array.Copy within bounds.
                gpsInfor.szFileName = new byte[64];
                Array.Copy(fileNameByte, gpsInfor.szFileName, fileNameByte.Length);
                // An index outside 0 to 3 leaves nFileType at the struct's default value.
                if (ModuleIndex == 0)
                {
                    gpsInfor.nFileType = (int)UpgradeType.MainProgram;
                }
                else if (ModuleIndex == 1)
                {
                    gpsInfor.nFileType = (int)UpgradeType.Singlechip;
                }
                else if (ModuleIndex == 2)
                {
                    gpsInfor.nFileType = (int)UpgradeType.Apk;
                }
                else if (ModuleIndex == 3)
                {
                    gpsInfor.nFileType = (int)UpgradeType.Android;
                }

                // szMd5 is allocated as 40 zero bytes and is not filled in this method.
                gpsInfor.szMd5 = new byte[40];
                gpsInfor.szParam = new byte[116];

                // paramByte is at most 116 bytes after the check above, so it fits, and any unused
                // tail stays zero.
                Array.Copy(paramByte, gpsInfor.szParam, paramByte.Length);

                // The command does not wait for a result. EnableSure stays false until a failure
                // message re-enables it.
                UpgradeBLL.GetInstance().OfflineUpgradeUp(FilePath, gpsInfor);
            });
        }

        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            // ResultCode 1 is failure, 2 is success, 3 is progress, and any other code is ignored.
            // Only the progress branch is marshalled to the UI thread.
            _eventAggregator.GetEvent<AddUpgradeFileEvent>().Subscribe((data) =>
            {
                if (data.ResultCode == 1)//上传失败
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("OffUpUpFail")
                        },
                    });
                    // Re-enabled so the same inputs can be submitted again.
                    EnableSure = true;
                }
                else if (data.ResultCode == 2)//上传成功
                {
                    //刷新列表
                    _eventAggregator.GetEvent<UpgradeListRefreshEvent>().Publish(0);
                    // On success the list refresh is published before the close request, and
                    // EnableSure stays false since the dialog is closing.
                    _eventAggregator.GetEvent<AddUpgradeCloseEvent>().Publish(0);
                }
                else if (data.ResultCode == 3)//上传百分比
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Persent is treated as 0 to 100. For example 45 becomes 0.45 and is shown
                        // with one decimal as a percentage, about "45.0%" depending on culture.
                        Title = ResourceHelper.FindKey("OffListFile") + string.Format("-{0:P1}", (data.Persent / 100.0));
                    });
                }
            });
        }
    }
}
