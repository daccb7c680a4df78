/*
 * Dialog for removing areas or routes from devices. The user ticks devices in a vehicle tree,
 * picks a type, and chooses either one id or deleting all. OnDelete then builds a "delRoute"
 * request for lines, or a "setArea" request for circles, rectangles and polygons, sends it, and
 * reports the outcome as a tip. The DeleteAll setter keeps DeleteAll and DeleteSingle opposite to
 * each other. Cancel publishes a close event, and unloading detaches the tree's subscriptions.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class DeleteAreaAndLinesViewModel : BaseDialogViewModel
    {
        private readonly IJt808NetService _jt808NetService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// The tree is shown with checkboxes and without channel nodes; OnDelete uses only its
        /// checked device nodes.
        /// </summary>
        public VehicleTreeViewModel VehicleTreeVm { get; private set; }
        public List<KeyValueModel> AreaTypeDataSource { get; set; }

        private string _currentAreaType;
        public string CurrentAreaType
        {
            get { return _currentAreaType; }
            set { Set(() => CurrentAreaType, ref _currentAreaType, value); }
        }

        private int _currentAreaId;
        public int CurrentAreaId
        {
            get { return _currentAreaId; }
            set { Set(() => CurrentAreaId, ref _currentAreaId, value); }
        }

        private bool _deleteAll;
        public bool DeleteAll
        {
            get { return _deleteAll; }
            set
            {
                // Set returns true when the value actually changed, and only then is DeleteSingle
                // set to the opposite value, so the two options behave like a radio pair. Setting
                // DeleteSingle directly does not update DeleteAll.
                if (Set(() => DeleteAll, ref _deleteAll, value))
                {
                    DeleteSingle = !DeleteAll;
                }
            }
        }

        private bool _deleteSingle;
        public bool DeleteSingle
        {
            get { return _deleteSingle; }
            set { Set(() => DeleteSingle, ref _deleteSingle, value); }
        }

        public ICommand DeleteCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        public DeleteAreaAndLinesViewModel()
        {
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            VehicleTreeVm = new VehicleTreeViewModel { IsSupportCheck = true, ShowChannels = false };
            // Defaults: circle areas, id 1, single deletion.
            CurrentAreaType = AreaType.Circle.ToString();
            CurrentAreaId = 1;
            DeleteSingle = true;
            InitCommand();
            InitDataSource();
        }

        private void InitCommand()
        {
            DeleteCommand = new DelegateCommand(OnDelete);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void OnDelete()
        {
            var devIds = new StringBuilder();
            // Only nodes of type Device contribute ids, each followed by a comma, for example
            // "12,34,". Trim(',') below turns that into "12,34". With nothing checked the list is
            // an empty string, and the request is still sent.
            VehicleTreeVm.SelectedNodes
                .Where(d => d.NodeType == DeviceNodeType.Device)
                .ToList()
                .ForEach(dev => devIds.Append(dev.NodeId + ","));

            DeleteRequestModel requestModel;
            if (CurrentAreaType == AreaType.Line.ToString())
            {
                // Id "0" together with DelAll asks for every item of the chosen type; otherwise
                // the single current id is sent with Del.
                requestModel = new DeleteLineRequestModel
                {
                    Cmd = "delRoute",
                    DevIds = devIds.ToString().Trim(','),
                    RouteIds = DeleteAll ? "0" : CurrentAreaId.ToString(),
                    OperateType = DeleteAll ? AreaOperType.DelAll : AreaOperType.Del
                };
            }
            else
            {
                // CurrentAreaType holds the string form of an AreaType value and is parsed back to
                // an integer here for the area request.
                requestModel = new DeleteAreaRequestModel
                {
                    Cmd = "setArea",
                    DevIds = devIds.ToString().Trim(','),
                    AreaIds = DeleteAll ? "0" : CurrentAreaId.ToString(),
                    OperateType = DeleteAll ? AreaOperType.DelAll : AreaOperType.Del,
                    AreaType = Convert.ToInt32(CurrentAreaType)
                };
            }
            _jt808NetService.WebSocketRequest(requestModel, (result) =>
            {
                // An empty reply ends the callback without any tip.
                if (string.IsNullOrEmpty(result))
                {
                    return;
                }

                var resultModel = JsonHelper.DeserializeJsonToObject<DeleteAreaAndLineResponseModel>(result);
                // A reply that does not deserialize, leaving a null model, is reported the same
                // way as a nonzero error code.
                if (resultModel != null && resultModel.ErrorCode == 0)
                {
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
                }
            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, 30000);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        private void OnCancel()
        {
            _eventAggregator.GetEvent<CloseJt808DelAreaAndLineWindowEvent>().Publish(string.Empty);
        }

        private void InitDataSource()
        {
            AreaTypeDataSource = new List<KeyValueModel>
            {
              new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SetAreaLineCircleHeader"),
                    Value = AreaType.Circle.ToString()
                },
                 new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SetAreaLineRectHeader"),
                    Value = AreaType.Rectangle.ToString()
                },
                  new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("SetAreaLinePolygonHeader"),
                    Value =AreaType.Polygon.ToString()
                },
                  new KeyValueModel
                  {
                      Name = ResourceHelper.FindKey("SetAreaLineHeader"),
                      Value = AreaType.Line.ToString()
                  }
            };
        }

        public override void OnUnloaded()
        {
            // Releases the tree's event subscriptions when the dialog unloads; the
            // null-conditional skips the call if the tree is absent.
            VehicleTreeVm?.Unsubscribe();
        }
    }
}
