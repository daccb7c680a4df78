using System.Collections.Generic;
using System.Windows.Input;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Add-camera dialog: the user picks a free camera slot and fills in its address; confirming
    /// marks the slot as set and hands it to the camera page.
    /// </summary>
    public class AddIpcViewModel : BaseDialogViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private IpcCameraModel _selectedIpc;

        public AddIpcViewModel(List<IpcCameraModel> ipcs)
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Ipcs = ipcs;
            SelectedIpc = ipcs.Count > 0 ? ipcs[0] : null;
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CloseAddIpcWindowEvent>().Publish(string.Empty));
        }

        /// <summary>
        /// The free slots.
        /// </summary>
        public List<IpcCameraModel> Ipcs { get; }

        public IpcCameraModel SelectedIpc
        {
            get { return _selectedIpc; }
            set { Set(() => SelectedIpc, ref _selectedIpc, value); }
        }

        public ICommand ConfirmCommand { get; }

        public ICommand CancelCommand { get; }

        private void OnConfirm()
        {
            if (SelectedIpc == null)
            {
                return;
            }
            SelectedIpc.IpcInvaild = ((int)StructIpcInfoStatus.CONSTSTATUS_IPCCAMERA).ToString();
            SelectedIpc.RowVisual = true;
            _eventAggregator.GetEvent<AddNewIpcEvent>().Publish(SelectedIpc);
            _eventAggregator.GetEvent<CloseAddIpcWindowEvent>().Publish(string.Empty);
        }
    }
}
