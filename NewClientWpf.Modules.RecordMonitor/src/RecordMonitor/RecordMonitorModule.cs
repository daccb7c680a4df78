/*
 * Registers the device recording monitor as a Prism module exported through MEF and loaded as soon
 * as it is available. MEF passes in the region manager and event bus through the importing
 * constructor. Initialize logs a message, resolves RecordMonitorView from the service locator, and
 * places it in the "MonitorRegion" region. It also registers the same instance with RegionHelper
 * under the same key.
 */
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Modules.RecordMonitor.Event;
using NewClientWpf.Modules.RecordMonitor.View;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using Prism.Modularity;
using Prism.Regions;
using Prism.Mef.Modularity;
using System.ComponentModel.Composition;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.RecordMonitor
{
    /// <summary>
    /// 设备影像监控模块
    /// </summary>
    [ModuleExport(typeof(RecordMonitorModule), InitializationMode = InitializationMode.WhenAvailable)]
    public class RecordMonitorModule : IModule
    {
        /// <summary>
        /// The region manager包含模块中各区域定义和初始化
        /// </summary>
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// 全局的EventAggregator事件总线对象的引用
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// RecordMonitorModule的构造函数
        /// 采用ImportingConstructor标签是为了解决MEF中RegionManager后初始化的问题
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        [ImportingConstructor]
        public RecordMonitorModule(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            // Both references are readonly and are set only here, so every later call uses the
            // instances MEF passed in.
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            //订阅事件
            Subscribe();
        }

        /// <summary>
        /// 请求视图初始化
        /// </summary>
        public void Initialize()
        {
            // The message goes out through AddClientLogEvent, so whichever subscriber handles
            // client logs records it.
            _eventAggregator.GetEvent<AddClientLogEvent>().Publish(new Model.ClientLog() { Content = "RecordMonitorModule initialized." });
            RecordMonitorView recordMonitorView = ServiceLocator.Current.GetInstance<RecordMonitorView>();
            // "MonitorRegion" must already be registered with the region manager when Initialize
            // runs, or the indexer lookup fails.
            _regionManager.Regions["MonitorRegion"].Add(recordMonitorView, "RecordMonitorView");
            // The key matches the view name given to the region, so RegionHelper and the region
            // identify the view in the same way.
            RegionHelper.AddView("RecordMonitorView", recordMonitorView);
        }

        /// <summary>
        /// 订阅相关事件
        /// </summary>
        private void Subscribe()
        {
        }
    }
}
