/*
 * Builds one of four driving-parameter requests for a single device, chosen by
 * TravelDataSelectIndex, and reports the outcome as a tip. The constructor stores the device id,
 * gets the JT808 network service and the event aggregator from the service locator, wires the
 * commands and sets both time fields to the current time. Bound properties hold the form input.
 * ConfirmCommand reads only the fields that belong to the selected index, fills the matching
 * request model and passes it to WebSocketRequest with a reply callback and a failure callback.
 * Results and closing the window are signalled only through published events.
 */
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class TravelDataDownloadViewModel : ObservableBase
    {
        private IJt808NetService iJt808NetService;
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Device id given at construction. Every request sends it as devIdnos, so one instance
        /// always targets the same single device.
        /// </summary>
        string DevID;
        public TravelDataDownloadViewModel(string devID)
        {
            DevID = devID;
            // Both services come from the static locator, so it must be able to supply them before
            // this view model is created.
            iJt808NetService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();
            eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCmd();
            // Both pickers start at the moment the window was built. An untouched field therefore
            // sends that moment, not the moment Confirm is pressed.
            this.RecordTime = DateTime.Now;
            this.RealTime = DateTime.Now;
        }

        /// <summary>
        /// Picks the request variant. 0 sends the licence fields, 1 sends plate and vehicle code, 2
        /// sends RealTime, and 3 sends RecordTime with RecordCoefficient. Any other value makes
        /// Confirm send nothing.
        /// </summary>
        private int _TravelDataSelectIndex;
        public int TravelDataSelectIndex
        {
            get { return _TravelDataSelectIndex; }
            set
            {
                Set(() => TravelDataSelectIndex, ref _TravelDataSelectIndex, value);
            }
        }

        private string _driverLicenceCode;
        public string DriverLicenceCode
        {
            get { return _driverLicenceCode; }
            set
            {
                Set(() => DriverLicenceCode, ref _driverLicenceCode, value);
            }
        }

        private string _driverLicenceNumber;
        public string DriverLicenceNumber
        {
            get { return _driverLicenceNumber; }
            set
            {
                Set(() => DriverLicenceNumber, ref _driverLicenceNumber, value);
            }
        }

        private string _VehicleRecognitionCode;
        public string VehicleRecognitionCode
        {
            get { return _VehicleRecognitionCode; }
            set
            {
                Set(() => VehicleRecognitionCode, ref _VehicleRecognitionCode, value);
            }
        }


        private string _PlateNumber;
        public string PlateNumber
        {
            get { return _PlateNumber; }
            set
            {
                Set(() => PlateNumber, ref _PlateNumber, value);
            }
        }
        /// <summary>
        /// The lower-case name is the binding path, and the value is sent unchanged with variant 1.
        /// </summary>
        private string _plateNumberClassification;
        public string plateNumberClassification
        {
            get { return _plateNumberClassification; }
            set
            {
                Set(() => plateNumberClassification, ref _plateNumberClassification, value);
            }
        }

        /// <summary>
        /// Read only by variant 3, together with RecordCoefficient. Variant 2 reads RealTime
        /// instead.
        /// </summary>
        private DateTime _RecordTime;
        public DateTime RecordTime
        {
            get { return _RecordTime; }
            set
            {
                Set(() => RecordTime, ref _RecordTime, value);
            }
        }

        private DateTime _realTime;
        public DateTime RealTime
        {
            get { return _realTime; }
            set
            {
                Set(() => RealTime, ref _realTime, value);
            }
        }
        /// <summary>
        /// Kept as text and sent without parsing, so nothing here checks that it is numeric.
        /// </summary>
        private string _RecordCoefficient;
        public string RecordCoefficient
        {
            get { return _RecordCoefficient; }
            set
            {
                Set(() => RecordCoefficient, ref _RecordCoefficient, value);
            }
        }

        private string _device;
        public string Device
        {
            get { return _device; }
            set
            {
                Set(() => Device, ref _device, value);
            }
        }
        public string Content { get; set; }

        private bool urgentSelected;
        public bool UrgentSelected
        {
            get
            {
                return urgentSelected;
            }
            set
            {
                Set(() => UrgentSelected, ref urgentSelected, value);
            }
        }

        private string tipMsg;
        public string TipMsg
        {
            get
            {
                return tipMsg;
            }
            set
            {
                Set(() => TipMsg, ref tipMsg, value);
            }
        }
        public bool DevShowSelected { get; set; }
        public bool TTSSelected { get; set; }
        public bool AdvertiseSelected { get; set; }
        public DelegateCommand LoadCommand { get; set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// Called once from the constructor, so the commands exist before any view binds to them.
        /// </summary>
        private void InitCmd()
        {
            // Each time the view loads, UrgentSelected is set back to true.
            LoadCommand = new DelegateCommand(() =>
            {
                UrgentSelected = true;
            });

            ConfirmCommand = new DelegateCommand(() =>
            {
                if (TravelDataSelectIndex == 0)
                {
                    TravelDataDownloadModel_1 model = new TravelDataDownloadModel_1();
                    // All four variants share this command name and differ only in dataType, which
                    // is the index plus one. For example, index 2 sends "3".
                    model.Cmd = "setDrivingParameter";
                    model.dataType = "1";
                    model.drivingCertificateNum = DriverLicenceNumber;
                    model.drivingCode = DriverLicenceCode;
                    model.devIdnos = DevID;
                    // The reply is read as CameraSnapshotResultModel, and its message text is
                    // shown exactly as received. The second callback shows a fixed localized
                    // failure text instead. The same 30000 value is passed in every branch.
                    this.iJt808NetService.WebSocketRequest(model, (data) =>
                    {
                        CameraSnapshotResultModel result = JsonConvert.DeserializeObject<CameraSnapshotResultModel>(data);
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = result.message });
                    }, () =>
                    {
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Jt808_PopUp_VehicleDataFailure ") });
                    }, 30000u);
                }
                else if (TravelDataSelectIndex == 1)
                {
                    TravelDataDownloadModel_2 model = new TravelDataDownloadModel_2();
                    model.Cmd = "setDrivingParameter";
                    model.dataType = "2";
                    // Only this branch reads the vehicle identity fields. The licence fields
                    // filled for index 0 are left out of this request.
                    model.plateNumber = PlateNumber;
                    model.vehicleRecognitionCode = VehicleRecognitionCode;
                    model.plateNumberClassification = plateNumberClassification;
                    model.devIdnos = DevID;
                    this.iJt808NetService.WebSocketRequest(model, (data) =>
                    {
                        CameraSnapshotResultModel result = JsonConvert.DeserializeObject<CameraSnapshotResultModel>(data);
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = result.message });
                    }, () =>
                    {
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Jt808_PopUp_VehicleDataFailure ") });
                    }, 30000u);
                }
                else if (TravelDataSelectIndex == 2)
                {
                    TravelDataDownloadModel_3 model = new TravelDataDownloadModel_3();
                    model.Cmd = "setDrivingParameter";
                    model.dataType = "3";
                    // Formatted with a 24-hour clock and seconds, so 2:05:09 PM gives the time
                    // part 14:05:09.
                    model.recordTime = RealTime.ToString("yyyy-MM-dd HH:mm:ss");
                    model.devIdnos = DevID;
                    this.iJt808NetService.WebSocketRequest(model, (data) =>
                    {
                        CameraSnapshotResultModel result = JsonConvert.DeserializeObject<CameraSnapshotResultModel>(data);
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = result.message });
                    }, () =>
                    {
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Jt808_PopUp_VehicleDataFailure ") });
                    }, 30000u);
                }
                else if (TravelDataSelectIndex == 3)
                {
                    TravelDataDownloadModel_4 model = new TravelDataDownloadModel_4();
                    model.Cmd = "setDrivingParameter";
                    model.dataType = "4";
                    // Uses RecordTime, not RealTime, in the same format as variant 2.
                    model.recordTime = RecordTime.ToString("yyyy-MM-dd HH:mm:ss");
                    // Passed through as the raw string typed by the user.
                    model.recordCoefficient = RecordCoefficient;
                    model.devIdnos = DevID;
                    this.iJt808NetService.WebSocketRequest(model, (data) =>
                    {
                        CameraSnapshotResultModel result = JsonConvert.DeserializeObject<CameraSnapshotResultModel>(data);
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = result.message });
                    }, () =>
                    {
                        this.eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = ResourceHelper.FindKey("Jt808_PopUp_VehicleDataFailure ") });
                    }, 30000u);
                }
            });

            CancelCommand = new DelegateCommand(() =>
            {
                // The view model holds no reference to its window. Whatever handles this event
                // closes it, and the payload is empty because the event carries no data.
                this.eventAggregator.GetEvent<CloseJt808TravelDataDownloadWindowEvent>().Publish(string.Empty);
            });
        }
    }
}
