/*
 * Backs the dialog for setting areas and lines on one device, identified by DevId. It hosts the
 * circle, line, polygon and rectangle view models, which MEF injects. When the dialog loads it
 * tells each child whether to use the 2019 request form and reads the speed unit setting and its
 * display text. It also empties the local marker cache.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 设置区域路线弹窗VM
    /// </summary>
    [Export]
    public class SetAreasAndLinesViewModel : BaseDialogViewModel
    {
        private readonly INetworkService _networkService;
        private readonly IAppSettingService _appSettingService;
        private int _speedUnit;
        private string _speedUnitDesc;
        /// <summary>
        /// Must be set before OnLoaded; an id that DeviceManager does not find leaves the
        /// children's IsNewJt2019 flags unchanged.
        /// </summary>
        public string DevId { get; set; }

        /// <summary>
        /// Local marker cache, emptied on every load.
        /// </summary>
        private List<MarkerModel> _markers = new List<MarkerModel>();
        [ImportingConstructor]
        public SetAreasAndLinesViewModel(INetworkService networkService,
            IAppSettingService appSettingService)
        {
            _networkService = networkService;
            _appSettingService = appSettingService;
        }

        #region 属性绑定
        /// <summary>
        /// Property imports are filled by MEF after construction, so the children are used in
        /// OnLoaded and not in the constructor.
        /// </summary>
        [Import]
        public CircleSetViewModel CircleSetVm { get; set; }
        [Import]
        public LineSetViewModel LineSetVm { get; set; }
        [Import]
        public PolygonSetViewModel PolygonSetVm { get; set; }
        [Import]
        public RectangleSetViewModel RectangleSetVm { get; set; }
        public int SpeedUnit
        {
            get { return _speedUnit; }
            set { this.Set(() => this.SpeedUnit, ref _speedUnit, value); }
        }

        public string SpeedUnitDesc
        {
            get { return _speedUnitDesc; }
            set { this.Set(() => this.SpeedUnitDesc, ref _speedUnitDesc, value); }
        }
        #endregion
        #region 逻辑操作
        public override void OnLoaded()
        {
            var device = DeviceManager.Instance.GetDevice(DevId);
            if (device != null)
            {
                // All four children get the same flag, true only when the device type is AtsCar.
                CircleSetVm.IsNewJt2019 = (device.DevType == (int)DevTypes.AtsCar);
                RectangleSetVm.IsNewJt2019 = (device.DevType == (int)DevTypes.AtsCar);
                PolygonSetVm.IsNewJt2019 = (device.DevType == (int)DevTypes.AtsCar);
                LineSetVm.IsNewJt2019 = (device.DevType == (int)DevTypes.AtsCar);
            }
            //设置速度量纲
            SpeedUnit = _appSettingService.GetAppSetting("MAP", "SPEEDUNIT", ((int)NewClientWpf.Util.SpeedUnit.Kilometers).ToString()).ToInt();
            SpeedUnitDesc = CommonHelper.GetSpeedUnit(this.SpeedUnit);
            ClearCache();
        }

        private void ClearCache()
        {
            _markers.Clear();//删除缓存
        }

        /// <summary>
        /// True only for the GMTT_Track and GMTT_EleFence marker types.
        /// </summary>
        private bool IsLine(int markerType)
        {
            return markerType == (int) GpsMapMarkTypes.GMTT_Track ||
                   markerType == (int) GpsMapMarkTypes.GMTT_EleFence;
        }


        #endregion
    }
}
