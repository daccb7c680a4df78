/*
 * Sends a "setInfo" request carrying an info type and content through the JT808 network service,
 * with LoadCommand preselecting the delete option.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Modules.Device.Model.Jt808;
using Prism.Commands;

namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    public class InfoServiceViewModel : ObservableBase
    {
        IJt808NetService iJt808NetService;

        /// <summary>
        /// The network service is resolved before InitCmd so that SetCommand can use it.
        /// </summary>
        public InfoServiceViewModel()
        {
            iJt808NetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            InitCmd();
        }

        #region 变量
        bool delSelected;
        public bool DelSelected
        {
            get { return delSelected; }
            set { Set(() => DelSelected, ref delSelected, value); }
        }
        public bool UpdateSelected { get; set; }
        public bool ModifySelected { get; set; }
        public bool AppendSelected { get; set; }
        public string Content { get; set; }
        int _infoType;
        public int InfoType
        {
            get { return _infoType; }
            set { Set(() => InfoType, ref _infoType, value); }
        }
        #endregion

        #region 命令
        public DelegateCommand SetCommand { get; set; }
        public DelegateCommand LoadCommand { get; set; }
        #endregion

        #region 函数
        void InitCmd()
        {
            LoadCommand = new DelegateCommand(() =>
            {
                DelSelected = true;
            });

            // A new model is built on each execution from the current InfoType and Content; the
            // selection flags above are not read here.
            SetCommand = new DelegateCommand(() =>
            {
                InfoServiceModel model = new InfoServiceModel();
                model.Cmd = "setInfo";
                model.InfoType = InfoType;
                model.Content = Content;
                iJt808NetService.WebSocketRequest(model, (data) =>
                  {
                  }, () =>
                  {
                  }, 30000u);
            });
        }
        #endregion
    }
}
