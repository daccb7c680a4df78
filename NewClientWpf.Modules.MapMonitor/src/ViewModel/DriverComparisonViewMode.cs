/*
 * Backs the driver comparison dialog. The constructor stores one ReportDriverInfoResultDataModel,
 * and OnLoaded, run through LoadCommand, copies its fields into bindable properties. Two download
 * commands save either the platform face photo or the device-uploaded photo to a file picked in a
 * save dialog. They download in the background and report the outcome through ShowTipEvent.
 * InitIoc runs in the constructor and must precede any download, since it resolves the event
 * aggregator that the tip messages use.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.MapMonitor.ViewModel
{
    public class DriverComparisonViewMode : BaseDialogViewModel
    {
        //加入事件聚合器
        private IEventAggregator _eventAggregator;
        IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        private INetworkService _networkService;
        private string _PlatformPhotoUrl;
        private string _UploadPhotoUrl;
        private string _GpsDateTime;
        private string _PlateNo;
        private string _PicFormat;
        private string _Result;
        private int _compareResult;
        private string _SimilarDegreeThresholdStr;
        private double _SimilarDegree;
        private string _SimilarType;
        private string _Location;
        private bool _EnablePrev = true;
        private bool _EnableNext = true;
       /// <summary>
       /// The model is only stored here, and nothing is shown until OnLoaded runs.
       /// </summary>
       public  DriverComparisonViewMode(ReportDriverInfoResultDataModel model)
        {
            this.Model = model;
           
            InitIoc();
        }

        #region 命令

        public ICommand CloseCommand { get; private set; }
        public DelegateCommand LoadCommand { get; private set; }
        public DelegateCommand PlatformImageDownloadCommand { get; private set; }
        public DelegateCommand DeviceUploadImageDownloadCommand { get; private set; }

        #endregion

        #region ViewModel

        /// <summary>
        /// 当前人脸索引
        /// </summary>
        private int FaceIndex { get; set; }

        /// <summary>
        /// Source data for the dialog, set once in the constructor and read by OnLoaded.
        /// </summary>
        private ReportDriverInfoResultDataModel Model { get; set; }
        /// <summary>
        /// 能否请求上一条
        /// </summary>
        public bool EnablePrev
        {
            get { return _EnablePrev; }
            set { this.Set(() => EnablePrev, ref _EnablePrev, value); }
        }


        /// <summary>
        /// 能否请求下一条
        /// </summary>
        public bool EnableNext
        {
            get { return _EnableNext; }
            set { this.Set(() => EnableNext, ref _EnableNext, value); }
        }
        public string PlatformPhotoUrl
        {
            get { return _PlatformPhotoUrl; }
            set { this.Set(() => PlatformPhotoUrl, ref _PlatformPhotoUrl, value); }
        }
        public string UploadPhotoUrl
        {
            get { return _UploadPhotoUrl; }
            set { this.Set(() => UploadPhotoUrl, ref _UploadPhotoUrl, value); }
        }
        public string GpsDateTime
        {
            get { return _GpsDateTime; }
            set { this.Set(() => GpsDateTime, ref _GpsDateTime, value); }
        }
        public string PlateNo
        {
            get { return _PlateNo; }
            set { this.Set(() => PlateNo, ref _PlateNo, value); }
        }
        public string PicFormat
        {
            get { return _PicFormat; }
            set { this.Set(() => PicFormat, ref _PicFormat, value); }
        }
        public string Result
        {
            get { return _Result; }
            set { this.Set(() => Result, ref _Result, value); }
        }
        public int CompareResult
        {
            get { return _compareResult; }
            set { this.Set(() => CompareResult, ref _compareResult, value); }
        }
        public string SimilarDegreeThresholdStr
        {
            get { return _SimilarDegreeThresholdStr; }
            set { this.Set(() => SimilarDegreeThresholdStr, ref _SimilarDegreeThresholdStr, value); }
        }
        public double SimilarDegree
        {
            get { return _SimilarDegree; }
            set { this.Set(() => SimilarDegree, ref _SimilarDegree, value); }
        }
        public string SimilarType
        {
            get { return _SimilarType; }
            set { this.Set(() => SimilarType, ref _SimilarType, value); }
        }
        public string Location
        {
            get { return _Location; }
            set { this.Set(() => Location, ref _Location, value); }
        }

        #endregion


        private void InitIoc()
        {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            LoadCommand = new DelegateCommand(this.OnLoaded);
            DeviceUploadImageDownloadCommand = new DelegateCommand(DeviceUploadImageDownload);
            PlatformImageDownloadCommand = new DelegateCommand(PlatformImageDownload);

        }

        /// <summary>
        /// Does nothing when UploadPhotoUrl is empty. Otherwise it suggests the URL's last path
        /// segment as the file name and downloads only if the user confirms the dialog.
        /// </summary>
        private void DeviceUploadImageDownload()
        {

            if (!string.IsNullOrEmpty(UploadPhotoUrl))
            {
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                // The filter only offers .jpeg; the name the user picks is used as the save path
                // unchanged.
                dialog.Filter = "image Files(.jpeg)|.jpeg";
                dialog.RestoreDirectory = true;
                dialog.FileName = Path.GetFileName(UploadPhotoUrl); //缺省文件名  
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string downloadUrlText = dialog.FileName.ToString();
                    this.DownLoadImage(this.UploadPhotoUrl, downloadUrlText);
                }
            }


        }

        /// <summary>
        /// Same flow as DeviceUploadImageDownload, applied to the platform library photo.
        /// </summary>
        private void PlatformImageDownload()
        {
          

           if (!string.IsNullOrEmpty(PlatformPhotoUrl))
           {
               System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
               dialog.Filter = "image Files(.jpeg)|.jpeg";
               dialog.RestoreDirectory = true;
               dialog.FileName = Path.GetFileName(PlatformPhotoUrl); //缺省文件名  
               if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
               {
                   string downloadUrlText = dialog.FileName.ToString();
                   this.DownLoadImage(this.PlatformPhotoUrl, downloadUrlText);
               }
           }

        }
        /// <summary>
        /// Starts an asynchronous download and returns at once. The catch only sees errors raised
        /// while starting, such as a URL the Uri constructor rejects. Transfer failures arrive
        /// later in Mywebclient_DownloadFileCompleted.
        /// </summary>
        public void DownLoadImage( string url, string savePath)
        {
            try
            {
                System.Net.WebClient mywebclient = new System.Net.WebClient();
                mywebclient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Mywebclient_DownloadFileCompleted);
                mywebclient.DownloadFileAsync(new System.Uri(url), savePath);
            }
            catch (Exception )
            {            
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = ResourceHelper.FindKey("RecordRDownFail")
                });
    
            }
        }

        /// <summary>
        /// Success is reported only when the download finished without an error and was not
        /// cancelled; every other outcome shows the failure tip.
        /// </summary>
        private void Mywebclient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            string messageKey = e.Error == null && !e.Cancelled ? "RecordRDownSuc" : "RecordRDownFail";

             _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
                {
                    Message = ResourceHelper.FindKey(messageKey)
                });
        }


        /// <summary>
        /// Called through LoadCommand and shows the single model the dialog was opened with.
        /// </summary>
        public override void OnLoaded()
        {
            ShowFaceIndex(this.Model);
        }

        /// <summary>
        /// 根据当前索引展示信息
        /// </summary>
        /// <param name="item"></param>
        private void ShowFaceIndex(ReportDriverInfoResultDataModel item)
        {
            // PlatformPhotoUrl is empty if the face-library reply had not arrived when the row was
            // opened, and the platform download then does nothing.
            PlatformPhotoUrl = item.FaceUrl;
            UploadPhotoUrl = item.UploadUrl;
            PlateNo = item.PlateNo;
            GpsDateTime = item.GpsDateTime;
            // Similarity arrives in hundredths of a percent, so 9523 becomes 95.23. The threshold
            // below is shown as given, so 80 reads as the label followed by ": 80%".
            SimilarDegree = item.SimilarDegree * 0.01;
            CompareResult = item.Result;
            SimilarType = item.SimilarTypeStr;
            SimilarDegreeThresholdStr = $"{ResourceHelper.FindKey("DriverIdentity_similarDegreeThreshold")}: {item.SimilarDegreeThreshold}%";
            Result = (item.ResultStr);
            Location = item.Pos;
            PicFormat = item.PicFormat;
        }

    }
}
