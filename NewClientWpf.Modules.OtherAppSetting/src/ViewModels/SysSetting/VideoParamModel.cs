/*
 * Holds the video settings that VideoParamViewModel reads from and writes to the VIDEO section of
 * app.ini. The numeric settings are kept as strings exactly as they appear in the file and in the
 * dropdown Value fields. The four flags are booleans that the view model turns into "1" or "0"
 * when saving. Every setter goes through the inherited Set call, so views bind straight to these
 * properties.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
	public class VideoParamModel : ObservableBase
	{
		/*----------------------------视频参数开始--------------------------------------*/
		private string _steam;
		/// <summary>
		/// Save parses both buffer times as integers and refuses to write when the second is not
		/// larger than the first, for example 3 and 3.
		/// </summary>
		private string _bufferTime1;
		private string _bufferTime2;
		/// <summary>
		/// The four timeout strings take their values from the view model's option lists: "0", 1 to
		/// 10, then 15, 30, 45 or 60.
		/// </summary>
		private string _talkMonitorAutoCT;
		private string _videoAutoCT;
		private string _videoNoOprateAutoCT;
		private string _videoTcpDisconentAutoCT;

		/// <summary>
		/// Chosen from "100", "64", "36" or "16". A change here makes the view model show a restart
		/// prompt after saving.
		/// </summary>
		private string _maxVideo;
		/// <summary>
		/// Loading treats any stored text other than "0" as true.
		/// </summary>
		private bool _rgb16;
		private bool _openVideoWidthVoice;
		private bool _savePrePicture;
		private bool _softStartWidthVideo;
		public string Steam
		{
			get { return _steam; }
			set { Set(() => Steam, ref _steam, value); }
		}
		public string BufferTime1
		{
			get { return _bufferTime1; }
			set { Set(() => BufferTime1, ref _bufferTime1, value); }
		}
		public string BufferTime2
		{
			get { return _bufferTime2; }
			set { Set(() => BufferTime2, ref _bufferTime2, value); }
		}
		public string TalkMonitorAutoCT
		{
			get { return _talkMonitorAutoCT; }
			set { Set(() => TalkMonitorAutoCT, ref _talkMonitorAutoCT, value); }
		}
		public string VideoAutoCT
		{
			get { return _videoAutoCT; }
			set { Set(() => VideoAutoCT, ref _videoAutoCT, value); }
		}
		public string VideoNoOprateAutoCT
		{
			get { return _videoNoOprateAutoCT; }
			set { Set(() => VideoNoOprateAutoCT, ref _videoNoOprateAutoCT, value); }
		}
		public string VideoTcpDisconentAutoCT
		{
			get { return _videoTcpDisconentAutoCT; }
			set { Set(() => VideoTcpDisconentAutoCT, ref _videoTcpDisconentAutoCT, value); }
		}
		public string MaxVideo
		{
			get { return _maxVideo; }
			set { Set(() => MaxVideo, ref _maxVideo, value); }
		}
		public bool Rgb16
		{
			get { return _rgb16; }
			set { Set(() => Rgb16, ref _rgb16, value); }
		}
		public bool OpenVideoWidthVoice
		{
			get { return _openVideoWidthVoice; }
			set { Set(() => OpenVideoWidthVoice, ref _openVideoWidthVoice, value); }
		}
		public bool SavePrePicture
		{
			get { return _savePrePicture; }
			set { Set(() => SavePrePicture, ref _savePrePicture, value); }
		}
		public bool SoftStartWidthVideo
		{
			get { return _softStartWidthVideo; }
			set { Set(() => SoftStartWidthVideo, ref _softStartWidthVideo, value); }
		}
		/*----------------------------视频参数结束--------------------------------------*/
	}
}
