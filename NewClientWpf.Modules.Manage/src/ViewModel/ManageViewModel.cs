/*
 * View model for the management view, exported for MEF with its event aggregator and app settings
 * service injected. It exposes a busy flag that raises change notification through ObservableBase,
 * a control handle, and Loaded and Unloaded commands for the view to bind.
 */
using System;
using System.ComponentModel.Composition;

using NewClientWpf.Infrastructure;
using System.Windows.Forms;
using NewClientWpf.Service;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Model;
using System.Windows.Threading;
using log4net;
using NewClientWpf.Util;
using NewClientWpf.Infrastructure.Interfaces;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using System.Windows.Forms.Integration;
using NewClientWpf.Apis;
using System.Windows;
using System.Timers;

namespace NewClientWpf.Modules.Manage.ViewModel
{
    [Export(typeof(ManageViewModel))]
    public class ManageViewModel : ObservableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private IAppSettingService _appSettingService;
        private int _processId = 0;
        /// <summary>
        /// Plain auto-property with no change notification, so bindings do not see later
        /// assignments.
        /// </summary>
        public IntPtr ControlHandle { get; set; }

        private bool _isBusy;
        /// <summary>
        /// Starts true in the constructor; nothing in this class sets it back to false.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                this.Set(()=>IsBusy,ref _isBusy,value);
            }
        }

        [ImportingConstructor]
        public ManageViewModel(IEventAggregator eventAggregator, IAppSettingService appSettingService
            )
        {
            this._eventAggregator = eventAggregator;

            _appSettingService = appSettingService;
            IsBusy = true;
            LoadedCommand=new DelegateCommand(()=> {
            });
            UnloadedCommand=new DelegateCommand(()=> {
            });
        }
        public ICommand LoadedCommand {get;private set;}
        public ICommand UnloadedCommand { get; private set; }
    }


}
