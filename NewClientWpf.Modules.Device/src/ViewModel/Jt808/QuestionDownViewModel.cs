/*
 * Builds a JT808 question with up to four numbered answers, sends it to the devices checked in an
 * embedded vehicle tree, and turns replies into tips or device reports. The bound properties
 * collect the input. ConfirmCommand reads them into a QuestionDownModel, requires at least one
 * type flag and one selected device, caches the model, and sends it over the JT808 web socket
 * service. The response callback either confirms the send or matches a device's answer against the
 * cached question. CancelCommand publishes a close event, and OnUnloaded releases the tree's
 * subscriptions.
 */
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class QuestionDownViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Resolved through the service locator as a field initializer, so the service is in place
        /// before the constructor body runs.
        /// </summary>
        private IJt808NetService jt808 = CommonServiceLocator.ServiceLocator.Current.GetInstance<IJt808NetService>();

        #region 数据双向绑定

        /// <summary>
        /// Each of these three flags is sent as 1 or 0, in questionType0, questionType3 and
        /// questionType4. If all three are false, confirming sends nothing.
        /// </summary>
        private bool _IsCheckUrgent;

        public bool IsCheckUrgent
        {
            get { return _IsCheckUrgent; }
            set { Set(() => IsCheckUrgent, ref _IsCheckUrgent, value); }
        }

        private bool _IsCheckTTS;

        public bool IsCheckTTS
        {
            get { return _IsCheckTTS; }
            set { Set(() => IsCheckTTS, ref _IsCheckTTS, value); }
        }

        private bool _IsCheckADScreen;

        public bool IsCheckADScreen
        {
            get { return _IsCheckADScreen; }
            set { Set(() => IsCheckADScreen, ref _IsCheckADScreen, value); }
        }

        /// <summary>
        /// The question text is not checked, so it is sent as it stands, even when null or empty.
        /// </summary>
        private string _Problem;

        public string Problem
        {
            get { return _Problem; }
            set { Set(() => Problem, ref _Problem, value); }
        }

        private string _Answer1;

        public string Answer1
        {
            get { return _Answer1; }
            set { Set(() => Answer1, ref _Answer1, value); }
        }

        private string _Answer2;

        public string Answer2
        {
            get { return _Answer2; }
            set { Set(() => Answer2, ref _Answer2, value); }
        }

        private string _Answer3;

        public string Answer3
        {
            get { return _Answer3; }
            set { Set(() => Answer3, ref _Answer3, value); }
        }

        private string _Answer4;

        public string Answer4
        {
            get { return _Answer4; }
            set { Set(() => Answer4, ref _Answer4, value); }
        }

        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public VehicleTreeViewModel VehicleTreeVm { get; private set; }

        #endregion 数据双向绑定

        /// <summary>
        /// The tree shows only online JT devices, without channels and with check boxes. The device
        /// devId is selected by default.
        /// </summary>
        public QuestionDownViewModel(string devId)
        {
            this._eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();

            this.VehicleTreeVm = new VehicleTreeViewModel()
            {
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = true,
                IsJtDevOnly = true,
                SelectNodeChangedCommand = new DelegateCommand<DeviceNode>(this.OnSelectNode)
            };
            VehicleTreeVm.DefSelectDev = devId;

            this.ConfirmCommand = new DelegateCommand(() =>
            {
                // Answers are added in slot order, and any null or empty slot is skipped. Each
                // answer keeps its slot number as its id, so filling only Answer1 and Answer3
                // sends ids 1 and 3.
                QuestionDownModel model = new QuestionDownModel();
                Answer answer1 = new Answer();
                answer1.answerId = 1;
                answer1.content = Answer1;
                if (!string.IsNullOrEmpty(answer1.content))
                {
                    model.answers.Add(answer1);
                }
                Answer answer2 = new Answer();
                answer2.answerId = 2;
                answer2.content = Answer2;
                if (!string.IsNullOrEmpty(answer2.content))
                {
                    model.answers.Add(answer2);
                }
                Answer answer3 = new Answer();
                answer3.answerId = 3;
                answer3.content = Answer3;
                if (!string.IsNullOrEmpty(answer3.content))
                {
                    model.answers.Add(answer3);
                }
                Answer answer4 = new Answer();
                answer4.answerId = 4;
                answer4.content = Answer4;
                if (!string.IsNullOrEmpty(answer4.content))
                {
                    model.answers.Add(answer4);
                }
                model.Cmd = "question";
                model.question = Problem;
                model.questionType0 = IsCheckUrgent ? 1 : 0;
                model.questionType3 = IsCheckTTS ? 1 : 0;
                model.questionType4 = IsCheckADScreen ? 1 : 0;
                // This check runs after the model is built, and it returns without any popup or
                // tip.
                if (!IsCheckUrgent && !IsCheckTTS && !IsCheckADScreen)
                {
                    return;
                }

                // With no device checked, a popup asks the user to select one, and nothing is
                // sent.
                if (this.VehicleTreeVm.SelectedNodes == null || this.VehicleTreeVm.SelectedNodes.Count == 0)
                {
                    this._eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                    {
                        WindowType = PopupWindowType.SettingDialog,
                        Vm = new SimplePopupDialogViewModel()
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("Jt808_PopUp_SelectDev")
                        },
                    });
                    return;
                }

                // Duplicate node ids are dropped while the first-seen order is kept. For example,
                // nodes A, B, A become "A,B".
                List<string> idNos = new List<string>();
                foreach (var item in this.VehicleTreeVm.SelectedNodes)
                {
                    if (!idNos.Contains(item.NodeId))
                    {
                        idNos.Add(item.NodeId);
                    }
                }
                string idnos = string.Join(",", idNos.ToArray());

                model.devIdnos = idnos;

                // The CRC32 of a fresh GUID string gives each send its own value. It is set before
                // caching, so the cached entry carries it too.
                model.Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString());

                // The question is cached before sending so that a later answer can be matched back
                // to its answer texts.
                MessageCacheHelper.Instance.AddQuestionCache(model);

                // The first callback gets the raw JSON reply. The second shows the failure tip,
                // and 30000 is passed as the last argument.
                this.jt808.WebSocketRequest<QuestionDownModel>(model, (string data) =>
                {
                    QuestionResultModel rlt = JsonConvert.DeserializeObject<QuestionResultModel>(data);
                    // An ErrorCode equal to NetResponseStatus.None counts as success. A reply
                    // without Data is the send acknowledgment, while a reply with Data carries a
                    // device's answer.
                    if (rlt.ErrorCode == (int)NetResponseStatus.None)
                    {
                        if (rlt.Data != null)
                        {
                            // The cached question is looked up by the reply's question index and
                            // device id. If no cached question matches, the answer produces no
                            // report.
                            QuestionDownModel oldQuestion = MessageCacheHelper.Instance.GetQuestionCache(rlt.Data.QuestionIndex, rlt.devIDNO);
                            if (oldQuestion != null)
                            {
                                // If the answer id is not among the answers that were sent, answer
                                // is null and the report's content part is left empty.
                                var answer = oldQuestion.answers.FirstOrDefault(x => x.answerId == rlt.Data.AnswerId);
                                AddDevInfoReportEvent addDevInfoReportEvent = _eventAggregator.GetEvent<AddDevInfoReportEvent>();
                                DevReportModel report = new DevReportModel();
                                report.PlateNo = rlt.plateIdNo;
                                report.PlateColor = CommonHelper.GetPlateColor(rlt.PlateColor);
                                // For answer id 2 with content "Yes", this gives the answer-id
                                // label, then "(2),", then the answer label followed by "Yes".
                                report.ReportContent = string.Format("{0}({1}),{2}{3}", ResourceHelper.FindKey("Jt808AnswerId"), rlt.Data.AnswerId, ResourceHelper.FindKey("Jt808Answer"), answer?.content);
                                report.ReportTime = rlt.Data.AnswerTime;
                                report.ReportType = ResourceHelper.FindKey("Jt808PushAnswerHeader");
                                addDevInfoReportEvent.Publish(report);
                            }
                        }
                        else
                        {
                            ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendSuccess"));
                        }
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                    }
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("Jt808_PopUp_SendFail"));
                }, 30000);
            });
            this.CancelCommand = new DelegateCommand(() =>
            {
                // The window is closed by event with an empty-string payload rather than by this
                // view model.
                this._eventAggregator.GetEvent<CloseJt808QuestionDownWindowEvent>().Publish(string.Empty);
            });
        }

        private void OnSelectNode(DeviceNode node)
        {
            if (node == null)
            {
                return;
            }
        }

        #region ---公有方法

        /// <summary>
        /// 通知提示
        /// </summary>
        /// <param name="msg"></param>
        void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void OnUnloaded()
        {
            // Unsubscribes the vehicle tree when the dialog unloads. The null-conditional skips
            // this if no tree exists.
            this.VehicleTreeVm?.Unsubscribe();
        }

        #endregion ---公有方法
    }
}
