/*
 * Takes one snapshot for one device channel and reports how it ended through Prism events.
 * SnapShot picks one of two routes. For a JT device it sends a snapshot request over
 * IJt808NetService and checks the status in the reply. For other devices it opens a local image
 * file, opens a session on IMediaNetService, and writes the data chunks that the session's
 * callbacks deliver into that file. In that second route, a timer ends the session as failed if no
 * end message arrives in time, and CallBackFinish lets only the first end (success message, error
 * message or timeout) report and clean up. Success and failure paths publish
 * SnapshotFinishedEvent, which SnapshotManager waits for before starting its next job.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Timers;
using CommonServiceLocator;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor
{
    public class DeviceSnapshot
    {
        private readonly SnapShotParamModel _currentSnapshotDev;
        /// <summary>
        /// Milliseconds before an unfinished session is ended as failed; the constructor raises any
        /// configured value below 15000 up to 15000.
        /// </summary>
        private int _snapshotInterval = 15000;
        private IAppSettingService _appSettingService;
        private IEventAggregator _eventAggregator;
        private IMediaNetService _networkService;
        private IJt808NetService _jt808NetService;
        /// <summary>
        /// Started by DoDevSnapshot once the session opens; its Elapsed handler stops it and ends
        /// the snapshot as failed, so it works as a one-shot timeout.
        /// </summary>
        private Timer _snapshotTimer;
        public DeviceSnapshot(SnapShotParamModel param)
        {
            _currentSnapshotDev = param;
            // The services must be resolved here, because the SNAPSHOT_TIMEOUT_INTERVAL setting
            // below is read through _appSettingService.
            InitIoc();
            InitCallbacks();
            if (int.TryParse(_appSettingService.GetAppSetting("CONFIG", "SNAPSHOT_TIMEOUT_INTERVAL", "15000"),
                out var time))
            {
                // Example: a setting of "5000" becomes 15000 and "20000" stays 20000; a value that
                // does not parse leaves the 15000 default.
                _snapshotInterval = time < 15000 ? 15000 : time; //最短15秒
            }
            // The timer is only created here; it first runs after DoDevSnapshot has opened the
            // image file.
            _snapshotTimer = new Timer(_snapshotInterval);
            _snapshotTimer.Elapsed += SnapshotTimer_Elapsed;
        }

        private void SnapshotTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps the timer, which repeats by default, from firing again;
            // EndSnapshot then does nothing if a success or error message has already ended the
            // snapshot.
            _snapshotTimer?.Stop();
            EndSnapshot();
        }

        public void SnapShot()
        {
            // IsJtDev decides the route; the JT route opens no local file and no session handle.
            if (_currentSnapshotDev.IsJtDev)
            {
                DoJtDevSnapshot();
            }
            else
            {
                DoDevSnapshot();
            }
        }

        private void DoDevSnapshot()
        {
            if (_currentSnapshotDev == null)
            {
                return;
            }

            // _tipPrefix, for example "(Bus1,CH1)", starts every log and system-event line for
            // this snapshot.
            _tipPrefix = "(" + _currentSnapshotDev.DevName + "," + _currentSnapshotDev.ChannelName + ")";
            // The image file is opened before the session so the data callback has a stream to
            // write into; if it cannot be opened, no session is opened and the job is reported
            // finished at once so the queue can move on.
            if (OpenFileDown(_currentSnapshotDev))
            {
                // The timeout starts with the session; SnapshotTimer_Elapsed ends it as failed
                // after _snapshotInterval milliseconds.
                _snapshotTimer.Start();
                AddClientLog(_tipPrefix + " start snapshot...");
                var strTip = _tipPrefix + ResourceHelper.FindKey("StartSnapshotTip");
                AddSysEvent(strTip);
                // OpenSnapshot fills _snapShotHandle by reference; StopSnapshot later takes a
                // nonzero handle to mean there is a session to stop and close.
                _networkService.OpenSnapshot(ref _snapShotHandle, _currentSnapshotDev.DevId, _currentSnapshotDev.ChannelIndex);

                FUNMsgCB funMsg = SnapShotMsgCallback;
                // The lists keep each callback delegate referenced by this object after it has
                // been handed to the network service.
                Ls_snapShotMsgCallback.Add(funMsg);

                FUNDataCB funData = SnapShotDataCallback;
                Ls_snapShotDataCallback.Add(funData);
                _networkService.SetSnapMsgCB(_snapShotHandle, this.GetHandle(), funMsg);
                _networkService.SetSnapDataCB(_snapShotHandle, this.GetHandle(), funData);
                // Both callbacks are set before StartSnapshot, so they are in place when the
                // session begins sending messages and data.
                _networkService.StartSnapshot(_snapShotHandle);
            }
            else
            {
                AddClientLog(_tipPrefix + " snapshot failed...");
                var strTip = _tipPrefix + ResourceHelper.FindKey("SnapshotFailedTip");
                AddSysEvent(strTip);
                _eventAggregator.GetEvent<SnapshotFinishedEvent>().Publish(true);
            }
        }

        private void DoJtDevSnapshot()
        {
            if (_currentSnapshotDev == null)
            {
                return;
            }

            _tipPrefix = "(" + _currentSnapshotDev.DevName + "," + _currentSnapshotDev.ChannelName + ")";
            AddClientLog(_tipPrefix + " start snapshot...");
            var strTip = _tipPrefix + ResourceHelper.FindKey("StartSnapshotTip");
            AddSysEvent(strTip);
            // Count and interval come from the parameter model; channel is ChannelIndex plus one,
            // so index 0 is sent as channel 1, and Crc32 is computed from a new Guid, giving each
            // request a fresh value.
            var snapModel = new CameraSnapshotModel()
            {
                Cmd = "snapshot",
                devIdnos = _currentSnapshotDev.DevId,
                snapshotType = 0,
                channel = _currentSnapshotDev.ChannelIndex + 1,
                number = _currentSnapshotDev.SnapshotNum,
                interval = _currentSnapshotDev.SnapshotInterval,
                upload = true,
                resolution = 2,
                compress = 5,
                brightness = 128,
                contrast = 127,
                saturation = 127,
                chroma = 127,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            // Success needs a reply that deserializes and has status 0; a null result or any other
            // status goes to OnSnapshotFailed, which is also passed as the second callback along
            // with the value 30000.
            _jt808NetService.WebSocketRequest(snapModel, res =>
            {
                var result = JsonHelper.DeserializeJsonToObject<CameraSnapshotResultModel>(res);
                if (result != null && result.status == 0)
                {
                    AddClientLog(_tipPrefix + " finished snapshot...");
                    AddSysEvent(_tipPrefix + ResourceHelper.FindKey("SnapshotSuccessTip"));
                    _eventAggregator.GetEvent<SnapshotFinishedEvent>().Publish(true);
                }
                else
                {
                    OnSnapshotFailed();
                }
            }, OnSnapshotFailed, 30000);
        }

        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _networkService = ServiceLocator.Current.GetInstance<IMediaNetService>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        private void InitCallbacks()
        {
        }

        /// <summary>
        /// Used only by the JT route: it logs the failure and publishes SnapshotFinishedEvent
        /// directly, since that route opened no file or session handle.
        /// </summary>
        private void OnSnapshotFailed()
        {
            _snapshotTimer.Stop();
            AddClientLog(_tipPrefix + " snapshot failed...");
            var strTip = _tipPrefix + ResourceHelper.FindKey("SnapshotFailedTip");
            AddSysEvent(strTip);
            _eventAggregator.GetEvent<SnapshotFinishedEvent>().Publish(true);
        }

        /// <summary>
        /// Each chunk of nLen bytes is copied out of unmanaged memory and written at offset nPos,
        /// so chunks land in place whatever order they arrive in; for example nPos 4096 and nLen
        /// 1024 fill bytes 4096 to 5119. Once CloseFileDown has set the stream to null, later
        /// chunks are dropped.
        /// </summary>
        private void SnapShotDataCallback(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr)
        {
            if (_snapShotFile == null)
            {
                return;
            }
            if (_snapShotFile.CanWrite)
            {
                try
                {
                    var buf = new byte[nLen];
                    Marshal.Copy(pBuf, buf, 0, nLen);
                    _snapShotFile.Position = nPos;
                    //写入
                    _snapShotFile.Write(buf, 0, nLen);
                }
                catch (Exception e)
                {
                    // A write error is logged and that chunk is skipped; the snapshot itself is
                    // not ended here.
                    AddClientLog(e.Message, e);
                }
            }
        }

        /// <summary>
        /// Only -12 is treated as success; -7, -5 and 0 are ignored, and any other value ends the
        /// snapshot as failed through EndSnapshot.
        /// </summary>
        private void SnapShotMsgCallback(int nMsg, IntPtr pUsr)
        {
            switch (nMsg)
            {
                // This message ends the snapshot successfully; CallBackFinish, set by whichever end
                // comes first, keeps a repeated message, or one after an error or timeout, from
                // reporting and closing again.
                case -12:
                    {
                        _snapshotTimer?.Stop();
                        if (System.Threading.Interlocked.Exchange(ref CallBackFinish, 1) == 1) return;
                        AddClientLog(_tipPrefix + " finished snapshot...");
                        AddSysEvent(_tipPrefix + ResourceHelper.FindKey("SnapshotSuccessTip"));
                        // The file is closed before the success entry is published, so the path it
                        // carries points at a finished file.
                        _snapShotFile?.Close();
                        NotifySnapshotMonitor(true);
                        StopSnapshot();
                        break;
                    }
                case -7:
                case -5:
                case 0:
                    break;
                default:
                    {
                        CommonHelper.Info($"{nameof(SnapShotMsgCallback)}:{nMsg}");
                        _snapshotTimer?.Stop();
                        EndSnapshot();
                        break;
                    }
            }

        }

        /// <summary>
        /// A failed snapshot's file is closed before it is deleted so no empty or partial image is
        /// left in the folder. Only the first end of a snapshot runs; a repeated error or a
        /// timeout after it does nothing.
        /// </summary>
        private void EndSnapshot()
        {
            if (System.Threading.Interlocked.Exchange(ref CallBackFinish, 1) == 1) return;
            AddClientLog(_tipPrefix + " snapshot failed...");
            AddSysEvent(_tipPrefix + ResourceHelper.FindKey("SnapshotFailedTip"));
            _snapShotFile?.Close();
            File.Delete(_snapShotFilePath);
            // A failure entry carries an empty FilePath, because the file has just been deleted.
            NotifySnapshotMonitor(false);

            StopSnapshot();
        }

        /// <summary>
        /// The log entry is built and published through DispatcherHelper's UI dispatch; the lock
        /// keeps two entries from this object from being built at the same time.
        /// </summary>
        private void NotifySnapshotMonitor(bool isSuccess)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                lock (this)
                {
                    var evm = new SnapshotEventModel
                    {
                        DevName = _currentSnapshotDev?.DevName,
                        ChannelName = _currentSnapshotDev?.ChannelName,
                        EventTime = DateTime.Now,
                        SnapshotType = ResourceHelper.FindKey("RemoteSnapShot"),
                        Status = isSuccess ? ResourceHelper.FindKey("SnapShotSuccess") : ResourceHelper.FindKey("SnapShotFailed"),
                        FilePath = isSuccess ? _snapShotFilePath : string.Empty
                    };
                    _eventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(evm);
                }
            });
        }

        /// <summary>
        /// Builds IMGPATH (default: drive of the app
        /// folder\GPS_DOWNLOAD\CAPTURE_IMAGE)\DevName(DevId)\yyyy-MM-dd\ChannelName-yyyyMMdd-HHmmss.fff.BMP,
        /// creating folders as needed; for example Bus1, DevId 100 and channel CH1 give
        /// ...\Bus1(100)\&lt;day&gt;\CH1-&lt;time&gt;.BMP. Any exception is logged and the method
        /// returns false.
        /// </summary>
        private bool OpenFileDown(SnapShotParamModel param)
        {
            try
            {
                var defRootPath = Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "GPS_DOWNLOAD");

                var filePath = Path.Combine(_appSettingService.GetAppSetting("CONFIG", "IMGPATH", Path.Combine(defRootPath, "CAPTURE_IMAGE"))
                    , param.DevName + "(" + param.DevId + ")");
                filePath = Path.Combine(filePath, DateTime.Now.ToString("yyyy-MM-dd"));
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                _snapShotFilePath = Path.Combine(filePath, param.ChannelName + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss.fff") + ".BMP");
                // FileMode.Create replaces a file of the same name; the millisecond timestamp in
                // the name keeps such clashes rare.
                _snapShotFile = File.Open(_snapShotFilePath, FileMode.Create);
                return true;
            }
            catch (Exception e)
            {
                AddClientLog(e.Message, e);
                return false;
            }
        }

        private void CloseFileDown()
        {
            _snapShotFile?.Close();
            _snapShotFile = null;
        }

        private void StopSnapshot()
        {
            // The handle is nonzero only after the device route opened a session; stopping and
            // closing run through the UI dispatch and zero the handle afterwards, while the file
            // is closed and the event published straight away.
            if (_snapShotHandle != 0)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    _networkService.StopSnapshot(_snapShotHandle);
                    _networkService.CloseSnapshot(_snapShotHandle);
                    _snapShotHandle = 0;
                });
            }

            CloseFileDown();
            // SnapshotManager takes this as the signal to start its next queued snapshot.
            _eventAggregator.GetEvent<SnapshotFinishedEvent>().Publish(true);
        }

        private void AddClientLog(string message, Exception e = null)
        {
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
            {
                Content = message,
                ExceptionInfo = e
            });
        }

        private void AddSysEvent(string content)
        {
            _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel
            {
                EventContent = content,
                EventTime = DateTime.Now
            });
        }

        #region 辅助接口回调参数

        private System.IO.FileStream _snapShotFile;

        /// <summary>
        /// 抓拍句柄
        /// </summary>
        private int _snapShotHandle;

        private string _snapShotFilePath = string.Empty;

        /// <summary>
        /// 0 until the snapshot has ended; EndSnapshot and the -12 case swap it to 1 with
        /// Interlocked.Exchange, and only the caller that sees the old 0 reports and cleans up.
        /// </summary>
        private int CallBackFinish;
        private string _tipPrefix = string.Empty;

        private System.Collections.Generic.List<FUNDataCB> Ls_snapShotDataCallback = new System.Collections.Generic.List<FUNDataCB>();
        private System.Collections.Generic.List<FUNMsgCB> Ls_snapShotMsgCallback = new System.Collections.Generic.List<FUNMsgCB>();

        #endregion
    }
}
