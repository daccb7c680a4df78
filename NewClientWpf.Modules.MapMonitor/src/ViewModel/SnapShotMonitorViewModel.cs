/*
 * Keeps the map monitor's snapshot log and can drive a single remote snapshot through the native
 * media library, writing the image to a local BMP file. A snapshot started in SnapShot opens the
 * file, starts a 15-second timer and registers message and data callbacks; the data callback
 * writes chunks into the file, and the message callback or the timer ends the run as success or
 * failure. Each outcome is published as an AddSnapShotLogEvent, whose handler inserts the entry
 * into SnapshotDataSource under a lock on this. OnExport and the show-file commands read the same
 * collection under that lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Timer = System.Timers.Timer;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
  [Export]
  public class SnapShotMonitorViewModel : ObservableBase
  {
    /// <summary>
    /// Native snapshot handle filled by OpenSnapshot; 0 means no snapshot is open, which
    /// StopSnapshot checks before stopping and closing it.
    /// </summary>
    private int _snapShotHandle;
    /// <summary>
    /// True while a snapshot run is in progress; SnapShot refuses a new run while it is set, and
    /// SnapShotMsgCallback handles only the first end message while it is set.
    /// </summary>
    private bool _isSnapshot = false;
    /// <summary>
    /// Text such as "(DevName,ChannelName)" that begins every log and system event line for the
    /// current run.
    /// </summary>
    private string _tipPrefix = string.Empty;
    private string _snapShotFilePath = string.Empty;
    /// <summary>
    /// Target of SnapShotDataCallback; CloseFileDown sets it to null, after which later data chunks
    /// are ignored.
    /// </summary>
    private FileStream _snapShotFile;
    private SnapShotParamModel _currentSnapshotDev;

    /// <summary>
    /// Started when a snapshot begins; if it fires before an end message arrives, the run is
    /// treated as failed.
    /// </summary>
    private Timer _snapshotTimer;
    private const int _snapshotInterval = 15000;

    /// <summary>
    /// Every message delegate handed to the native library is added here, which keeps it reachable
    /// for as long as this view model lives.
    /// </summary>
    private List<FUNMsgCB> Ls__snapShotMsgCallback = new List<FUNMsgCB>();
    private List<FUNDataCB> Ls_snapShotDataCallback = new List<FUNDataCB>();

    private IEventAggregator _eventAggregator;
    private IMediaNetService _networkService;
    private IAppSettingService _appSettingService;

    [ImportingConstructor]
    public SnapShotMonitorViewModel(IAppSettingService appSettingService, IEventAggregator eventAggregator, IMediaNetService networkService)
    {
      // The collection must exist before Subscribe, because the log handler reads and changes it.
      SnapshotDataSource = new ObservableCollection<SnapshotEventModel>();

      InitCommand();
      // InitIoc must run before Subscribe, since Subscribe calls GetEvent on _eventAggregator.
      InitIoc(appSettingService, eventAggregator, networkService);

      InitCallbacks();

      Subscribe();

      // System.Timers.Timer repeats by default, so the Elapsed handler stops it before ending the
      // snapshot.
      _snapshotTimer = new Timer(_snapshotInterval);
      _snapshotTimer.Elapsed += SnapshotTimer_Elapsed;
    }

    #region Properties
    public ICommand ExportCommand { get; private set; }
    public ICommand ShowSnapshotFileCommand { get; private set; }
    public ICommand MouseDoubleClickCommand { get; private set; }

    public ObservableCollection<SnapshotEventModel> SnapshotDataSource { get; set; }
    #endregion

    #region private method

    private void InitCommand()
    {
      ExportCommand = new DelegateCommand(OnExport);
      ShowSnapshotFileCommand = new DelegateCommand<SnapshotEventModel>(OnShowSnapshotFile);
      MouseDoubleClickCommand = new DelegateCommand<SnapshotEventModel>(OnShowSnapshotFile);
    }

    private void OnShowSnapshotFile(SnapshotEventModel data)
    {
      if (data == null)
      {
        return;
      }
      // Blank paths are rejected; an http path passes without a check, while any other path must
      // exist as a local file.
      if (string.IsNullOrWhiteSpace(data.FilePath) || (!data.FilePath.ToLower().StartsWith("http") && !File.Exists(data.FilePath)))
      {
        return;
      }
      var filename = Path.GetFileName(data.FilePath);
      var type = MediaType.Image;

      var media = new MediaViewModel { MediaType = type, Title = filename };
      if (data.IsFromSnapshotTask)
      {
        //如果是拍照任务，先下载到本地临时文件，然后再打开
        var randomFileName = Path.GetTempFileName();
        var downLoad = Download(data.FilePath, randomFileName);
        if (downLoad)
        {
          media.UrlSource = randomFileName;
          // DownLoadUrl keeps the remote address while UrlSource points at the local copy.
          media.DownLoadUrl = data.FilePath;
        }
      }
      else
      {
        //远程抓拍，本地打开
        media.UrlSource = data.FilePath;
      }

      _eventAggregator.GetEvent<ShowMediaViewEvent>().Publish(media);
    }

    private void OnExport()
    {
      // Takes the same monitor as the AddSnapShotLogEvent handler, so the rows come from one
      // consistent state of the list; every exit path releases it.
      Monitor.Enter(this);
      if (SnapshotDataSource.Count == 0)
      {
        Monitor.Exit(this);
        ShowTip(ResourceHelper.FindKey("NoDataToExport"));
        return;
      }

      var scope = new DataTable(ResourceHelper.FindKey("MonitorSnapshotHeader"));
      // Column order must match the row[0] to row[6] writes below.
      scope.Columns.AddRange(new[]
      {
        new DataColumn(ResourceHelper.FindKey("SnapshotIndexColHeader")),
        new DataColumn(ResourceHelper.FindKey("SnapshotTimeColHeader")), 
        new DataColumn(ResourceHelper.FindKey("SnapshotDeviceColHeader")),
        new DataColumn(ResourceHelper.FindKey("SnapshotChannelColHeader")),
        new DataColumn(ResourceHelper.FindKey("SnapshotTypeColHeader")), 
        new DataColumn(ResourceHelper.FindKey("SnapshotStatusColHeader")),
        new DataColumn(ResourceHelper.FindKey("SnapshotFileColHeader")),
      });


      for (int i = 0; i < SnapshotDataSource.Count; i++)
      {
        var row = scope.NewRow();
        row[0] = SnapshotDataSource[i].Index;
        row[1] = SnapshotDataSource[i].EventTime.ToString("yyyy-MM-dd HH:mm:ss");
        row[2] = SnapshotDataSource[i].DevName;
        row[3] = SnapshotDataSource[i].ChannelName;
        row[4] = SnapshotDataSource[i].SnapshotType;
        row[5] = SnapshotDataSource[i].Status;
        row[6] = SnapshotDataSource[i].FilePath;
        scope.Rows.Add(row);
      }

      // The lock is released before publishing, so export handlers do not run while holding it.
      Monitor.Exit(this);

      // The file name is the table name plus "_" and a yyyyMMddHHmmss timestamp.
      var export = new ExportModel { FileName = scope.TableName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"), Data = scope };
      _eventAggregator.GetEvent<ExportDataEvent>().Publish(export);
    }

    private bool Download(string url, string localfile)
    {
      var flag = false;
      //打开上次下载的文件 
      long startPos = 0;
      FileStream fs;
      // An existing non-empty file counts as already downloaded and returns true without any
      // request; an empty or missing file is created anew.
      if (File.Exists(localfile))
      {
        if (File.ReadAllBytes(localfile).Length != 0)
        {
          return true;
        }
        fs = new FileStream(localfile, FileMode.Create);
        startPos = 0;
      }
      else
      {
        fs = new FileStream(localfile, FileMode.Create);
        startPos = 0;
      }
      try
      {
        HttpWebRequest request;

        //打开网络连接  
        request = (HttpWebRequest)WebRequest.Create(url);

        // startPos is set to 0 on both branches above, so the request starts at the beginning of
        // the remote file.
        if (startPos > 0)
          //断点续传核心,设置远程访问文件流的起始位置
          request.AddRange((int)startPos);

        var stream = request.GetResponse().GetResponseStream();
        try
        {
          try
          {
            //写入文件流
            var buffer = new byte[512];
            var size = stream.Read(buffer, 0, buffer.Length);
            while (size > 0)
            {
              fs.Write(buffer, 0, size);
              size = stream.Read(buffer, 0, buffer.Length);
            }
          }
          catch (Exception)
          {
            
          }
        }
        finally
        {
          if (stream != null)
          {
            stream.Close();
          }
        }
        // Reached once the read loop ends or its exception is caught; only errors in creating the
        // request or getting the response lead to false.
        flag = true;
      }
      catch (Exception)
      {
        flag = false;
      }
      finally
      {
        // The local file is closed on every path, including failures.
        fs.Close();
      }
      return flag;
    }

    private void ShowTip(string message)
    {
      _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
    }

    private void InitIoc(IAppSettingService appSettingService, IEventAggregator eventAggregator, IMediaNetService networkService)
    {
      _appSettingService = appSettingService;
      _eventAggregator = eventAggregator;
      _networkService = networkService;
    }

    private void InitCallbacks()
    {
    }

    private void SnapshotTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      // Stops the repeating timer so EndSnapshot runs once per elapsed run.
      _snapshotTimer.Stop();

      EndSnapshot();
    }

    //拍照数据回调
    private void SnapShotDataCallback(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr)
    {
      if (_snapShotFile != null && _snapShotFile.CanWrite)
      {
        try
        {
          // Each chunk is copied from native memory and written at offset nPos, so chunks land in
          // place even when they come out of order.
          var buff = new byte[nLen];
          Marshal.Copy(pBuf, buff, 0, nLen);
          _snapShotFile.Position = nPos;
          _snapShotFile.Write(buff, 0, nLen);
        }
        catch (Exception e1)
        {
          AddClientLog(e1.Message, e1);
        }
      }
    }

    //拍照消息回调
    private void SnapShotMsgCallback(int nMsg, IntPtr pUsr)
    {
      switch (nMsg)
      {
        // A snapshot-end message is a success only while _isSnapshot is set, so a repeated end
        // message does nothing.
        case (int)FunMsgType.MEIAPLAY_MSG_SNAPEND:
          if (_snapshotTimer != null)
          {
            _snapshotTimer.Stop();
          }
          if (_isSnapshot)
          {
            _isSnapshot = false;
            AddClientLog(_tipPrefix + " finished snapshot...", null);
            AddSysEvent(_tipPrefix + ResourceHelper.FindKey("SnapshotSuccessTip"));
            _snapShotFile?.Close();
            NotifySnapshotMonitor(true);
            StopSnapshot();
          }
          break;
        // Progress and not-found messages are ignored and leave the run and its timer going.
        case (int)FunMsgType.MEDIAPLAY_MSG_PROGRESS_PLAY:
        case (int)FunMsgType.MEDIAPLAY_MSG_PROGRESS_BACKPLAY:
        case (int)FunMsgType.MEIAPLAY_MSG_TSNOTFOUND:
          break;
        // Any other message code ends the run as a failure.
        default:
          if (_snapshotTimer != null)
          {
            _snapshotTimer.Stop();
          }
          EndSnapshot();
          break;
      }
    }

    //拍照失败时的清理
    private void EndSnapshot()
    {
      // Shared failure path for the timer and unknown messages: the partial file is deleted and an
      // empty-path failure entry is logged.
      _isSnapshot = false;
      AddClientLog(_tipPrefix + " snapshot failed...", null);
      AddSysEvent(_tipPrefix + ResourceHelper.FindKey("SnapshotFailedTip"));
      _snapShotFile?.Close();
      File.Delete(_snapShotFilePath);
      NotifySnapshotMonitor(false);
      StopSnapshot();
    }

    private void Subscribe()
    {
      // SnapShotNew runs on a background thread; the true argument keeps a strong reference to the
      // subscription.
      _eventAggregator.GetEvent<SnapShotEvent>().Subscribe(SnapShotNew, ThreadOption.BackgroundThread, true);

      _eventAggregator.GetEvent<AddSnapShotLogEvent>().Subscribe(log =>
      {
        lock (this)
        {
          // Index -1 or 0 gets Count+1, but only an entry added to an empty list keeps an index it
          // brings; the other branches overwrite it.
          if (log.Index == -1 || log.Index == 0)
          {
            //截图记录序号自动生成
            log.Index = SnapshotDataSource.Count + 1;
          }
          _eventAggregator.GetEvent<PlaySnapshotAnimationEvent>().Publish(string.Empty);
          if (SnapshotDataSource.Count == 0)
          {
            SnapshotDataSource.Add(log);
          }
          else if (SnapshotDataSource.Count >= 1000)
          {
            // At 1000 entries the list is cleared and restarted with this entry as index 1.
            SnapshotDataSource.Clear();
            log.Index = 1;
            SnapshotDataSource.Add(log);
          }
          else
          {
            // Example: with indexes 3, 7 and 5 present the new entry gets 8, even if earlier
            // entries were removed.
            log.Index = Math.Max(SnapshotDataSource.Max(s => s.Index), 0) + 1;
            var inserted = false;
            for (var i = 0; i < SnapshotDataSource.Count; i++)
            {
              // Inserts before the first older entry. A log with no older entry matches
              // nothing and is appended at the end.
              if (SnapshotDataSource[i].EventTime < log.EventTime)
              {
                SnapshotDataSource.Insert(i, log);
                inserted = true;
                break;
              }
            }
            if (!inserted)
            {
              SnapshotDataSource.Add(log);
            }
          }
        }
      }, 
      ThreadOption.BackgroundThread, true);
    }

    //拍照通知
    private void NotifySnapshotMonitor(bool isSuccess)
    {
      // The entry is built on the UI thread; its Count+1 index is provisional, since the log
      // handler renumbers it unless the list is empty.
      DispatcherHelper.CheckBeginInvokeOnUI(() => 
        {
          lock (this)
          {
            var log = new SnapshotEventModel()
            {
              Index = SnapshotDataSource.Count + 1,
              DevName = _currentSnapshotDev?.DevName,
              ChannelName = _currentSnapshotDev?.ChannelName,
              EventTime = DateTime.Now,
              SnapshotType = ResourceHelper.FindKey("RemoteSnapShot"),
              Status = isSuccess ? ResourceHelper.FindKey("SnapShotSuccess") : ResourceHelper.FindKey("SnapShotFailed"),
              FilePath = isSuccess ? _snapShotFilePath : string.Empty
            };

            _eventAggregator.GetEvent<AddSnapShotLogEvent>().Publish(log);
          }
        });
    }

    //拍照
    private void SnapShotNew(SnapShotParamModel param)
    {
      // ChannelIndex is zero-based, so channel index 0 is logged as ch:1.
      CommonHelper.Info($"snapshot request,devName:{param.DevName},ch:{param.ChannelIndex + 1}");

      // The request is handed to SnapshotManager as a DeviceSnapshot task instead of being run
      // here.
      var task = new DeviceSnapshot(param);
      SnapshotManager.Instance.AddNewSnapshotTask(task);
    }

    //拍照
    private void SnapShot(SnapShotParamModel param)
    {
      if (param == null)
      {
        return;
      }
      if (IsSnapshot())
      {
        // Only one snapshot may run at a time; a second request only shows a confirm tip.
        _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("IsSnapshotTip"), ShowConfirm = true});
        return;
      }

      _isSnapshot = true;
      _tipPrefix = "(" + param.DevName + "," + param.ChannelName + ")";
      var flag = OpenFileDown(param);//打开抓拍文件
      if (flag)
      {
        _snapshotTimer.Start();
        _currentSnapshotDev = param;

        AddClientLog(_tipPrefix + " start snapshot...", null);
        var message = _tipPrefix + ResourceHelper.FindKey("StartSnapshotTip");
        AddSysEvent(message); //添加到监控中心

        // Callbacks are set before StartSnapshot, so messages and data from the start of the run
        // reach this view model.
        _networkService.OpenSnapshot(ref _snapShotHandle, param.DevId, param.ChannelIndex);
        var msgCallbak = new FUNMsgCB(SnapShotMsgCallback);
        Ls__snapShotMsgCallback.Add(msgCallbak);

        var dataCallback = new FUNDataCB(SnapShotDataCallback);
        Ls_snapShotDataCallback.Add(dataCallback);

        _networkService.SetSnapMsgCB(_snapShotHandle, this.GetHandle(), msgCallbak);
        _networkService.SetSnapDataCB(_snapShotHandle, this.GetHandle(), dataCallback);
        _networkService.StartSnapshot(_snapShotHandle);
      }
      else
      {
        AddClientLog(_tipPrefix + " snapshot failed...", null);
        var message = _tipPrefix + ResourceHelper.FindKey("SnapshotFailedTip");
        AddSysEvent(message); //添加到监控中心
      }
    }

    //创建文件流，准备接收拍照数据
    private bool OpenFileDown(SnapShotParamModel param)
    {
      try
      {
        // Default folder is GPS_DOWNLOAD\CAPTURE_IMAGE on the application's drive root, used when
        // the IMGPATH setting of CONFIG is absent.
        var parentPath = Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "GPS_DOWNLOAD");
        var path = Path.Combine(_appSettingService.GetAppSetting("CONFIG", "IMGPATH", Path.Combine(parentPath, "CAPTURE_IMAGE")), param.DevName + "(" + param.DevId + ")");
        path = Path.Combine(path, DateTime.Now.ToString("yyyy-MM-dd"));
        if (!Directory.Exists(path))
        {
          Directory.CreateDirectory(path);
        }
        // Files go to <IMGPATH>\DevName(DevId)\yyyy-MM-dd\ChannelName-yyyyMMdd-HHmmss.BMP;
        // FileMode.Create overwrites a file already at that path.
        _snapShotFilePath = Path.Combine(path, param.ChannelName + "-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".BMP");
        _snapShotFile = File.Open(_snapShotFilePath, FileMode.Create);
        return true;
      }
      catch (Exception e1)
      {
        AddClientLog(e1.Message, e1);
        return false;
      }
    }

    //关闭下载文件
    private void CloseFileDown()
    {
      if (_snapShotFile != null)
      {
        _snapShotFile.Close();
        _snapShotFile = null;
      }
    }

    //停止抓拍
    private void StopSnapshot()
    {
      // Native stop and close are queued to the UI thread, while the file is closed at once on the
      // calling thread.
      if (_snapShotHandle != 0)
      {
        DispatcherHelper.CheckBeginInvokeOnUI(() => {
          _networkService.StopSnapshot(_snapShotHandle);
          _networkService.CloseSnapshot(_snapShotHandle);
          _snapShotHandle = 0;
        });
      }
      CloseFileDown();
    }

    //是否正进行抓拍 
    private bool IsSnapshot()
    {
      return _isSnapshot;
    }

    private void AddClientLog(string message, Exception e)
    {
      _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog() { Content = message, ExceptionInfo = e });
    }

    private void AddSysEvent(string content)
    {
      _eventAggregator.GetEvent<AddSysLogToMonitorEvent>().Publish(new EventLogModel { EventContent = content, EventTime = DateTime.Now });
    }

    #endregion
  }
}
