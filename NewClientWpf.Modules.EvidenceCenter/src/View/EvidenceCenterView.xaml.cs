/*
 * Opens the alarm-analysis dialog when a ShowAlarmAnalyseWindowEvent arrives on the UI thread. It
 * fills a single reused AlarmAnalyseViewModel from the alarm payload, the device record and that
 * device's driver data. The subscription is made in the constructor, while the view's own
 * DataContext is injected separately through the imported view-model property.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.EvidenceCenter.ViewModel;
using NewClientWpf.Model;
using Prism.Events;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using NewClientWpf.Service;
using NewClientWpf.Modules.EvidenceCenter.Model;
using System.Windows.Interop;
using CommonServiceLocator;

namespace NewClientWpf.Modules.EvidenceCenter.View
{
    [Export]
    public partial class EvidenceCenterView
    {
        private readonly IEventAggregator _eventAggregator;
        private AnalyseCenterView _analyse;
        /// <summary>
        /// Created on the first alarm and reused afterwards, so any value a later alarm does not
        /// reassign keeps its earlier setting.
        /// </summary>
        private AlarmAnalyseViewModel vm;

        [ImportingConstructor]
        public EvidenceCenterView(IEventAggregator eventAggregator)
        {

            InitializeComponent();
            _eventAggregator = eventAggregator;
            Subscribe();
        }

        /// <summary>
        /// MEF sets this after construction; the value becomes the DataContext and is not stored
        /// anywhere else.
        /// </summary>
        [Import]
        EvidenceCenterViewModel Vm { set { DataContext = value; } }
        private void Subscribe()
        {
            //证据分析报警查看详情
            _eventAggregator.GetEvent<ShowAlarmAnalyseWindowEvent>().Subscribe(p =>
            {
                if (vm == null)
                {
                    vm = new AlarmAnalyseViewModel();
                }
                var device = DeviceManager.Instance.GetDevice(p.DevId);
                // An alarm for an unknown device opens no window.
                if (device == null) return;

                // The payload is applied first, so the device and driver values assigned below
                // overwrite it.
                vm.CurrentData.DiffMemberClone(p);

                vm.CurrentData.DevName = device?.DevName;
                vm.CurrentData.DriverName = device?.OndutyDriver;
                vm.CurrentData.Tel = device?.szTel;
                vm.CurrentData.Company = device?.VehicleCompany;
                // For this device kind, name and ID prefer the live status record and fall back to
                // the device, while qualification and company come only from the status and are
                // null when there is none.
                if (device.IsJtDev)
                {
                    var driver = JtVehicleStateManager.Instance.GetStatus(p.DevId);
                    vm.CurrentData.Tel = device?.DriverPhone;
                    vm.CurrentData.DriverName = !string.IsNullOrEmpty(driver?.DriverName) ? driver?.DriverName : device?.OndutyDriver;
                    vm.CurrentData.IdentityId = !string.IsNullOrEmpty(driver?.IdNum) ? driver?.IdNum : device?.szDriverLicenseNumED;
                    vm.CurrentData.Qualification = driver?.Qualification;
                    vm.CurrentData.Company = driver?.Company;                    
                }
                else if (device.Drivers != null && device.Drivers.Any())
                {
                    vm.CurrentData.Tel = device.Drivers.Select(d => d.Tel).ToList().JoinTogether(',');
                    // Each driver becomes one comma-separated entry. With zh-CN, LastName "A" and
                    // FirstName "B" give "AB", otherwise "BA", and FullName is used when both
                    // parts are empty.
                    vm.CurrentData.DriverName = device.Drivers.Select(d => (!d.LastName.IsNullOrEmpty() || !d.FirstName.IsNullOrEmpty()) ? ((ServiceLocator.Current.GetInstance<AppGlobalData>().Lang == "zh-CN") ? d.LastName + d.FirstName : d.FirstName + d.LastName) : d.FullName).ToList().JoinTogether(',');
                    vm.CurrentData.IdentityId = device.Drivers.Select(d => d.LicenseNumber).ToList().JoinTogether(',');
                    vm.CurrentData.Qualification = device.Drivers.Select(d => d.CertificatteCode).ToList().JoinTogether(',');
                }
                if (p.MainType == 200)
                {
                    // The original alarm type moves to the subtype before the type is replaced
                    // with a localized label.
                    vm.CurrentData.AlarmSubType = vm.CurrentData.AlarmType;
                    vm.CurrentData.AlarmType = ResourceHelper.FindKey("MainTypeFaceRecognition");
                }
                if (p.MainType == 203 && p.SrcAlarmType == 2)
                {
                    vm.ShowTemperature = true;
                }
                vm.SrcData = p;
                // A new window is built unless the previous one reports CloseHide, in which case
                // it is shown again.
                if (_analyse == null || !_analyse.CloseHide)
                {
                    _analyse = new AnalyseCenterView { DataContext = vm };
                }
                _analyse.Owner = System.Windows.Application.Current.MainWindow;
                vm.AlermType = p.MainType;
                // Blocks until the dialog closes, after which the main window is reactivated.
                _analyse.ShowDialog();

                System.Windows.Application.Current.MainWindow?.Activate();

            }, ThreadOption.UIThread);
        }
    }
}
