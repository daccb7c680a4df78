using System;

namespace NewClientWpf.Infrastructure
{
    /// <summary>
    /// A picture, audio or video to show in the media view, with the optional handling buttons and
    /// their callbacks.
    /// </summary>
    public class MediaViewModel : BaseDialogViewModel
    {
        private MediaType _mediaType;
        public MediaType MediaType { get => _mediaType; set => Set(() => MediaType, ref _mediaType, value); }
        private string _urlSource;
        public string UrlSource { get => _urlSource; set => Set(() => UrlSource, ref _urlSource, value); }
        private string _downLoadUrl;
        public string DownLoadUrl { get => _downLoadUrl; set => Set(() => DownLoadUrl, ref _downLoadUrl, value); }
        private string _devId;
        public string DevId { get => _devId; set => Set(() => DevId, ref _devId, value); }
        private bool _showExport = true;
        public bool ShowExport { get => _showExport; set => Set(() => ShowExport, ref _showExport, value); }
        private bool _showHandleButton;
        public bool ShowHandleButton { get => _showHandleButton; set => Set(() => ShowHandleButton, ref _showHandleButton, value); }
        private Action _successCallback;
        public Action SuccessCallback { get => _successCallback; set => Set(() => SuccessCallback, ref _successCallback, value); }
        private Action _failedCallback;
        public Action FailedCallback { get => _failedCallback; set => Set(() => FailedCallback, ref _failedCallback, value); }
        private Action _phoneCommandCallback;
        public Action PhoneCommandCallback { get => _phoneCommandCallback; set => Set(() => PhoneCommandCallback, ref _phoneCommandCallback, value); }
        private Action<string,string,uint> _handleCommandCallback;
        /// <summary>Handling method, device id and record type.</summary>
        public Action<string,string,uint> HandleCommandCallback { get => _handleCommandCallback; set => Set(() => HandleCommandCallback, ref _handleCommandCallback, value); }
    }
}
