/*
 * Shows a device's audio and video properties in a dialog. On load it sends a "getAvSettings"
 * request for the device id given to the constructor. When the reply arrives it turns the numeric
 * codes in the response into display strings and stores them in bindable properties. The private
 * Convert methods each map a code through a fixed switch and fall back to an empty string for any
 * code they do not list. IsBusy is set before the request and cleared on every exit path of both
 * callbacks, so the view can show a busy state for the whole round trip.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System.Windows;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Resolves its services from the global service locator rather than taking them as constructor
    /// parameters, so it can be created with nothing but a device id.
    /// </summary>
    public class AVPropertyViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// devId must be known before OnLoaded runs, because it becomes devIdnos of the request.
        /// Storing it after the command is built causes no problem, since the command never reads
        /// it.
        /// </summary>
        public AVPropertyViewModel(string devId)
        {
            this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this._jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();

            // Confirm only publishes CloseSelectDeviceEvent with an empty payload; whatever
            // listens for that event does the closing, and nothing is sent to the device.
            ConfirmCommand = new DelegateCommand(() => { this._eventAggregator.GetEvent<CloseSelectDeviceEvent>().Publish(string.Empty); });
            this._devId = devId;
        }

        public override void OnLoaded()
        {
            // Raised before the request leaves so the busy state covers the whole wait; each
            // callback below clears it again.
            IsBusy = true;
            AvPropertyRequestModel requestModel = new AvPropertyRequestModel { Cmd = "getAvSettings", devIdnos = _devId };
            _jt808NetService.WebSocketRequest(requestModel, (result) =>
            {
                // A nonzero ErrorCode is treated as failure: its ErrorMsg is shown as a tip and
                // the method returns before any property is updated.
                var response = JsonConvert.DeserializeObject<AvPropertyResponseModel>(result);
                if (response.ErrorCode != 0)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = response.ErrorMsg });
                    IsBusy = false;
                    return;
                }
                // Codes go through the tables below, while counts and frame length are copied
                // unchanged. For example, an AudioCodec of 19 becomes "AAC" and a SampleRate of 2
                // becomes "44.1".
                AudioCodec = ConvertAudioCodec(response.AvPropertyModel.AudioCodec);
                ChannelCount = response.AvPropertyModel.ChannelCount;
                SampleRate = ConvertSampleRate(response.AvPropertyModel.SampleRate);
                BitsPerSample = ConvertBitsPerSample(response.AvPropertyModel.BitsPerSample);
                FrameLength = response.AvPropertyModel.FrameLength;
                AudioOutputSupported = ConvertAudioOutputSupported(response.AvPropertyModel.AudioOutputSupported);
                MaxAudioChannelCount = response.AvPropertyModel.MaxAudioChannelCount;
                // The video codec goes through the same table as the audio codec, which also holds
                // video entries: 98 "H.264", 99 "H.265", 100 "AVS" and 101 "SVAC".
                VideoCodec = ConvertAudioCodec(response.AvPropertyModel.VideoCodec);
                MaxVideoChannleCount = response.AvPropertyModel.MaxVideoChannleCount;
                // On success a tip carrying the response's ErrorMsg is published as well, and then
                // IsBusy is cleared.
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = response.ErrorMsg });
                IsBusy = false;
            },
            () =>
            {
                // The second callback handles the failure path: it shows the localized "Failed"
                // text and clears IsBusy, leaving any values shown earlier in place.
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Failed") });
                IsBusy = false;
            }, 30000);
        }

        #region UI绑定属性

        public ICommand ConfirmCommand { get; private set; }
        /// <summary>
        /// Device identifier sent with every request; it is assigned only in the constructor.
        /// </summary>
        private string _devId;

        private string _audioCodec;
        /// <summary>
        /// Each property below raises change notification through Set, so the bound fields refresh
        /// when the reply callback assigns them.
        /// </summary>
        public string AudioCodec
        {
            get { return _audioCodec; }
            set { Set(() => AudioCodec, ref _audioCodec, value); }
        }

        private int _channelCount;
        public int ChannelCount
        {
            get { return _channelCount; }
            set { Set(() => ChannelCount, ref _channelCount, value); }
        }

        private string _sampleRate;
        public string SampleRate
        {
            get { return _sampleRate; }
            set { Set(() => SampleRate, ref _sampleRate, value); }
        }

        private string _bitsPerSample;
        public string BitsPerSample
        {
            get { return _bitsPerSample; }
            set { Set(() => BitsPerSample, ref _bitsPerSample, value); }
        }

        private uint _frameLength;
        public uint FrameLength
        {
            get { return _frameLength; }
            set { Set(() => FrameLength, ref _frameLength, value); }
        }

        private string _audioOutputSupported;
        public string AudioOutputSupported
        {
            get { return _audioOutputSupported; }
            set { Set(() => AudioOutputSupported, ref _audioOutputSupported, value); }
        }

        private int _maxAudioChannelCount;
        public int MaxAudioChannelCount
        {
            get { return _maxAudioChannelCount; }
            set { Set(() => MaxAudioChannelCount, ref _maxAudioChannelCount, value); }
        }

        private string _videoCodec;
        public string VideoCodec
        {
            get { return _videoCodec; }
            set { Set(() => VideoCodec, ref _videoCodec, value); }
        }

        private int _maxVideoChannleCount;
        public int MaxVideoChannleCount
        {
            get { return _maxVideoChannleCount; }
            set { Set(() => MaxVideoChannleCount, ref _maxVideoChannleCount, value); }
        }

        #endregion UI绑定属性



        #region 转换码流参数

        /// <summary>
        /// 转换音频压缩格式
        /// </summary>
        /// <param name="audioCodec"></param>
        /// <returns></returns>
        private string ConvertAudioCodec(int audioCodec)
        {
            // The result is an empty string for any code not listed, including 0 and the gap from
            // 29 to 90, so an unknown codec shows as a blank field rather than a number.
            var result = string.Empty;
            switch (audioCodec)
            {
                case 1:
                    result = "G.721";
                    break;
                case 2:
                    result = "G.722";
                    break;
                case 3:
                    result = "G.723";
                    break;
                case 4:
                    result = "G.728";
                    break;
                case 5:
                    result = "G.729";
                    break;
                case 6:
                    result = "G.711A";
                    break;
                case 7:
                    result = "G.711U";
                    break;
                case 8:
                    result = "G.726";
                    break;
                case 9:
                    result = "G.729A";
                    break;
                case 10:
                    result = "DVI_3";
                    break;
                case 11:
                    result = "DVI_4";
                    break;
                case 12:
                    result = "DVI_8K";
                    break;
                case 13:
                    result = "DVI_16K";
                    break;
                case 14:
                    result = "LPC";
                    break;
                case 15:
                    result = "S16BE_STEREO";
                    break;
                case 16:
                    result = "S16BE_MONO";
                    break;
                case 17:
                    result = "MEPGAUDIO";
                    break;
                case 18:
                    result = "LPCM";
                    break;
                case 19:
                    result = "AAC";
                    break;
                case 20:
                    result = "WMA9STD";
                    break;
                case 21:
                    result = "HEAAC";
                    break;
                case 22:
                    result = "PCM_VOICE";
                    break;
                case 23:
                    result = "PCM_AUDIO";
                    break;
                case 24:
                    result = "ACCLC";
                    break;
                case 25:
                    result = "MP3";
                    break;
                case 26:
                    result = "ADPCMA";
                    break;
                case 27:
                    result = "MP4AUDIO";
                    break;
                case 28:
                    result = "AMR";
                    break;
                case 91:
                    // Code 91 yields a fixed Chinese label instead of a codec name.
                    result = "透传";
                    break;
                case 98:
                    result = "H.264";
                    break;
                case 99:
                    result = "H.265";
                    break;
                case 100:
                    result = "AVS";
                    break;
                case 101:
                    result = "SVAC";
                    break;
            }

            return result;
        }

        /// <summary>
        /// 转换音频采样率
        /// </summary>
        /// <param name="sampleRate"></param>
        /// <returns></returns>
        public string ConvertSampleRate(int sampleRate)
        {
            // The sample-rate code is an index from 0 to 3 into four rates, returned as bare
            // numbers with no unit; for example, 1 gives "22.05". Any other code gives an empty
            // string.
            var result = string.Empty;
            switch (sampleRate)
            {
                case 0:
                    result = "8";
                    break;

                case 1:
                    result = "22.05";
                    break;

                case 2:
                    result = "44.1";
                    break;

                case 3:
                    result = "48";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 转换音频采样位数
        /// </summary>
        /// <param name="bitsPerSample"></param>
        /// <returns></returns>
        public string ConvertBitsPerSample(int bitsPerSample)
        {
            // Code 0, 1 or 2 gives "8", "16" or "32"; any other value yields an empty string.
            var result = string.Empty;
            switch (bitsPerSample)
            {
                case 0:
                    result = "8";
                    break;
                case 1:
                    result = "16";
                    break;
                case 2:
                    result = "32";
                    break;
            }
            return result;
        }

        /// <summary>
        /// 转换音频输出支持情况
        /// </summary>
        /// <param name="audioOutputSupported"></param>
        /// <returns></returns>
        public string ConvertAudioOutputSupported(int audioOutputSupported)
        {
            // Codes 0 and 1 map to localized "not supported" and "supported" texts looked up
            // through ResourceHelper; other values give an empty string.
            var result = string.Empty;
            switch (audioOutputSupported)
            {
                case 0:
                    result = ResourceHelper.FindKey("Jt808VideoProperty_AudioOutputNotSupportedDesc");
                    break;
                case 1:
                    result = ResourceHelper.FindKey("Jt808VideoProperty_AudioOutputSupportedDesc");
                    break;
            }
            return result;
        }

        #endregion 转换码流参数
    }
}
