/*
 * Shows one driver face-comparison record at a time from DriverInfoData: the platform photo, the
 * device-uploaded photo, similarity, threshold, result and location. The user can step to
 * neighbouring records and save either photo to disk. The constructor keeps the record to open
 * first. LoadCommand then finds that record's position in DriverInfoData, copies its fields into
 * bindable properties through ShowFaceIndex and sets the Prev/Next enable flags. Prev and Next
 * move FaceIndex by one and reuse ShowFaceIndex. The two download commands ask for a target path
 * with a SaveFileDialog and pass it to DownLoadImage, which reports the outcome through a tip
 * event.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms; //主要是引入SaveFileDialog
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel {
    /// <summary>
    /// Each bindable property raises change notification through Set, so the view refreshes
    /// whenever ShowFaceIndex overwrites them.
    /// </summary>
    public class DriverComparisonViewMode : BaseDialogViewModel {

        private IEventAggregator _eventAggregator; //事件总线服务
        private INetworkService _networkService;
        private IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();

        /// <summary>
        /// Both navigation flags start true and are only corrected by EnablePrevNext once a record
        /// has been shown.
        /// </summary>
        private bool _EnablePrev = true;
        public bool EnablePrev { get => _EnablePrev; set => Set(() => EnablePrev, ref _EnablePrev, value); }

        private bool _EnableNext = true;
        public bool EnableNext { get => _EnableNext; set => Set(() => EnableNext, ref _EnableNext, value); }

        private string _PlatformPhotoUrl;
        public string PlatformPhotoUrl { get => _PlatformPhotoUrl; set => Set(() => PlatformPhotoUrl, ref _PlatformPhotoUrl, value); }

        private string _UploadPhotoUrl;
        public string UploadPhotoUrl { get => _UploadPhotoUrl; set => Set(() => UploadPhotoUrl, ref _UploadPhotoUrl, value); }

        private string _GpsDateTime;
        public string GpsDateTime { get => _GpsDateTime; set => Set(() => GpsDateTime, ref _GpsDateTime, value); }

        private string _PlateNo;
        public string PlateNo { get => _PlateNo; set => Set(() => PlateNo, ref _PlateNo, value); }

        private string _PicFormat;
        public string PicFormat { get => _PicFormat; set => Set(() => PicFormat, ref _PicFormat, value); }

        private string _Result;
        public string Result { get => _Result; set => Set(() => Result, ref _Result, value); }

        private string _SimilarDegreeThresholdStr;
        public string SimilarDegreeThresholdStr { get => _SimilarDegreeThresholdStr; set => Set(() => SimilarDegreeThresholdStr, ref _SimilarDegreeThresholdStr, value); }

        /// <summary>
        /// Holds the similarity as a fraction, because ShowFaceIndex divides the record's value by
        /// 100; for example, 85 becomes 0.85.
        /// </summary>
        private double _SimilarDegree;
        public double SimilarDegree { get => _SimilarDegree; set => Set(() => SimilarDegree, ref _SimilarDegree, value); }

        private string _SimilarType;
        public string SimilarType { get => _SimilarType; set => Set(() => SimilarType, ref _SimilarType, value); }

        private string _Location;
        public string Location { get => _Location; set => Set(() => Location, ref _Location, value); }

        public ICommand CloseCommand { get; private set; }
        public DelegateCommand LoadCommand { get; private set; }
        public DelegateCommand PrevCommand { get; private set; }
        public DelegateCommand NextCommand { get; private set; }

        public DelegateCommand PlatformImageDownloadCommand { get; private set; }
        public DelegateCommand DeviceUploadImageDownloadCommand { get; private set; }

        /// <summary>
        /// Position of the displayed record inside DriverInfoData. It comes from IndexOf, so it is
        /// -1 when the shown record is not in the collection.
        /// </summary>
        private int FaceIndex { get; set; }

        /// <summary>
        /// The record passed to the constructor. It only chooses the starting record, but OnLoaded,
        /// PrevRecord and NextRecord all require it to be non-null.
        /// </summary>
        private ReportDriverInfoResultDataModel Model { get; set; }

        /// <summary>
        /// Created empty in InitIoc, so it has to be filled before LoadCommand runs; OnLoaded shows
        /// nothing for an empty collection.
        /// </summary>
        public ObservableCollection<ReportDriverInfoResultDataModel> DriverInfoData { get; set; }

        public DriverComparisonViewMode(ReportDriverInfoResultDataModel model) {
            Model = model;
            InitIoc();
        }

        /// <summary>
        /// Called once from the constructor, so the services and all commands exist before the view
        /// binds to them.
        /// </summary>
        private void InitIoc() {
            _networkService = ServiceLocator.Current.GetInstance<INetworkService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            PrevCommand = new DelegateCommand(PrevRecord);
            NextCommand = new DelegateCommand(NextRecord);
            DriverInfoData = new ObservableCollection<ReportDriverInfoResultDataModel>();
            LoadCommand = new DelegateCommand(OnLoaded);
            DeviceUploadImageDownloadCommand = new DelegateCommand(DeviceUploadImageDownload);
            PlatformImageDownloadCommand = new DelegateCommand(PlatformImageDownload);
        }

        /// <summary>
        /// Does nothing when no upload URL is set. Otherwise it proposes the URL's last path
        /// segment as the file name and starts the download only if the user confirms the dialog.
        /// PlatformImageDownload follows the same steps for the platform photo.
        /// </summary>
        private void DeviceUploadImageDownload() {
            if (!string.IsNullOrEmpty(UploadPhotoUrl)) {
                SaveFileDialog sketchSaveFileDialog = new SaveFileDialog();
                sketchSaveFileDialog.Filter = "image Files(.jpeg)|.jpeg"; //保存文件的类型
                sketchSaveFileDialog.RestoreDirectory = true; //保存对话框是否记忆上次打开的目录
                sketchSaveFileDialog.FileName = Path.GetFileName(UploadPhotoUrl);
                if (sketchSaveFileDialog.ShowDialog() == DialogResult.OK) {
                    string destPath = sketchSaveFileDialog.FileName.ToString(); //获得文件路径
                    DownLoadImage(UploadPhotoUrl, destPath);
                }
            }
        }

        private void PlatformImageDownload() {
            if (!string.IsNullOrEmpty(PlatformPhotoUrl)) {
                SaveFileDialog sketchSaveFileDialog = new SaveFileDialog();
                sketchSaveFileDialog.Filter = "image Files(.jpeg)|.jpeg"; //保存文件的类型
                sketchSaveFileDialog.RestoreDirectory = true; //保存对话框是否记忆上次打开的目录
                sketchSaveFileDialog.FileName = Path.GetFileName(PlatformPhotoUrl);
                if (sketchSaveFileDialog.ShowDialog() == DialogResult.OK) {
                    string destPath = sketchSaveFileDialog.FileName.ToString(); //获得文件路径
                    DownLoadImage(PlatformPhotoUrl, destPath);
                }
            }
        }

        /// <summary>
        ///  处理URL下载视频或文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="savePath">含文件名后缀，如:/home/savepath/fileName.文件后缀</param>
        public void DownLoadImage(string url, string savePath) {
            // The download runs asynchronously, so this method returns before the file is written.
            // The catch only covers errors raised while starting, such as a malformed URL rejected
            // by new Uri; transfer errors arrive later in Mywebclient_DownloadFileCompleted.
            try {
                WebClient mywebclint = new WebClient();
                mywebclint.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Mywebclient_DownloadFileCompleted);
                mywebclint.DownloadFileAsync(new Uri(url), savePath);
            } catch (Exception) {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("RecordRDownFail") });
            }
        }

        //下载完成之后执行的方法
        void Mywebclient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
            // Error is set when the asynchronous download failed; in that case only the failure
            // tip is shown and the success tip is skipped.
            if (e.Error != null) {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("RecordRDownFail") });
                return;
            }
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("RecordRDownSuc") });
        }

        public override void OnLoaded() {
            // Both a non-empty collection and the start record are required; otherwise all fields
            // stay empty and both navigation flags keep their initial true values.
            if (DriverInfoData != null && DriverInfoData.Count > 0 && Model != null) {
                ShowFaceIndex(Model);
                EnablePrevNext();
            }
        }

        private void ShowFaceIndex(ReportDriverInfoResultDataModel item) {
            // IndexOf uses the collection's equality comparison, and the resulting index drives
            // both navigation and the enable flags.
            FaceIndex = DriverInfoData.IndexOf(item);
            PlatformPhotoUrl = item.FaceUrl;
            UploadPhotoUrl = item.UploadUrl;
            PlateNo = item.PlateNo;
            GpsDateTime = item.GpsDateTime;
            SimilarDegree = (item.SimilarDegree * 1.0) / 100.0;
            SimilarType = item.SimilarTypeStr;
            // Puts the localized label first, then the threshold and a percent sign; for example,
            // a threshold of 80 gives the label text followed by 80%.
            SimilarDegreeThresholdStr = string.Format("{0}{1}%", ResourceHelper.FindKey("DriverIdentity_similarDegreeThreshold"), item.SimilarDegreeThreshold);
            Result = item.ResultStr;
            Location = item.Pos;
            PicFormat = item.PicFormat;
            // Recomputes the flags after every move so the buttons match the new position.
            EnablePrevNext();
        }

        //前一条记录
        private void PrevRecord() {
            // The FaceIndex > 0 test keeps the step inside the collection, so at the first record
            // the command does nothing.
            if (DriverInfoData != null && DriverInfoData.Count > 0 && Model != null && FaceIndex > 0) {
                ShowFaceIndex(DriverInfoData[FaceIndex - 1]);
            }
        }

        //后一条记录
        private void NextRecord() {
            // Upper bound check: with 5 records the last valid index is 4, so from index 4 nothing
            // happens.
            if (DriverInfoData != null && DriverInfoData.Count > 0 && Model != null && (FaceIndex < DriverInfoData.Count - 1)) {
                ShowFaceIndex(DriverInfoData[FaceIndex + 1]);
            }
        }

        private void EnablePrevNext() {
            // With zero or one record there is nowhere to move, so both buttons are disabled.
            if (DriverInfoData == null || DriverInfoData.Count <= 1) {
                EnablePrev = false;
                EnableNext = false;
                return;
            }

            // Index 0, or -1 when the record was not found, counts as the start and enables only
            // Next. NextRecord then moves to FaceIndex + 1, which is 0 when starting from -1.
            if (FaceIndex <= 0) {
                EnablePrev = false;
                EnableNext = true;
                return;
            }

            // At the last index only Prev is enabled; any index in between enables both buttons.
            if (FaceIndex >= DriverInfoData.Count - 1) {
                EnablePrev = true;
                EnableNext = false;
                return;
            }

            EnablePrev = true;
            EnableNext = true;
        }
    }
}
