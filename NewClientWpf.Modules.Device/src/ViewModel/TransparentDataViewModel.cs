/*
 * Runs a dialog that opens a transparent-data query session with a device, sends typed text over
 * it, and logs sent text, received replies and status prompts to a history box. OnLoaded opens the
 * session and registers data and message callbacks on the handle it gets back. OnSendText sends on
 * that handle, and OnUnloaded stops and closes it. All output goes through SetMessage, which
 * stamps each entry with the time and clears the history periodically.
 */
using CommonServiceLocator;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace NewClientWpf.Modules.Device.ViewModel
{

    public class TransparentDataViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaNetService _mediaNetService;

        /// <summary>
        /// Callback delegates are kept in fields so they stay referenced for as long as the view
        /// model lives, while the service holds them.
        /// </summary>
        private FUNQueryDataCB _dataCallback;
        private readonly FUNMsgCB _msgCallback;
        /// <summary>
        /// Filled in by OpenQueryTransparent through ref in OnLoaded and used by every later send,
        /// stop and close call.
        /// </summary>
        private int _queryTransparentHandle;

        /// <summary>
        /// Counts SetMessage calls, not physical text lines; each call appends a timestamped entry
        /// followed by a blank line.
        /// </summary>
        private const int TEXT_LINE_MAX = 200;

        /// <summary>
        /// Starting at 1 means calls 1 to 199 only append, and the 200th call (when the count
        /// reaches 200) clears the history first; the next clear comes at the 400th call.
        /// </summary>
        private int _lineCount = 1;

        #region Construction

        public TransparentDataViewModel()
        {
            // The command is enabled only while SendText is non-empty, and the SendText setter
            // raises CanExecuteChanged so the button follows typing.
            SendTextCommand = new DelegateCommand(OnSendText, () => !string.IsNullOrEmpty(SendText));
            CloseCommand = new DelegateCommand(OnClose);

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _mediaNetService = ServiceLocator.Current.GetInstance<IMediaNetService>();

            _msgCallback = QueryMsgCallback;
            _dataCallback = QueryDataCallback;
        }

        #endregion

        #region Callback

        private void QueryDataCallback(IntPtr pbuf, int nlen, IntPtr pusr)
        {
            // The reply is nlen bytes of text in the default encoding.
            byte[] sourceByte = new byte[nlen];
            // Copies nlen bytes out of the callback buffer into a managed array before decoding; a
            // length of zero logs an empty reply.
            Marshal.Copy(pbuf, sourceByte, 0, nlen);
            var receivedContent = Encoding.Default.GetString(sourceByte);

            SetMessage(ResourceHelper.FindKey("TransparentData_ReceiveMessage") + Environment.NewLine + receivedContent);
        }

        private void QueryMsgCallback(int nmsg, IntPtr pusr)
        {
            ErrorHelper.GetErrorString(nmsg, 10000);
        }

        #endregion

        public int ChannelIndex { get; set; }

        public string DevId { get; set; }

        public string DevName { get; set; }

        #region Control Properties

        private string _sendingChannel;
        public string SendingChannel
        {
            get { return _sendingChannel; }
            set { Set(() => SendingChannel, ref _sendingChannel, value); }
        }

        private string _sendTextHistory;
        public string SendTextHistory
        {
            get { return _sendTextHistory; }
            set { Set(() => SendTextHistory, ref _sendTextHistory, value); }
        }

        private string _sendText;
        public string SendText
        {
            get { return _sendText; }
            set
            {
                Set(() => SendText, ref _sendText, value);
                SendTextCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Control Commands & Implementations

        public DelegateCommand SendTextCommand { get; }
        private void OnSendText()
        {
            // A zero result means success; the sent text is logged whether or not the send
            // succeeded.
            var result = _mediaNetService.QTSendTranData(_queryTransparentHandle, SendText);

            SetMessage(ResourceHelper.FindKey("TransparentData_SendMessage") + Environment.NewLine + SendText);

            //发送成功后才清空输入框中的内容
            if (result == 0)
                SendText = string.Empty;
        }

        /// <summary>
        /// 关闭本窗体的命令
        /// </summary>
        public System.Windows.Input.ICommand CloseCommand { get; }
        private void OnClose()
        {
            // Publishes an empty string on the close event; the session itself is stopped and
            // closed in OnUnloaded.
            _eventAggregator.GetEvent<CloseTransparentDataWindowEvent>().Publish(string.Empty);
        }

        #endregion

        #region Event Action

        public override void OnLoaded()
        {
            // ChannelIndex is zero-based while the label is one-based, so index 0 shows as CH1.
            SendingChannel = $"{DevName}-CH{ChannelIndex + 1} :";
            var result = _mediaNetService.OpenQueryTransparent(ref _queryTransparentHandle, DevId);

            // Both callbacks are registered before the open result is checked, with GetHandle
            // passed as the user pointer.
            _mediaNetService.QTSetQueryTransparentDataCB(_queryTransparentHandle, this.GetHandle(), _dataCallback);
            _mediaNetService.QTSetQueryTransparentMsgCB(_queryTransparentHandle, this.GetHandle(), _msgCallback);

            if (result == 0)
            {
                SetMessage(ResourceHelper.FindKey("TransparentData_Prompt") + Environment.NewLine + DevId + " " + ResourceHelper.FindKey("TransparentData_InitializeSuccess"));
            }
            else
            {
                SetMessage(ResourceHelper.FindKey("TransparentData_Prompt") + Environment.NewLine + DevId + " " + ResourceHelper.FindKey("TransparentData_InitializeFailed"));
            }
        }

        public override void OnUnloaded()
        {
            // Stop and close run on a thread-pool task so the UI thread does not wait; stop always
            // runs before close on the same handle.
            Task.Run(() =>
            {
                _mediaNetService.QTStopQueryTransparent(_queryTransparentHandle);
                _mediaNetService.QTCloseQueryTransparent(_queryTransparentHandle);
            });
        }

        #endregion

        #region Helper

        /// <summary>
        /// With needNewLine the timestamp sits on its own line above the content; by default they
        /// share one line.
        /// </summary>
        private void SetMessage(string content, bool needNewLine = false)
        {
            if (_lineCount % TEXT_LINE_MAX == 0)
            {
                //如果当前文本框的行数到达最大数，则清空
                SendTextHistory = string.Empty;
            }

            if (needNewLine)
                SendTextHistory += $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}{Environment.NewLine} {content}{Environment.NewLine}{Environment.NewLine}";
            else
                SendTextHistory += $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {content}{Environment.NewLine}{Environment.NewLine}";

            _lineCount++;
        }

        #endregion
    }
}
