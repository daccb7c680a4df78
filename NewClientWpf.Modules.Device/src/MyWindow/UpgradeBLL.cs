using CommonServiceLocator;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.Model.OfflineUpgrade;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// The offline (server side) upgrade calls of the native client: upgrade files are uploaded,
    /// listed and deleted, and a device's upgrade task is read, set and deleted. Every call returns
    /// at once; its results come back through the device module events:
    /// AddUpgradeFileEvent (1 failed, 2 uploaded, 3 progress),
    /// UpgradeListEvent (1 one file, 2 delete failed, 3 list ended, 4 file deleted, 5 list failed),
    /// OfflineUpgradeGetEvent (1 the task and its file, 2 failed, 3 ended),
    /// OfflineUpgradeSetEvent (the native result: 2 failed, 3 done) and
    /// OfflineUpgradeDelEvent (1 deleted, 2 failed).
    /// </summary>
    public class UpgradeBLL
    {
        private static readonly UpgradeBLL Instance = new UpgradeBLL();

        private readonly IEventAggregator _eventAggregator;

        // The delegates handed to native code are held here for as long as it may call them.
        private readonly NetApi.FUNMsgCB _uploadCb;
        private readonly NetApi.FUNDownDataCB _fileListCb;
        private readonly NetApi.FUNDownDataCB _delFileCb;
        private readonly NetApi.FUNDownDataCB _getTaskCb;
        private readonly NetApi.FUNDownDataCB _setTaskCb;
        private readonly NetApi.FUNDownDataCB _delTaskCb;

        private int _uploadHandle;
        // Native memory the calls may still read after they return; freed when replaced.
        private IntPtr _uploadInfo;
        private IntPtr _taskInfo;
        private int _fileListHandle;
        private int _getTaskHandle;

        private UpgradeBLL()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _uploadCb = OnUploadMsg;
            _fileListCb = OnFileList;
            _delFileCb = OnDelFile;
            _getTaskCb = OnGetTask;
            _setTaskCb = (nType, pData, pUsr) => _eventAggregator.GetEvent<OfflineUpgradeSetEvent>().Publish(nType);
            _delTaskCb = OnDelTask;
        }

        public static UpgradeBLL GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Uploads an upgrade file with its header (name, type, "version name,version number"),
        /// for the device when one is given.
        /// </summary>
        public void OfflineUpgradeUp(string filePath, GPSFile2SvrMD5Ex_S fileInfo, string devId = null)
        {
            ReleaseUpload();
            NetApi.NETCLIENT_ULOpenFile2SvrMD5Ex(ref _uploadHandle);
            if (!string.IsNullOrEmpty(devId))
            {
                NetApi.NETCLIENT_ULOpenDevParamFileSetDevIDNO(_uploadHandle, devId);
            }
            _uploadInfo = CommonHelper.GetStructPtr(fileInfo);
            var ret = NetApi.NETCLIENT_ULSetFileInfoMD5ExW(_uploadHandle, filePath, _uploadInfo);
            NetApi.NETCLIENT_ULSetUploadMsgCB(_uploadHandle, this.GetHandle(), _uploadCb);
            if (ret != 0 || NetApi.NETCLIENT_ULStartUpload(_uploadHandle) != 0)
            {
                OnUploadMsg(1, ret, IntPtr.Zero);
            }
        }

        private void OnUploadMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            var data = new AddUpgradeFileEventData { ResultCode = nMsg };
            if (nMsg == 3)
            {
                data.Persent = nParam;
            }
            else if (nMsg == 1 || nMsg == 2)
            {
                ReleaseUpload();
                if (nMsg == 1)
                {
                    data.Message = ErrorHelper.GetErrorString(nParam, 10000);
                }
            }
            _eventAggregator.GetEvent<AddUpgradeFileEvent>().Publish(data);
        }

        private void ReleaseUpload()
        {
            if (_uploadHandle != 0)
            {
                var handle = _uploadHandle;
                _uploadHandle = 0;
                NetApi.NETCLIENT_ULStopUpload(handle);
                NetApi.NETCLIENT_ULCloseUpload(handle);
            }
            if (_uploadInfo != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_uploadInfo);
                _uploadInfo = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lists the uploaded files of the type whose version name holds the text, uploaded
        /// between the two times; each comes as one UpgradeListEvent.
        /// </summary>
        public void GetUpGradeFiles(int fileType, string versionName, DateTime begin, DateTime end)
        {
            ReleaseFileList();
            var tmBeg = CommonHelper.GetStructPtr(begin.ToSYSTEMTIME());
            var tmEnd = CommonHelper.GetStructPtr(end.ToSYSTEMTIME());
            NetApi.NETCLIENT_OFLOpenGetFileInfo(ref _fileListHandle);
            NetApi.NETCLIENT_OFLSetGetFileInfo(_fileListHandle, fileType);
            NetApi.NETCLIENT_OFLSetQueryInfo(_fileListHandle, versionName ?? string.Empty, tmBeg, tmEnd);
            NetApi.NETCLIENT_OFLSetGetFileInfoCB(_fileListHandle, this.GetHandle(), _fileListCb);
            var ret = NetApi.NETCLIENT_OFLStartGetOflFileInfo(_fileListHandle);
            Marshal.FreeHGlobal(tmBeg);
            Marshal.FreeHGlobal(tmEnd);
            if (ret != 0)
            {
                OnFileList(2, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Type 1 carries one GPSOflFileInfo_S, 2 is a failure and 3 the end of the list.
        /// </summary>
        private void OnFileList(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1)
            {
                if (pData != IntPtr.Zero)
                {
                    PublishList(1, Marshal.PtrToStructure<GPSOflFileInfo_S>(pData));
                }
                return;
            }
            ReleaseFileList();
            PublishList(nType == 3 ? 3 : 5, null);
        }

        private void ReleaseFileList()
        {
            if (_fileListHandle != 0)
            {
                var handle = _fileListHandle;
                _fileListHandle = 0;
                NetApi.NETCLIENT_OFLStopGetFileInfo(handle);
                NetApi.NETCLIENT_OFLCloseGetFileInfo(handle);
            }
        }

        /// <summary>
        /// Deletes uploaded files (ids separated by commas).
        /// </summary>
        public void DelUpgradeFile(string fileIds)
        {
            var handle = 0;
            if (NetApi.NETCLIENT_MCDelDevOflFiles(fileIds, this.GetHandle(), _delFileCb, ref handle) != 0)
            {
                PublishList(2, null);
            }
        }

        private void OnDelFile(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 2 || nType == 3)
            {
                PublishList(nType == 3 ? 4 : 2, null);
            }
        }

        private void PublishList(int resultCode, object data)
        {
            _eventAggregator.GetEvent<UpgradeListEvent>().Publish(new UpgradeListEventData { ResultCode = resultCode, data = data });
        }

        /// <summary>
        /// Reads the device's upgrade task of the file type with the file it names.
        /// </summary>
        public void GetOffLineUpgrade(string devId, int fileType)
        {
            ReleaseGetTask();
            NetApi.NETCLIENT_OFLOpenGetDevOflTask(ref _getTaskHandle);
            NetApi.NETCLIENT_OFLSetGetDevTaskInfo(_getTaskHandle, devId, fileType);
            NetApi.NETCLIENT_OFLSetGetDevTaskCB(_getTaskHandle, this.GetHandle(), _getTaskCb);
            if (NetApi.NETCLIENT_OFLStartGetDevTask(_getTaskHandle) != 0)
            {
                OnGetTask(2, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Type 1 carries the task and its file, 2 is a failure and 3 the end.
        /// </summary>
        private void OnGetTask(int nType, IntPtr pData, IntPtr pUsr)
        {
            var data = new OfflineUpgradeEventData { ResultCode = nType };
            if (nType == 1)
            {
                if (pData == IntPtr.Zero)
                {
                    return;
                }
                data.Data = Marshal.PtrToStructure<TaskAndFile>(pData);
            }
            else
            {
                ReleaseGetTask();
            }
            _eventAggregator.GetEvent<OfflineUpgradeGetEvent>().Publish(data);
        }

        private void ReleaseGetTask()
        {
            if (_getTaskHandle != 0)
            {
                var handle = _getTaskHandle;
                _getTaskHandle = 0;
                NetApi.NETCLIENT_OFLStopGetDevTask(handle);
                NetApi.NETCLIENT_OFLCloseGetDevTask(handle);
            }
        }

        /// <summary>
        /// Gives the device the upgrade task.
        /// </summary>
        public void SetUpgradeTask(GPSDevOflTask_S task)
        {
            var handle = 0;
            if (_taskInfo != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_taskInfo);
            }
            _taskInfo = CommonHelper.GetStructPtr(task);
            var ret = NetApi.NETCLIENT_MCSetDevOflTask(_taskInfo, this.GetHandle(), _setTaskCb, ref handle);
            if (ret != 0)
            {
                _eventAggregator.GetEvent<OfflineUpgradeSetEvent>().Publish(2);
            }
        }

        /// <summary>
        /// Deletes the upgrade tasks of the first count devices.
        /// </summary>
        public void DelUpgradeTask(GPSDeviceIDNO_S[] devices, int count)
        {
            var handle = 0;
            if (NetApi.NETCLIENT_MCDelDevOflTask(devices, (uint)count, this.GetHandle(), _delTaskCb, ref handle) != 0)
            {
                _eventAggregator.GetEvent<OfflineUpgradeDelEvent>().Publish(2);
            }
        }

        private void OnDelTask(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 2 || nType == 3)
            {
                _eventAggregator.GetEvent<OfflineUpgradeDelEvent>().Publish(nType == 3 ? 1 : 2);
            }
        }
    }
}
