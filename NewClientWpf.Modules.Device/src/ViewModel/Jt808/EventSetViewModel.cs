/*
 * Builds a "setEvent" request for one device from up to three event ID and content pairs entered
 * in a dialog, and sends it through the JT808 network service. ConfirmCommand turns each non-blank
 * ID field into an Event entry and merges entries that share an ID. It sends nothing if any ID
 * text is not an integer or if no entry survives the filtering. When the reply message is "ok",
 * the sent model is cached through MessageCacheHelper; every reply message, or a localized failure
 * text, is published as a ShowTipEvent, while CancelCommand only publishes the window-close event.
 */
using System;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.View.Jt808;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// 事件设置
    /// </summary>
    public class EventSetViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// 事件聚合器
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 操作类型  0 设置 1 查询 4追加设置(列表)
        /// </summary>
        private int _operType;
        /// <summary>
        /// The chosen mode is copied into the request. Values 0 and 4 accept entries without
        /// content; any other value keeps only entries that have content and an ID above zero.
        /// </summary>
        public int operType
        {
            get { return _operType; }
            set { Set(() => operType, ref _operType, value); }
        }

        /// <summary>
        /// 事项ID1
        /// </summary>
        private int _ID_1 = 1;
        public int ID_1
        {
            get { return _ID_1; }
            set { Set(() => ID_1, ref _ID_1, value); }
        }

        /// <summary>
        /// 事项ID1内容
        /// </summary>
        private string _eventId1 = "1";
        /// <summary>
        /// ConfirmCommand parses this string into the first entry's eventType. With the default
        /// "1", the first entry is built unless the user clears the field.
        /// </summary>
        public string EventId1
        {
            get { return _eventId1; }
            set { Set(() => EventId1, ref _eventId1, value); }
        }

        /// <summary>
        /// 事件ID2
        /// </summary>
        private string _eventId2 = "2";
        public string EventId2
        {
            get { return _eventId2; }
            set { Set(() => EventId2, ref _eventId2, value); }
        }

        /// <summary>
        /// 事件ID3 内容
        /// </summary>
        private string _eventId3 = "3";
        public string EventId3
        {
            get { return _eventId3; }
            set { Set(() => EventId3, ref _eventId3, value); }
        }

        /// <summary>
        /// 事件1内容
        /// </summary>
        private string _Content_1 = "";
        public string Content_1
        {
            get { return _Content_1; }
            set { Set(() => Content_1, ref _Content_1, value); }
        }

        /// <summary>
        /// 事件ID2
        /// </summary>
        private int _ID_2 = 2;
        public int ID_2
        {
            get { return _ID_2; }
            set { Set(() => ID_2, ref _ID_2, value); }
        }

        /// <summary>
        /// 事件2内容
        /// </summary>
        private string _Content_2 = "";
        public string Content_2
        {
            get { return _Content_2; }
            set { Set(() => Content_2, ref _Content_2, value); }
        }

        /// <summary>
        /// 事件ID3
        /// </summary>
        private int _ID_3 = 3;
        public int ID_3
        {
            get { return _ID_3; }
            set { Set(() => ID_3, ref _ID_3, value); }
        }

        /// <summary>
        /// 事件3内容
        /// </summary>
        private string _Content_3 = "";
        public string Content_3
        {
            get { return _Content_3; }
            set { Set(() => Content_3, ref _Content_3, value); }
        }

        /// <summary>
        /// 事件类型
        /// </summary>
        private int _Channel;
        public int Channel
        {
            get { return _Channel; }
            set { Set(() => Channel, ref _Channel, value); }
        }
        /// <summary>
        /// 服务调用
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }
        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// Resolved from the service locator while the instance is being created, before the
        /// constructor body runs; every request from ConfirmCommand goes through it.
        /// </summary>
        IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        /// <summary>
        /// devId is captured by the ConfirmCommand closure and sent as devIdnos, so one dialog
        /// instance always targets the same device.
        /// </summary>
        public EventSetViewModel(string devId)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            ConfirmCommand = new DelegateCommand(() =>
            {
                EvenSetModel model = new EvenSetModel();
                // In the other modes an entry is kept only with content and a positive ID. For
                // example, operType 1 with EventId1 "7" and an empty Content_1 drops the first
                // entry.
                bool allowNoContent = operType == 0 || operType == 4; //事件设置与追加设置 可覆盖之前已设置的事件
                model.operType = operType;
                model.Cmd = "setEvent";
                model.devIdnos = devId;
                //事件设置项
                Event item = new Event();
                // A blank ID field skips that entry. Text that is not an int sends nothing.
                if (!string.IsNullOrEmpty(EventId1))
                {
                    int eventID1;
                    if (!int.TryParse(EventId1, out eventID1))
                    {
                        // Returning here abandons the whole request, including entries already
                        // collected, and no tip is shown.
                        return;
                    }
                    item.eventType = eventID1;
                    item.content = Content_1;
                    if (allowNoContent)
                    {
                        model.channel.Add(item);
                    }
                    else if (!string.IsNullOrEmpty(Content_1)&&eventID1>0)
                    {
                        model.channel.Add(item);
                    }

                }
                Event item2 = new Event();
                if (!string.IsNullOrEmpty(EventId2))
                {
                    int eventID2;
                    if (!int.TryParse(EventId2, out eventID2))
                    {
                        return;
                    }
                    // The lookup only sees entries already added. If entry 1 was dropped for
                    // lacking content, an entry 2 with the same ID is added as a new item instead
                    // of being merged.
                    Event evenModelNext = model.channel.FirstOrDefault(e => e.eventType == eventID2);  //目的：事件1与事件2设置相同ID时，处理
                    if (evenModelNext != null)  
                    {
                        // A matching ID overwrites the earlier content without the content check.
                        // With EventId1 and EventId2 both "5", the single entry 5 takes Content_2
                        // even when Content_2 is empty.
                        evenModelNext.content = Content_2;
                    }
                    else
                    {
                        item2.eventType = eventID2;
                        item2.content = Content_2;
                        if (allowNoContent)
                        {
                            model.channel.Add(item2);
                        }
                        else if (!string.IsNullOrEmpty(Content_2) && eventID2 > 0)
                        {
                            model.channel.Add(item2);
                        } 
                    }
                   
                }

                Event item3 = new Event();
                if (!string.IsNullOrEmpty(EventId3))
                {
                    int eventID3;
                    if (!int.TryParse(EventId3, out eventID3))
                    {
                        return;
                    }
                    //目的：事件1与事件3，或则事件2与事件3设置相同ID时，处理
                    Event evenModelNext = model.channel.FirstOrDefault(e => e.eventType == eventID3);
                    // This is the same merge as for entry 2, checked against both earlier entries,
                    // so the last field with a given ID wins. For example, IDs 5, 6, 5 give two
                    // entries, and entry 5 carries Content_3.
                    if (evenModelNext != null)
                    {
                        evenModelNext.content = Content_3;
                    }
                    else
                    {
                        item3.eventType = eventID3;
                        item3.content = Content_3;
                        if (allowNoContent)
                        {
                            model.channel.Add(item3);
                        }
                        else if (!string.IsNullOrEmpty(Content_3) && eventID3 > 0)
                        {
                            model.channel.Add(item3);
                        }

                    }

                }

                // Nothing is sent when all three ID fields were blank or when the content rule
                // filtered out every entry.
                if (model.channel.Count == 0)
                {
                    return;
                }
                // The first lambda parses the reply text as JSON into a result model; the second
                // lambda shows the localized failure tip.
                jt808.WebSocketRequest<EvenSetModel>(model, data =>
                {
                    var response = JsonConvert.DeserializeObject<EvenSetModelResultModel>(data); 
                    // The message is trimmed and lower-cased before the comparison, so " OK " also
                    // counts as success; only then is the sent model cached.
                    if (response.message.Trim().ToLower() == "ok")
                    {
                        MessageCacheHelper.Instance.AddEvenSetCache(model);  //保存
                    }
                    // Every reply that parses is shown, so a rejection message from the server
                    // reaches the user as written.
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = response.message});
                }, () =>
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Jt808_PopUp_EventSetFail") });
                    
                },30000);
            });
            CancelCommand = new DelegateCommand(() =>
            {
                // Closing is left to whatever handles this event; the empty string is only the
                // payload.
                _eventAggregator.GetEvent<CloseJt808EventSetWindowEvent>().Publish(string.Empty);
            });
        }
    }
}
