/*
 * Fills a terminal-attribute dialog from a query response already placed in SrcData, then asks the
 * device for one more value, its MAC. OnLoaded copies the plain fields into CurrentData, turns
 * three bit-flag integers into comma-joined localized labels, falls back to DevId when the
 * response has no terminal id, and publishes a success tip through the event aggregator. Last,
 * LoadMac sends a WebSocket request whose callback writes the MAC into CurrentData on the UI
 * thread. Callers must set SrcData and DevId before OnLoaded runs.
 */
using System.Collections.Generic;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Modules.Device.ViewModel
{
    public class QueryTerminalAttributeViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Both services come from the global service locator in the constructor, so a container
        /// must have registered them before this view model is created.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        private readonly IJt808NetService _jt808NetService;

        /// <summary>
        /// The response to display. OnLoaded only reads it, so its contents must be in place before
        /// load; until then it is an empty response object.
        /// </summary>
        public QueryTerminalAttributeResponse SrcData { get; set; }
        /// <summary>
        /// Model bound to the dialog. OnLoaded overwrites every field except Mac, which arrives
        /// later from the asynchronous request.
        /// </summary>
        public TerminalAttributeModel CurrentData { get; set; }
        /// <summary>
        /// Used as the fallback terminal id and as the target of the MAC request. The title lookup
        /// uses SrcData.DevId instead, so the two values can differ.
        /// </summary>
        public string DevId { get; set; }
        public QueryTerminalAttributeViewModel()
        {
            SrcData = new QueryTerminalAttributeResponse();
            CurrentData = new TerminalAttributeModel();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _jt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
        }

        public override void OnLoaded()
        {
            // GetDevice may return null. The null-conditional then yields null, and concatenation
            // treats it as empty, so the title starts with "_".
            var dev = DeviceManager.Instance.GetDevice(SrcData.DevId);

            Title = dev?.DevName + "_" + ResourceHelper.FindKey("TerminalAttributeTitle");
            CurrentData.Manufacture = SrcData.Manufacture;
            CurrentData.TerminalModel = SrcData.TerminalModel;
            CurrentData.TerminalId = SrcData.TerminalId;
            CurrentData.IccId = SrcData.IccId;
            CurrentData.TerminalHardVer = SrcData.TerminalHardVersion;
            CurrentData.TerminalFirmwareVer = SrcData.TerminalFirmwareVersion;
            // Each integer attribute becomes a readable list of labels. These calls keep no state,
            // so their order does not matter.
            CurrentData.GnssAttribute = GetGnssAttribute(SrcData.GnssAttribute);
            CurrentData.TerminalType = GetTerminalType(SrcData.TerminalType);
            CurrentData.CommunicationAttribute = GetCommunicationAttribute(SrcData.CommunicationAttribute);
            // A response with an empty or null terminal id falls back to the device id the dialog
            // was opened for.
            if (string.IsNullOrEmpty(CurrentData.TerminalId))
            {
                CurrentData.TerminalId = DevId;
            }
            // The tip is published before the MAC request is sent, so it covers only the attribute
            // data already received.
            ShowTip(ResourceHelper.FindKey("QuerySucceed"));

            // Runs last so that CurrentData is fully filled before the asynchronous MAC update can
            // touch it.
            LoadMac();
        }

        private void LoadMac()
        {
            var getSpecifiedParamSingleMsg = new GetSpecifiedParamRequest
            {
                DevId = DevId,
                Cmd = "getSpecifiedParam",
                ParamId = $"{0xFF00}",
            };
            // The response is handled only when status is 0. Any other status leaves Mac
            // unchanged, and no tip is shown for it.
            _jt808NetService.WebSocketRequest(getSpecifiedParamSingleMsg, rep =>
            {
                var jObj = JsonConvert.DeserializeObject<JObject>(rep);
                if (jObj.GetToken<int>("$.status") == 0)
                {
                    // The assignment is posted to the UI dispatcher, so the bound Mac property
                    // changes on the UI thread whatever thread runs the callback.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // The MAC is read from data.808Param.mac in the JSON and converted by
                        // HexToMac before display.
                        CurrentData.Mac = jObj.GetToken<string>("$.data.808Param.mac").HexToMac();
                    });
                }
            }, () =>
            {
            }, 30000u);
        }

        private void ShowTip(string message)
        {
            // Other parts of the client show the tip by subscribing to ShowTipEvent. This view
            // model only publishes the message.
            var tipWindowViewModel = new TipWindowViewModel { Message = message };
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(tipWindowViewModel);
        }

        /// <summary>
        /// Each tested bit adds exactly one label, the positive one when set and the negative one
        /// when clear, so the result always has seven entries. Bits 4 and 5 and those above 8 are
        /// never read. For example, 0x81 sets bits 0 and 7. It gives Passenger, NotDangerous,
        /// NotGeneralCargo, NotTaxi, NotSupportDiskRec, Split and NotApplicableToTrailers.
        /// </summary>
        private string GetTerminalType(int terminalType)
        {
            // Collects the labels in bit order, and that order fixes the order of the joined text.
            var regex = new List<string>();

            if (BitHelper.BitGet(0, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypePassenger"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeNotPassenger"));
            }

            if (BitHelper.BitGet(1, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeDangerous"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeNotDangerous"));
            }

            if (BitHelper.BitGet(2, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeGeneralCargo"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeNotGeneralCargo"));
            }

            if (BitHelper.BitGet(3, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeTaxi"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeNotTaxi"));
            }

            if (BitHelper.BitGet(6, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeSupportDiskRec"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeNotSupportDiskRec"));
            }

            if (BitHelper.BitGet(7, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeSplit"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeTerminalTypeAllInOne"));
            }

            if (BitHelper.BitGet(8, terminalType) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeApplicableToTrailers"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeNotApplicableToTrailers"));
            }

            // Labels are joined with commas. An empty resource value would still leave its comma
            // in place.
            return regex.JoinTogether(',');
        }

        /// <summary>
        /// Reads bits 0 to 3 and always gives four labels. For example, 0x03 reads as GPS and
        /// BeiDou supported, with Glonass and Galileo not supported. Higher bits are ignored.
        /// </summary>
        private string GetGnssAttribute(int gnssAttribute)
        {
            var regex = new List<string>();

            if (BitHelper.BitGet(0, gnssAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssSupportGps"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssNotSupportGps"));
            }

            if (BitHelper.BitGet(1, gnssAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssSupportBeiDou"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssNotSupportBeiDou"));
            }

            if (BitHelper.BitGet(2, gnssAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssSupportGlonass"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssNotSupportGlonass"));
            }

            if (BitHelper.BitGet(3, gnssAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssSupportGalileo"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeGnssNotSupportGalileo"));
            }

            return regex.JoinTogether(',');
        }

        /// <summary>
        /// Reads bits 0 to 5 and bit 7, skipping bit 6, and always gives seven labels. For example,
        /// 0x21 gives GPRS and TD-LTE supported. Every other tested network is reported as not
        /// supported.
        /// </summary>
        private string GetCommunicationAttribute(int commAttribute)
        {
            var regex = new List<string>();

            if (BitHelper.BitGet(0, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportGprs"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportGprs"));
            }

            if (BitHelper.BitGet(1, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportCdma"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportCdma"));
            }

            if (BitHelper.BitGet(2, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportTdscdma"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportTdscdma"));
            }

            if (BitHelper.BitGet(3, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportWcdma"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportWcdma"));
            }

            if (BitHelper.BitGet(4, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportCdma2000"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportCdma2000"));
            }

            if (BitHelper.BitGet(5, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportTdlte"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportTdlte"));
            }

            // Bit 7 is the last one checked, so its label always ends the list.
            if (BitHelper.BitGet(7, commAttribute) == 1)
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComSupportOther"));
            }
            else
            {
                regex.Add(ResourceHelper.FindKey("TerminalAttributeComNotSupportOther"));
            }

            // The joined string follows the same bit order as the checks above.
            return regex.JoinTogether(',');
        }
    }
}
