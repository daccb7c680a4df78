/*
 * Drives a two-step ADAS calibration dialog for one device. Loading requests AI parameter group 13
 * through ParamSetHelper. The read result replaces CurrParam, picks which second-step panel
 * applies, and snapshots the values for later comparison. Horizon coordinates are divided by Zoom
 * for display and multiplied back on save. Confirm and multi-device save send only the fields that
 * differ from the snapshot, as a small JSON object. A read failure, any write result and the
 * 90-second timeout each show a tip and close the window through OnCancel, which also detaches
 * handlers and stops the timer.
 */
namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
	using NewClientWpf.Model;
	using NewClientWpf.Infrastructure;
	using NewClientWpf.Modules.Device.Model.AiParamConfig;
		using Prism.Commands;
	using Prism.Events;
	using NewClientWpf.Service;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel.Composition;
	using System.Linq;
	using System.Timers;
	using System.Windows;
	using System.Windows.Input;
	using NewClientWpf.Util;
	using NewClientWpf.Apis;
	using NewClientWpf.PubStubEvents;
	using CommonServiceLocator;

	/// <summary>
	/// ADAS标定
	/// </summary>
	public class AdasCalibrationViewModel : ObservableBase
	{
		/// <summary>
		/// 当前设备Id
		/// </summary>
		private string currDevId;

		/// <summary>
		/// 事件中心
		/// </summary>
		private IEventAggregator _eventAggregator;

		/// <summary>
		/// Snapshot of adas_factory_19's key/value pairs, taken in OnGetPar after a successful read
		/// and after the horizon values are divided by Zoom. SaveToDev only considers keys found
		/// here, so with no successful read there is nothing to send.
		/// </summary>
		private Dictionary<string, object> dirGet = new Dictionary<string, object>();

		/// <summary>
		/// Key/value pairs of the outgoing copy, rebuilt on every save after its horizon values are
		/// multiplied by Zoom.
		/// </summary>
		private Dictionary<string, object> dirSet = new Dictionary<string, object>();

		#region Variables

		/// <summary>
		/// 经纬标定
		/// </summary>
		private bool _IsJI7A_E;

		/// <summary>
		/// OnGetPar sets IsJI7A_E when the raw read JSON contains this text anywhere. That flag
		/// then decides whether OnNextStep shows Step2JI7AVisual or Step2Visual.
		/// </summary>
		private string jI7A_E_Factory = "yz_adas_camera_angle_x";

		/// <summary>
		/// "下一步"按钮是否可用
		/// </summary>
		private bool _EnableNext;

		/// <summary>
		/// 图片左右
		/// </summary>
		private ObservableCollection<KeyValueModel> _DirectionData;

		/// <summary>
		/// 分辨率
		/// </summary>
		private ObservableCollection<KeyValueModel> _ResolutionRatio;

		/// <summary>
		/// 当前参数
		/// </summary>
		private AdasCalibrationModel _CurrParam;

		/// <summary>
		/// 左右单选
		/// </summary>
		private string _LeftRight = "0";

		/// <summary>
		/// 步骤2显示
		/// </summary>
		private Visibility _Step2Visual = Visibility.Collapsed;

		/// <summary>
		/// 右侧（批量配置）隐藏
		/// </summary>
		private Visibility _SaveMultiBtnVisual = Visibility.Collapsed;

		/// <summary>
		/// 步骤2（JI7A）显示
		/// </summary>
		private Visibility Step2JI7AVisua = Visibility.Collapsed;

		/// <summary>
		/// 是否正在读取参数
		/// </summary>
		private bool _IsLoading;

		/// <summary>
		/// 加载提示信息
		/// </summary>
		private string _LoadingMsg;

		/// <summary>
		/// 定时器监控操作超时
		/// </summary>
		private Timer timer = new Timer();

		#endregion Variables

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="AdasCalibrationViewModel" /> class.
		/// </summary>
		public AdasCalibrationViewModel(string devId)
		{
			// Resolved before anything else, since ShowTip and OnSavaToMultiple both publish
			// through it.
			_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
			InitCommand();

			this.CurrParam = new AdasCalibrationModel();

			// The field is per instance, so each dialog reads and confirms for the device it was
			// opened for.
			currDevId = devId;

			// The values "0" and "1" match the LeftRight setter: "0" makes ms_cam_to_center
			// positive, anything else makes it negative.
			this.DirectionData = new ObservableCollection<KeyValueModel>();
			this.DirectionData.Add(new KeyValueModel
			{
				Name = ResourceHelper.FindKey("AI_centerLeft"),
				Value = "0"
			});
			this.DirectionData.Add(new KeyValueModel
			{
				Name = ResourceHelper.FindKey("AI_centerRight"),
				Value = "1"
			});

			this.ResolutionRatio = new ObservableCollection<KeyValueModel>();
			this.ResolutionRatio.Add(new KeyValueModel
			{
				Name = "1080P",
				Value = "0.00435"
			});
			this.ResolutionRatio.Add(new KeyValueModel
			{
				Name = "720P",
				Value = "0.0029"
			});
			// The multi-device save button stays collapsed unless the user holds this permission.
			if (UserPrivilegeManager.Instance.HasXmlPermission("config.enableSaveMultiAiParams"))
			{
				this.SaveMultiBtnVisual = Visibility.Visible;
			}
		}

		#endregion Construction

		#region Method

		/// <summary>
		/// 命令初始化
		/// </summary>
		private void InitCommand()
		{
			this.LoadedCommand = new DelegateCommand(OnLoad);
			this.NextStepCommand = new DelegateCommand(OnNextStep);
			this.ConfirmCommand = new DelegateCommand(OnConfirm);
			this.SavaToMultipleCommand = new DelegateCommand(OnSavaToMultiple);
			this.CancelCommand = new DelegateCommand(OnCancel);
			this.BackCommand = new DelegateCommand(OnBack);
			// 90-second timeout. Only the online save in SaveToDev starts it; OnGetPar, OnSetPar
			// and OnCancel stop it.
			this.timer.Elapsed += Timer_Elapsed;
			this.timer.Interval = 90 * 1000;
		}

		/// <summary>
		/// 窗口
		/// </summary>
		public Window Window { get; set; }

		/// <summary>
		/// 加载命令
		/// </summary>
		public ICommand LoadedCommand { get; private set; }

		/// <summary>
		/// 下一步命令
		/// </summary>
		public ICommand NextStepCommand { get; private set; }

		/// <summary>
		/// 确定命令
		/// </summary>
		public ICommand ConfirmCommand { get; private set; }

		/// <summary>
		/// 保存到多台设备命令
		/// </summary>
		public ICommand SavaToMultipleCommand { get; private set; }

		/// <summary>
		/// 取消命令
		/// </summary>
		public ICommand CancelCommand { get; private set; }

		/// <summary>
		/// 上一步命令
		/// </summary>
		public ICommand BackCommand { get; private set; }

		/// <summary>
		/// 经纬标定
		/// </summary>
		public bool IsJI7A_E
		{
			get
			{
				return this._IsJI7A_E;
			}

			set
			{
				this.Set(() => this.IsJI7A_E, ref this._IsJI7A_E, value);
			}
		}

		/// <summary>
		/// "下一步"按钮是否可用
		/// </summary>
		public bool EnableNext
		{
			get
			{
				return this._EnableNext;
			}

			set
			{
				this.Set(() => this.EnableNext, ref this._EnableNext, value);
			}
		}

		/// <summary>
		/// 左右输入
		/// </summary>
		public string LeftRight
		{
			get
			{
				return this._LeftRight;
			}

			set
			{
				this.Set(() => this.LeftRight, ref this._LeftRight, value);
				// Only the sign of ms_cam_to_center changes, not its magnitude: with 0.5 stored,
				// choosing "1" gives -0.5 and choosing "0" again gives 0.5. This runs after Set
				// and needs CurrParam and adas_factory_19 to be non-null.
				if (value == "0")
				{
					CurrParam.adas_factory_19.ms_cam_to_center = Math.Abs(CurrParam.adas_factory_19.ms_cam_to_center);
				}
				else
				{
					CurrParam.adas_factory_19.ms_cam_to_center = Math.Abs(CurrParam.adas_factory_19.ms_cam_to_center) * -1;
				}
			}
		}

		/// <summary>
		/// 图片左右
		/// </summary>
		public ObservableCollection<KeyValueModel> DirectionData
		{
			get
			{
				return this._DirectionData;
			}

			set
			{
				this.Set(() => this.DirectionData, ref this._DirectionData, value);
			}
		}

		/// <summary>
		/// 分辨率
		/// </summary>
		public ObservableCollection<KeyValueModel> ResolutionRatio
		{
			get
			{
				return this._ResolutionRatio;
			}

			set
			{
				this.Set(() => this.ResolutionRatio, ref this._ResolutionRatio, value);
			}
		}

		/// <summary>
		/// 设置2隐藏
		/// </summary>
		public Visibility Step2Visual
		{
			get
			{
				return this._Step2Visual;
			}

			set
			{
				this.Set(() => this.Step2Visual, ref this._Step2Visual, value);
			}
		}

		/// <summary>
		/// 批量配置按钮显示
		/// </summary>
		public Visibility SaveMultiBtnVisual
		{
			get
			{
				return this._SaveMultiBtnVisual;
			}

			set
			{
				this.Set(() => this.SaveMultiBtnVisual, ref this._SaveMultiBtnVisual, value);
			}
		}

		/// <summary>
		/// 设置2隐藏
		/// </summary>
		public Visibility Step2JI7AVisual
		{
			get
			{
				return this.Step2JI7AVisua;
			}

			set
			{
				this.Set(() => this.Step2JI7AVisual, ref this.Step2JI7AVisua, value);
			}
		}

		/// <summary>
		/// 当前参数
		/// </summary>
		public AdasCalibrationModel CurrParam
		{
			get
			{
				return this._CurrParam;
			}

			set
			{
				this.Set(() => this.CurrParam, ref this._CurrParam, value);
			}
		}

		/// <summary>
		/// 是否正在读取参数
		/// </summary>
		public bool IsLoading
		{
			get
			{
				return this._IsLoading;
			}

			set
			{
				this.Set(() => this.IsLoading, ref this._IsLoading, value);
			}
		}

		/// <summary>
		/// 加载提示信息
		/// </summary>
		public string LoadingMsg
		{
			get
			{
				return _LoadingMsg;
			}

			set
			{
				this.Set(() => this.LoadingMsg, ref this._LoadingMsg, value);
			}
		}

		/// <summary>
		/// 是否在忙
		/// </summary>
		public bool IsBusying
		{
			set
			{
				// Setter only. It marshals to the UI thread so that timer and device callbacks on
				// other threads can toggle the busy indicator.
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					this.IsLoading = value;
				});
			}
		}

		/// <summary>
		/// 确定按钮是否可用
		/// </summary>
		private bool _EnableConfirm = true;

		/// <summary>
		/// 确定按钮是否可用
		/// </summary>
		public bool EnableConfirm
		{
			get
			{
				return this._EnableConfirm;
			}

			set
			{
				this.Set(() => this.EnableConfirm, ref this._EnableConfirm, value);
			}
		}

		/// <summary>
		/// Always 1.6. Device horizon coordinates are this many times the displayed ones: a stored
		/// 640 shows as 400 and is saved back as 400 × 1.6 = 640.
		/// </summary>
		private double Zoom = Math.Max(1.6, 1);

		/// <summary>
		/// 加载
		/// </summary>
		private void OnLoad()
		{
			// Busy is set before the request so the loading message shows until OnGetPar clears
			// it.
			IsBusying = true;
			LoadingMsg = ResourceHelper.FindKey("AI_paramGetting");
			// Removing before adding keeps exactly one subscription per handler if the Loaded
			// command fires more than once.
			ParamSetHelper.Instance.OnGetParam -= OnGetPar;
			ParamSetHelper.Instance.OnGetParam += OnGetPar;
			ParamSetHelper.Instance.OnSetParam -= OnSetPar;
			ParamSetHelper.Instance.OnSetParam += OnSetPar;
			ParamSetHelper.Instance.OnOfflineSetParam -= OnSetParOffline;
			ParamSetHelper.Instance.OnOfflineSetParam += OnSetParOffline;
			// Group 13 is also the one the online write in SaveToDev uses; the read result arrives
			// through OnGetPar.
			ParamSetHelper.Instance.GetAiParameter(currDevId, 13);
			// These values go into the placeholder model; a successful read replaces CurrParam
			// with a newly deserialized object.
			CurrParam.adas_factory_19.adas_horizon_x = 200;
			CurrParam.adas_factory_19.adas_horizon_y = 200;
		}

		/// <summary>
		/// System.Timers.Timer raises this on a thread-pool thread. IsBusying marshals to the UI,
		/// and OnCancel is posted to the UI thread as well.
		/// </summary>
		private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// On timeout the user is told and the dialog closes as if cancelled.
			IsBusying = false;
			ShowTip(ResourceHelper.FindKey("OprTimeOut"));
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				OnCancel();
			});
		}

		/// <summary>
		/// 上一步
		/// </summary>
		private void OnBack()
		{
			// Hides whichever second-step panel OnNextStep showed for the current mode.
			if (IsJI7A_E)
			{
				Step2JI7AVisual = Visibility.Hidden;
			}
			else
			{
				Step2Visual = Visibility.Hidden;
			}
		}

		/// <summary>
		/// 保存到多台设备
		/// </summary>
		private void OnSavaToMultiple()
		{
			// Nothing is published while no parameters exist.
			if (CurrParam == null)
			{
				return;
			}
			// Opens the device picker with checkboxes, offline devices included. The chosen list
			// comes back through the callback.
			_eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
			{
				IsSupportCheck = true,
				IsOnlyShowOnline = false,
				Callback = (devices) =>
				{
					SaveToMultiDevice(devices);
				}
			});
		}

		/// <summary>
		/// 离线写参数结果
		/// </summary>
		/// <param name="isSueeess">显示成功</param>
		/// <param name="par">参数</param>
		private void OnSetParOffline(bool isSueeess, string par)
		{
			// Both outcomes end the same way: clear busy, show the returned text, then close the
			// dialog.
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				if (!isSueeess)
				{
					// 失败给提示
					IsBusying = false;
					ShowTip(par);
					DispatcherHelper.CheckBeginInvokeOnUI(() =>
					{
						OnCancel();
					});
				}
				else
				{
					IsBusying = false;
					//成功
					ShowTip(par);
					DispatcherHelper.CheckBeginInvokeOnUI(() =>
					{
						OnCancel();
					});
				}
			});
		}

		/// <summary>
		/// 保存到多个设备
		/// </summary>
		/// <param name="devices">设备列表</param>
		private void SaveToMultiDevice(List<DeviceNode> devices)
		{
			var currJson = JsonHelper.SerializeObject(CurrParam);
			// Node ids are joined with commas, so nodes A and B give "A,B", and all are sent in
			// one request.
			List<string> devIds = devices.Select(d => d.NodeId).ToList<string>();
			IsBusying = true;
			LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
			var devId = string.Join(",", devIds);
			SaveToDev(devId, false);
		}

		/// <summary>
		/// 保存到设备
		/// </summary>
		/// <param name="devId">设备Id</param>
		private void SaveToDev(string devId, bool onLine = true)//当前参数实体AdasCalibrationModel
		{
			AdasCalibrationModel calibrationModel = new AdasCalibrationModel();
			calibrationModel = (AdasCalibrationModel)CurrParam.Clone();
			// Scaling is applied to the clone, so a displayed 400 is sent as 640.
			calibrationModel.adas_factory_19.adas_horizon_x = (int)Math.Round(CurrParam.adas_factory_19.adas_horizon_x * Zoom, 0);
			calibrationModel.adas_factory_19.adas_horizon_y = (int)Math.Round(CurrParam.adas_factory_19.adas_horizon_y * Zoom, 0);
			dirSet = calibrationModel.adas_factory_19.DicKeyValues(calibrationModel.adas_factory_19);//通过反射机制 获取结果
			var dicResult = new Dictionary<string, object>();
			// Keeps only the snapshot keys whose values differ by string form. Keys in dirSet that
			// the snapshot lacks are never sent.
			foreach (var item in dirGet)
			{
				KeyValuePair<string, object> obj = dirSet.FirstOrDefault((x) =>
				{
					return x.Key == item.Key;
				});
				if (obj.Value.ToString() != item.Value.ToString())
				{
					dicResult.Add(obj.Key, obj.Value);
				}
			}

			List<string> strList = new List<string>();
			// Nothing differs, so the user is told and the dialog closes without writing.
			if (dicResult.Count == 0)
			{
				ShowTip(ResourceHelper.FindKey("AI_paramnotChanged"));

				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					OnCancel();
				});
				return;
			}
			else
			{
				LoadingMsg = ResourceHelper.FindKey("AI_paramSaving");
				IsLoading = true;
				// Confirm stays disabled until OnSetPar re-enables it.
				EnableConfirm = false;
				foreach (var item in dicResult)
				{
					// Each value is written in its plain ToString form with no quoting, so a
					// changed key k holding 640 yields "k":640 inside the braces built below.
					strList.Add("\"" + item.Key + "\"" + ":" + item.Value);
				}

				IsBusying = true;
				var json = "{" + string.Join(",", strList) + "}";
				// A multi-device save uses AiParameter and starts no timeout. Its result arrives
				// through OnSetParOffline, not OnSetPar.
				if (!onLine)
				{
					ParamSetHelper.Instance.SetAiParameter(devId, json, (byte)DeviceParaType.AiParameter, onLine);
				}
				else
				{
					ParamSetHelper.Instance.SetAiParameter(devId, json, 13, true);
					// Only the online path arms the 90-second timeout, and OnSetPar stops it.
					timer.Start();
				}
			}
		}

		/// <summary>
		/// 确定
		/// </summary>
		private void OnConfirm()
		{
			// Saves to the device this dialog was opened for.
			SaveToDev(currDevId);
		}

		/// <summary>
		/// 下一步
		/// </summary>
		private void OnNextStep()
		{
			// IsJI7A_E, set from the read, chooses the second-step panel. The other panel is
			// Hidden rather than Collapsed, so it keeps its layout space.
			if (IsJI7A_E)
			{
				Step2JI7AVisual = Visibility.Visible;
				Step2Visual = Visibility.Hidden;
			}
			else
			{
				Step2JI7AVisual = Visibility.Hidden;
				Step2Visual = Visibility.Visible;
			}
		}

		/// <summary>
		/// 取消
		/// </summary>
		private void OnCancel()
		{
			// Detaches the read and online-write handlers, stops pending device operations and the
			// timer, then closes. Window must have been assigned by whoever opened the dialog.
			ParamSetHelper.Instance.OnGetParam -= OnGetPar;
			ParamSetHelper.Instance.OnSetParam -= OnSetPar;
			ParamSetHelper.Instance.StopGetAiParameter();
			ParamSetHelper.Instance.StopUpLoadToDev();
			timer.Stop();

			this.Window.Close();
		}

		/// <summary>
		/// 获取参数结果
		/// </summary>
		/// <param name="isSueeess">获取是否成功</param>
		/// <param name="par">返回的参数</param>
		private void OnGetPar(bool isSueeess, string par)
		{
			// Busy is cleared and the timer stopped on the calling thread; the model work is
			// posted to the UI thread.
			IsBusying = false;
			timer.Stop();
			if (isSueeess)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					// The mode is decided from the raw JSON before it is deserialized.
					IsJI7A_E = par.Contains(jI7A_E_Factory);
					EnableNext = true;
					CurrParam = JsonHelper.DeserializeJsonToObject<AdasCalibrationModel>(par);

					// When either horizon coordinate is zero, both fall back to the centre of a
					// 1280×720 image, 640 and 360. The next lines scale these to 400 and 225.
					if ((CurrParam.adas_factory_19.adas_horizon_x == 0) || (CurrParam.adas_factory_19.adas_horizon_y == 0))
					{
						CurrParam.adas_factory_19.adas_horizon_x = 1280 / 2;
						CurrParam.adas_factory_19.adas_horizon_y = 720 / 2;
					}

					CurrParam.adas_factory_19.adas_horizon_x = (int)Math.Round(CurrParam.adas_factory_19.adas_horizon_x / Zoom, 0);
					CurrParam.adas_factory_19.adas_horizon_y = (int)Math.Round(CurrParam.adas_factory_19.adas_horizon_y / Zoom, 0);
					// A negative offset means the right side. Setting "1" keeps it negative
					// through the LeftRight setter.
					if (CurrParam.adas_factory_19.ms_cam_to_center < 0)
					{
						LeftRight = "1";
					}
					if (CurrParam != null)
					{
						// Taken after the scaling above, so the snapshot holds the displayed
						// horizon values.
						dirGet = CurrParam.adas_factory_19.DicKeyValues(CurrParam.adas_factory_19);//通过反射机制 获取结果
					}
				});
			}
			else
			{
				// A failed read shows the returned text and closes the dialog.
				ShowTip(par);
				DispatcherHelper.CheckBeginInvokeOnUI(() =>
				{
					OnCancel();
				});
			}
		}

		/// <summary>
		/// 写参数成功
		/// </summary>
		/// <param name="isSueeess">写是否成功</param>
		/// <param name="par">返回的参数</param>
		private void OnSetPar(bool isSueeess, string par)
		{
			// Any write result, success or failure, re-enables Confirm, shows the returned text
			// and closes the dialog.
			IsBusying = false;
			timer.Stop();
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				EnableConfirm = true;
				ShowTip(par);
				OnCancel();
			});
		}

		/// <summary>
		/// 显示提示消息
		/// </summary>
		/// <param name="message">消息</param>
		private void ShowTip(string message)
		{
			// Tips are published as events, so whichever component subscribes to ShowTipEvent
			// shows them.
			this._eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
			{
				Message = message,
			});
		}

		#endregion Method
	}
}
