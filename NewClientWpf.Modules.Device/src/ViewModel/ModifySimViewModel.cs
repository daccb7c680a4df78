/*
 * Imports SIM card numbers from an .xls sheet into a bound list, writes the valid rows to a
 * timestamped JSON file and uploads that file through the native NetApi client. OnImportSim fills
 * SimData, reading column 0 as a device name and column 1 as a SIM number, and looks up each
 * device ID in DeviceManager's device list. OnComfirmModify reads SimData, so an import has to
 * come first. It then builds the upload descriptor, opens an upload into _upHandle, registers
 * UpFUNMsgCB and starts the transfer. Native messages arrive in UpFUNMsgCB, which updates MsgTip
 * on the UI thread and closes the handle when the transfer stops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.NetApi;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using System.Runtime.InteropServices;
using System.Data.OleDb;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class ModifySimViewModel : BaseDialogViewModel
    {
        private readonly IJt808NetService _webNetService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Holds each callback delegate handed to native code. A delegate referenced only by
        /// unmanaged code can be collected by the garbage collector, so this list keeps it
        /// reachable for as long as the view model lives.
        /// </summary>
        private List<FUNMsgCB> LsfUNMsgCB = new List<FUNMsgCB>();

        private List<FUNMsgCB> LSupGradeFUNMsgCB = new List<FUNMsgCB>();

        /// <summary>
        /// Zero until NETCLIENT_ULOpenMulSetDevSimCarNum fills it by ref. The set-callback, start,
        /// stop and close calls all reuse it, including the calls made from UpFUNMsgCB.
        /// </summary>
        private int _upHandle = 0;

        public ModifySimViewModel()
        {
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
            Subscribe();
            SimData = new ObservableCollection<ModifySimDataModel>();
        }

        /// <summary>
        /// 导入命令
        /// </summary>
        public ICommand ImportSimCommand { get; private set; }

        /// <summary>
        /// 确认修改命令
        /// </summary>
        public ICommand ComfirmModifyCommand { get; private set; }

        private string _msgTip;
        /// <summary>
        /// Status text for the dialog. The import, the confirm command and the upload callback all
        /// overwrite it, so it only ever shows the latest outcome.
        /// </summary>
        public string MsgTip
        {
            get { return _msgTip; }
            set
            {
                Set(() => MsgTip, ref _msgTip, value);
            }
        }

        private ObservableCollection<ModifySimDataModel> _simData;
        public ObservableCollection<ModifySimDataModel> SimData
        {
            get { return _simData; }
            set { Set(() => SimData, ref _simData, value); }
        }

        private void InitCommand()
        {
            ComfirmModifyCommand = new DelegateCommand(OnComfirmModify);
            ImportSimCommand = new DelegateCommand(OnImportSim);
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// 修改命令事件
        /// </summary>
        private void OnComfirmModify()
        {
            // With no imported rows nothing is written or uploaded, and only the "no data
            // imported" tip is set.
            if (SimData.Count > 0)
            {
                ModifySimModel modifyModel = new ModifySimModel();
                foreach (var item in SimData)
                {
                    // A row is sent only if both DevId and DevSim are non-empty. For example, a
                    // plate that matched no known device keeps an empty DevId, so it stays visible
                    // in the list but is left out of the upload.
                    if (!string.IsNullOrEmpty(item.DevId) && !string.IsNullOrEmpty(item.DevSim))
                    {
                        modifyModel.SimItems.Add(new SimItem()
                        {
                            DevIDNO = item.DevName,
                            DevSimNum = item.DevSim
                        });
                    }
                }

                // If every row was filtered out, no JSON file is written and no upload is opened.
                if (modifyModel.SimItems.Count > 0)
                {
                    string jsonString = Util.JsonHelper.SerializeObject(modifyModel);
                    // The JSON goes into a ModifySimJson folder under the application's startup
                    // path. The folder is created on first use.
                    string basePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "ModifySimJson");
                    if (!Directory.Exists(basePath))
                        Directory.CreateDirectory(basePath);

                    // The file name carries the time down to the second. File.WriteAllText
                    // replaces any file that already has the same name.
                    string filePath = Path.Combine(basePath, DateTime.Now.ToString("yyyy-MM-dd_HH_mm_ss") + ".json");
                    File.WriteAllText(filePath, jsonString);

                    //上传修改SIM卡
                    GPSDEVUpgradeFileEx_S fileEx = new GPSDEVUpgradeFileEx_S();

                    // The file name, encoded with the system default code page, is copied into a
                    // fixed 128-byte buffer that becomes szVersion. A name longer than 128 bytes
                    // makes Array.Copy throw.
                    byte[] nameByte = System.Text.Encoding.Default.GetBytes(Path.GetFileName(filePath));
                    byte[] vBytes = new byte[128];
                    Array.Copy(nameByte, vBytes, nameByte.Length);

                    FUNMsgCB fUpCB = new FUNMsgCB(this.UpFUNMsgCB);
                    this.LsfUNMsgCB.Add(fUpCB);

                    // The native call fills fileEx from the file first. nDevType, nFileLength and
                    // szVersion are assigned only afterwards, so they are not replaced by whatever
                    // the call wrote.
                    NetApi.NETCLIENT_GetDevUpgradeFileInfoEx(filePath, ref fileEx);
                    fileEx.nDevType = 3;

                    FileInfo fileInfo = new FileInfo(filePath);
                    // Convert.ToInt32 throws OverflowException for a file larger than int.MaxValue
                    // bytes.
                    fileEx.nFileLength = Convert.ToInt32(fileInfo.Length);
                    fileEx.szVersion = vBytes;

                    // The native open call takes the descriptor as a pointer, so the struct is
                    // first copied into unmanaged memory.
                    IntPtr pGpsFileEx = GetIntPtr(fileEx);
                    NetApi.NETCLIENT_ULOpenMulSetDevSimCarNum(ref this._upHandle, pGpsFileEx, filePath);
                    // The callback is registered before NETCLIENT_ULStartUpload, so messages
                    // raised as soon as the transfer starts can reach UpFUNMsgCB.
                    NetApi.NETCLIENT_ULSetUploadMsgCB(this._upHandle, this.GetHandle(), fUpCB);
                    NetApi.NETCLIENT_ULStartUpload(this._upHandle);
                    // This only reports that the upload has begun. Success or failure is set later
                    // by UpFUNMsgCB.
                    MsgTip = Util.ResourceHelper.FindKey("ModifySimDataUploading");
                }
                else
                {
                    MsgTip = Util.ResourceHelper.FindKey("ModifySimNoDataOrError");
                }
            }
            else
            {
                MsgTip = Util.ResourceHelper.FindKey("ModifySimNoSataImported");
            }

        }

        /// <summary>
        /// 导入SIM卡数据
        /// </summary>
        private void OnImportSim()
        {
            try
            {
                // The dialog accepts only .xls files. Cancelling returns before any earlier rows
                // or tip are cleared.
                System.Windows.Forms.OpenFileDialog fbd = new System.Windows.Forms.OpenFileDialog();
                fbd.Filter = "Excel(*.xls)|*.xls";
                fbd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                fbd.Multiselect = false;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;

                string fileName = fbd.FileName;
                if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
                    return;

                // The old tip and rows are cleared only once a file has actually been chosen.
                MsgTip = string.Empty;
                SimData.Clear();

                DataTable dt = Util.ExcelHelper.ImportExcelFile(fileName);
                ModifySimModel modifyModel = new ModifySimModel();
                // The sheet needs at least one column and more than one row. A sheet with one
                // column makes dt.Rows[i][1] throw, and the catch block turns that into the tip
                // text.
                if (dt != null && dt.Columns.Count > 0 && dt.Rows.Count > 1)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string licensePlate = dt.Rows[i][0].ToString();
                        string devSim = dt.Rows[i][1].ToString();
                        // The match is on an exact DevName, and Find returns the first match. When
                        // nothing matches, devId stays empty.
                        DeviceModel deviceModel = DeviceManager.Instance.GetAllDevice().Find(x => x.DevName == licensePlate); //必须先获取设备列表才能获取设备id
                        string devId = string.Empty;
                        if (deviceModel != null)
                            devId = deviceModel.DevID;
                        ModifySimDataModel modifySimDataModel = new ModifySimDataModel()
                        {
                            DevId = devId,
                            DevName = licensePlate,
                            DevSim = devSim
                        };
                        SimData.Add(modifySimDataModel);

                    }
                }
                else
                {
                    MsgTip = Util.ResourceHelper.FindKey("ModifySimNoDataOrError");
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the sheet ends up as the raw exception
                // message in the tip.
                MsgTip = ex.Message;
            }
        }

        /// <summary>
        /// Allocates unmanaged memory of the struct's marshalled size, copies the struct into it
        /// and returns the pointer.
        /// </summary>
        private IntPtr GetIntPtr(GPSDEVUpgradeFileEx_S gpsFile)
        {
            int size = Marshal.SizeOf(gpsFile);
            IntPtr structPtr = Marshal.AllocHGlobal(size);

            Marshal.StructureToPtr(gpsFile, structPtr, true);
            return structPtr;
        }

        /// <summary>
        /// Called by the native library. The whole body is dispatched to the UI thread through
        /// CheckBeginInvokeOnUI before MsgTip is touched. Only the error and stop-transfer messages
        /// are handled, and any other nMsg is ignored.
        /// </summary>
        public void UpFUNMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            Util.DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
            switch (nMsg)
            {
                // The failure tip adds the error text that ErrorHelper derives from nParam.
                case (int)JT_MSG_TYPE.E_CLIENT_MSG_ERROR:
                    Util.ErrorHelper.GetErrorString(nParam, 10000);
                    Util.DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        MsgTip = Util.ResourceHelper.FindKey("ModifySimUpLoadFail") + ":" + Util.ErrorHelper.GetErrorString(nParam, 10000);
                    });
                    break;
                // A stop-transfer message counts as success. The upload is stopped and closed on
                // _upHandle, and then the success tip is shown.
                case (int)JT_MSG_TYPE.E_CLIENT_MSG_STOP_TRANS:
                    IntPtr pMsg = Marshal.AllocHGlobal(260);
                    NetApi.NETCLIENT_ULStopUpload(this._upHandle);
                    NetApi.NETCLIENT_ULCloseUpload(this._upHandle);
                    string strinfo = Marshal.PtrToStringAnsi(pMsg);
                    Marshal.FreeHGlobal(pMsg);
                    Util.DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        MsgTip = Util.ResourceHelper.FindKey("ModifySimUpLoadSuccess");
                    });
                    break;
            }
            });
        }

        private void Subscribe()
        {

        }
    }
}
