/*
 * Settings page for the video parameters, exported through MEF. The constructor sets the page
 * header and menu type, creates an empty VideoParamModel, resolves the event aggregator, builds
 * the commands and fills the dropdown option lists. When the view loads, LoadedCommand copies the
 * VIDEO section of app.ini from the application folder into the model. Save checks the two buffer
 * times, writes every key back, reloads the video parameters, and then shows either a result tip
 * or, if MaxVideo changed, a restart dialog. Failures while loading or saving are published as
 * client log entries rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System.IO;
using System.Windows.Input;
using System.Windows.Threading;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
	[Export]
	public class VideoParamViewModel : SysSetingBase
	{
		/// <summary>
		/// Nothing is read from the file here; the model stays empty until the view raises
		/// LoadedCommand.
		/// </summary>
		public VideoParamViewModel()
		{
			BlockName = ResourceHelper.FindKey("VideoParamHeader");
			BlockType = (int)AppSettingMenu.VideoSetting;

			videoParamModel = new VideoParamModel();

			// InitIoc must run before anything publishes events, because the load and save error
			// paths use _eventAggregator.
			InitIoc();
			InitCommand();
			InitDataSource();
		}

		/// <summary>
		/// The view binds to this single instance. OnLoaded fills it and Save reads from it.
		/// </summary>
		public VideoParamModel videoParamModel { get; set; }
		/// <summary>
		/// Its Value strings are what Steam holds: "1" is the sub stream and "0" is the main
		/// stream.
		/// </summary>
		public List<KeyValueModel> SteamSource { get; set; }
		/// <summary>
		/// Talk/monitor timeout choices. The selected Value string is stored in TalkMonitorAutoCT
		/// unchanged, and "0" is the first entry.
		/// </summary>
		public List<KeyValueModel> TalkMonitorSource { get; set; }
		/// <summary>
		/// 默认连接超时关闭视频时间
		/// 0：不开启功能
		/// 默认0
		/// </summary>
		public List<KeyValueModel> VideoSource { get; set; }
		/// <summary>
		/// 视频无心跳连接超时关闭时间（单位：分钟） 
		/// 0：不关闭视频
		/// 默认0
		/// </summary>
		public List<KeyValueModel> VideoNoOperateSource { get; set; }
		/// <summary>
		/// 视频Tcp被断开自动关闭时间（单位：分钟）
		/// 0：不关闭视频
		/// 默认0
		/// </summary>
		public List<KeyValueModel> VideoTcpDisconetSource { get; set; }
		/// <summary>
		/// MaxVideo options, from 100 down to 16. The chosen Value string is written to the file as
		/// it stands.
		/// </summary>
		public List<KeyValueModel> MaxVideoSource { get; set; }
		public ICommand LoadedCommand { get; private set; }
		public ICommand UnloadedCommand { get; private set; }

		/// <summary>
		/// Resolved once in InitIoc and used for logging, for the restart dialog and for the save
		/// tip.
		/// </summary>
		private IEventAggregator _eventAggregator;
		private bool _hasLoaded;
		/// <summary>
		/// The MaxVideo value that was last loaded or confirmed. ShowTipMessage compares it with
		/// the current value to decide whether a restart prompt is needed. It starts empty.
		/// </summary>
		private string _prevMaxVideo = string.Empty;

		private void InitIoc()
		{
			// Resolved from the global service locator, because the constructor takes no
			// parameters.
			_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
		}

		private void InitDataSource()
		{
			// The list order sets the dropdown order, largest first. The values match the MaxVideo
			// default of "100" used when loading.
			MaxVideoSource = new List<KeyValueModel>
			{
				new KeyValueModel
				{
					Name = ResourceHelper.FindKey("VideoParaOnehundred"),
					Value = "100"
				},
				new KeyValueModel
				{
					Name = ResourceHelper.FindKey("VideoParaSixtyFour"),
					Value = "64"
				},
				new KeyValueModel
				{
					Name = ResourceHelper.FindKey("VideoParaThirtySix"),
					Value = "36"
				},
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("VideoParaSixteen"),
                    Value = "16"
                }
			};
			// The four timeout lists have identical entries: "0" for no closing, then 1 to 10, 15,
			// 30, 45 and 60. Each dropdown gets its own list instance.
			VideoTcpDisconetSource = new List<KeyValueModel>
			{
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNotClose"),Value = "0"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaOneClose"),Value = "1"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTwoClose"),Value = "2"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThreeClose"),Value = "3"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFourClose"),Value = "4"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFiveClose"),Value = "5"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixClose"),Value = "6"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSevenClose"),Value = "7"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaEightClose"),Value = "8"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNineClose"),Value = "9"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTenClose"),Value = "10"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFifteenClose"),Value = "15"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThirtyClose"),Value = "30"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFortyFiveClose"),Value = "45"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixtyClose"),Value = "60"},
			};
			VideoNoOperateSource = new List<KeyValueModel>
			{
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNotClose"),Value = "0"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaOneClose"),Value = "1"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTwoClose"),Value = "2"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThreeClose"),Value = "3"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFourClose"),Value = "4"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFiveClose"),Value = "5"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixClose"),Value = "6"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSevenClose"),Value = "7"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaEightClose"),Value = "8"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNineClose"),Value = "9"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTenClose"),Value = "10"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFifteenClose"),Value = "15"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThirtyClose"),Value = "30"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFortyFiveClose"),Value = "45"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixtyClose"),Value = "60"},
			};
			VideoSource = new List<KeyValueModel>
			{
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNotClose"),Value = "0"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaOneClose"),Value = "1"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTwoClose"),Value = "2"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThreeClose"),Value = "3"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFourClose"),Value = "4"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFiveClose"),Value = "5"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixClose"),Value = "6"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSevenClose"),Value = "7"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaEightClose"),Value = "8"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNineClose"),Value = "9"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTenClose"),Value = "10"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFifteenClose"),Value = "15"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThirtyClose"),Value = "30"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFortyFiveClose"),Value = "45"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixtyClose"),Value = "60"},
			};
			TalkMonitorSource = new List<KeyValueModel>
			{
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNotClose"),Value = "0"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaOneClose"),Value = "1"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTwoClose"),Value = "2"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThreeClose"),Value = "3"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFourClose"),Value = "4"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFiveClose"),Value = "5"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixClose"),Value = "6"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSevenClose"),Value = "7"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaEightClose"),Value = "8"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaNineClose"),Value = "9"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaTenClose"),Value = "10"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFifteenClose"),Value = "15"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaThirtyClose"),Value = "30"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaFortyFiveClose"),Value = "45"},
				new KeyValueModel() { Name = ResourceHelper.FindKey("VideoParaSixtyClose"),Value = "60"},
			};
			// The sub stream is listed first. Its value "1" is also the value passed for Steam
			// when loading.
			SteamSource = new List<KeyValueModel>
			{
				new KeyValueModel
				{
					Name = ResourceHelper.FindKey("VideoParaSubStream"),
					Value = "1"
				},
				new KeyValueModel
				{
					Name = ResourceHelper.FindKey("VideoParaMainStream"),
					Value = "0"
				}
			};
		}

		private void InitCommand()
		{
			// Neither command has a CanExecute check, so both are always enabled.
			LoadedCommand = new DelegateCommand(OnLoaded);
			UnloadedCommand = new DelegateCommand(OnUnloaded);
		}

		/// <summary>
		/// Unloading keeps the model as it is; the next load reads the file again and overwrites
		/// every property.
		/// </summary>
		private void OnUnloaded()
		{
		}

		private void OnLoaded()
		{
			try
			{
				// This is the same path that Save writes to, so a saved value is what the next
				// load shows.
				string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
				// Each read names the VIDEO section and the key. The third argument matches the
				// option the dropdowns treat as the starting choice, for example "1" for Steam and
				// "0" for the timeouts.
				videoParamModel.Steam = IniFileHelper.ReadIniData("VIDEO", "Steam", "1", fileName);
				videoParamModel.BufferTime1 = IniFileHelper.ReadIniData("VIDEO", "BufferTime1", "2", fileName);
				videoParamModel.BufferTime2 = IniFileHelper.ReadIniData("VIDEO", "BufferTime2", "3", fileName);
				videoParamModel.TalkMonitorAutoCT = IniFileHelper.ReadIniData("VIDEO", "TalkMonitorAutoCT", "0", fileName);
				videoParamModel.VideoAutoCT = IniFileHelper.ReadIniData("VIDEO", "VideoAutoCT", "0", fileName);
				videoParamModel.VideoNoOprateAutoCT = IniFileHelper.ReadIniData("VIDEO", "VideoNoOprateAutoCT", "0", fileName);
				videoParamModel.VideoTcpDisconentAutoCT = IniFileHelper.ReadIniData("VIDEO", "VideoTcpDisconentAutoCT", "0", fileName);
				videoParamModel.MaxVideo = IniFileHelper.ReadIniData("VIDEO", "MaxVideo", "100", fileName);
				// Any text other than "0" becomes true, so both "1" and "yes" turn the flag on.
				// Save writes it back as "1".
				videoParamModel.Rgb16 = IniFileHelper.ReadIniData("VIDEO", "Rgb16", "0", fileName) == "0" ? false : true;
				videoParamModel.OpenVideoWidthVoice = IniFileHelper.ReadIniData("VIDEO", "OpenVideoWidthVoice", "0", fileName) != "0";
				videoParamModel.SavePrePicture = IniFileHelper.ReadIniData("VIDEO", "SavePrePicture", "0", fileName) != "0";
				videoParamModel.SoftStartWidthVideo = IniFileHelper.ReadIniData("VIDEO", "SoftStartWidthVideo", "0", fileName) != "0";
				// While _hasLoaded is false, the MaxVideo just read becomes the baseline that a
				// later save compares against.
				if (!_hasLoaded)
				{
					_prevMaxVideo = videoParamModel.MaxVideo;
				}
			}
			catch (Exception ex)
			{
				// Properties assigned before the failure keep their new values; the rest keep
				// their previous values.
				_eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
				{
					ExceptionInfo = ex,
					Content = "load video param setting failed."
				});
			}
		}

		/// <summary>
		/// Accepts the current MaxVideo as the new baseline, so saving again without another change
		/// shows only the normal tip.
		/// </summary>
		private void SetMaxVideo()
		{
			_prevMaxVideo = videoParamModel.MaxVideo;
		}

		/// <summary>
		/// When MaxVideo differs from the baseline, the restart dialog is shown instead and tipMsg
		/// is not displayed, whether it reports success or failure. For example, changing 100 to 64
		/// and saving opens the dialog.
		/// </summary>
		private void ShowTipMessage(string tipMsg)
		{
			if (_prevMaxVideo != videoParamModel.MaxVideo)
			{
				_eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
				{
					WindowType = WindowType.SimplePopupDialog,
					Vm = new SimplePopupDialogViewModel
					{
						Title = ResourceHelper.FindKey("MessageTitle"),
						Message = ResourceHelper.FindKey("RestartClientTip"),
						ConfirmCommand = new DelegateCommand(() =>
						{
							// The baseline is updated before SwitchUserEvent is published, so the
							// prompt does not repeat if this page saves again.
							SetMaxVideo();
							_eventAggregator.GetEvent<SwitchUserEvent>().Publish(string.Empty);
						}),
						CancelCommand = new DelegateCommand(SetMaxVideo)
					}
				});
			}
			else
			{
				_eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
				{
					Message = tipMsg
				});
			}
		}

		/// <summary>
		/// Unparsable buffer times count as 0. "2" and "3" pass. "5" and "3" fail because 3 &lt;=
		/// 5. Two empty fields fail because 0 &lt;= 0.
		/// </summary>
		public override void Save()
		{
			var iTime1 = 0;
			Int32.TryParse(videoParamModel.BufferTime1, out iTime1);
			var iTime2 = 0;
			Int32.TryParse(videoParamModel.BufferTime2, out iTime2);
			if (iTime2 <= iTime1) //第二缓存时间必须大于第一缓存时间的判断
			{
				ServiceLocator.Current.GetInstance<IEventAggregator>()
				.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
				{
					WindowType = WindowType.SimplePopupDialog,
					Vm = new SimplePopupDialogViewModel
					{
						Title = ResourceHelper.FindKey("VideoSysTip"),
						Message = ResourceHelper.FindKey("VideoParaTimeError")
					}
				});
				// Validation failures return before any write, so the file, the baseline and the
				// tip are all left untouched.
				return;
			}
			// Starts as the success text and is replaced only in the catch block.
			var msg = ResourceHelper.FindKey("SaveSuccess");
			try
			{
				string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
				// Keys are written one by one, so an exception part-way through leaves the earlier
				// keys already written to the file.
				IniFileHelper.WriteIniData("VIDEO", "Steam", videoParamModel.Steam, fileName);
				IniFileHelper.WriteIniData("VIDEO", "BufferTime1", videoParamModel.BufferTime1, fileName);
				IniFileHelper.WriteIniData("VIDEO", "BufferTime2", videoParamModel.BufferTime2, fileName);
				IniFileHelper.WriteIniData("VIDEO", "TalkMonitorAutoCT", videoParamModel.TalkMonitorAutoCT, fileName);
				IniFileHelper.WriteIniData("VIDEO", "VideoAutoCT", videoParamModel.VideoAutoCT, fileName);
				IniFileHelper.WriteIniData("VIDEO", "VideoNoOprateAutoCT", videoParamModel.VideoNoOprateAutoCT, fileName);
				IniFileHelper.WriteIniData("VIDEO", "VideoTcpDisconentAutoCT", videoParamModel.VideoTcpDisconentAutoCT, fileName);
				IniFileHelper.WriteIniData("VIDEO", "MaxVideo", videoParamModel.MaxVideo, fileName);
				// Flags are stored as "1" or "0", which OnLoaded reads back through its "0"
				// comparison.
				IniFileHelper.WriteIniData("VIDEO", "Rgb16", videoParamModel.Rgb16 ? "1" : "0", fileName);
				IniFileHelper.WriteIniData("VIDEO", "OpenVideoWidthVoice", videoParamModel.OpenVideoWidthVoice ? "1" : "0", fileName);
				IniFileHelper.WriteIniData("VIDEO", "SavePrePicture", videoParamModel.SavePrePicture ? "1" : "0", fileName);
				IniFileHelper.WriteIniData("VIDEO", "SoftStartWidthVideo", videoParamModel.SoftStartWidthVideo ? "1" : "0", fileName);

				// Runs only after every write has succeeded. An exception here still reports
				// SaveFailed, even though the file already holds the new values.
				VideoParaHelper.LoadVideoPara();
			}
			catch (Exception ex)
			{
				msg = ResourceHelper.FindKey("SaveFailed");
				_eventAggregator.GetEvent<AddClientLogEvent>().Publish(new ClientLog
				{
					ExceptionInfo = ex,
					Content = "save video param setting failed."
				});
			}
			// Reached after both success and caught failure, so the user always gets a tip or the
			// restart dialog.
			ShowTipMessage(msg);
		}
	}
}
