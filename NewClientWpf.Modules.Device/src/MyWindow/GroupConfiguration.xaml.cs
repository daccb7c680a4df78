using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.ViewModel;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    using NewClientWpf.Model;

    /// <summary>
    /// GroupConfiguration.xaml 的交互逻辑
    /// </summary>
    public partial class GroupConfiguration : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        /// <summary>
        /// The subscription below is never released when this dialog closes.
        /// </summary>
        public GroupConfiguration(bool showChannel)
        {
            this.InitializeComponent();
            this.ViewModel = new GroupConfigViewModel(showChannel);

            //订阅事件，实现轮询组唯一性鼠标选中，选中上次的项
            _eventAggregator.GetEvent<GroupConfigSelectEvent>().Subscribe(data =>
            {
                // Containers from ItemContainerGenerator are null for items not yet generated, so
                // unrealised nodes are skipped rather than searched.
                if (treeView.HasItems)
                {
                    foreach (var item in treeView.Items)
                    {
                        TreeViewItem tvi = (TreeViewItem)this.treeView.ItemContainerGenerator.ContainerFromItem(item);
                        SetSelect(tvi, data);
                    }
                }
            });
        }

        public GroupConfigViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Depth-first search below tvi for the child matching data on DevID, ChannelID and
        /// GroupText; selects it and returns true on the first match, false when none is found or
        /// either argument is null.
        /// </summary>
        private bool SetSelect(TreeViewItem tvi, PollingGroupModel data)
        {
            if (tvi == null || data == null)
            {
                return false;
            }

            if (tvi.Items.Count > 0)
            {
                foreach (var item in tvi.Items)
                {
                    TreeViewItem ti = (TreeViewItem)tvi.ItemContainerGenerator.ContainerFromItem(item);
                    if (ti != null)
                    {
                        // Assumes every child item is a PollingGroupModel; any other item type
                        // throws InvalidCastException here.
                        PollingGroupModel p = (PollingGroupModel)item;
                        if (p != null)
                        {
                            if (data.DevID == p.DevID && data.ChannelID == p.ChannelID && p.GroupText == data.GroupText)
                            {
                                ti.IsSelected = true;
                                // UpdateLayout makes the selection visible straight away.
                                ti.UpdateLayout();
                                return true;
                            }
                            else
                            {
                                // Stops at the first match found deeper in the tree, so at most
                                // one node is selected per search.
                                if (this.SetSelect(ti, data))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
