/*
 * Shows or hides one context-menu item of the device tree for a given device. The privilege check
 * sets the first visibility. For items under the aiCalibration submenu, other than menuDsm and
 * menuAdas, device rules then replace it: the item is hidden for terminal model JI7A_E, and
 * otherwise the current device model's Bsd position flags decide.
 */
using NewClientWpf.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using NewClientWpf.Service;
using NewClientWpf.Util;
using Prism.Events;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
namespace NewClientWpf.Modules.Device.ViewModel
{
    public partial class DeviceTreeViewModel : ObservableBase
    {
        void AddMenuItemFrUserPrivilege(MenuItem s, DeviceNode dev, ContextMenu menu, bool supposeFourDirection)
        {
            // The permission lookup runs only when both Tag and DataContext are strings; any other
            // item keeps its current visibility.
            if (s.Tag is string name && s.DataContext is string userName)
            {
                s.Visibility = UserPrivilegeManager.Instance.HasPermission(name, userName) ? Visibility.Visible : Visibility.Collapsed;
            }

            if (s.Parent.GetType() == typeof(MenuItem) && ((MenuItem)s.Parent).Name == "aiCalibration" && s.Name != "menuDsm" && s.Name != "menuAdas")
            {
                var datas = ParamSetHelper.Instance.DevTerminalModelData;
                var tmpDev = datas.FirstOrDefault(x => x.DevID == dev.NodeId);
                // A device with no entry in the terminal data falls through to the Bsd rules
                // rather than being hidden.
                if (tmpDev != null && tmpDev.TerminalModel == "JI7A_E")
                {
                    s.Visibility = Visibility.Collapsed;
                    return;
                }
                var bsdrfposition = CurrDeiveModel.Bsdrfposition == 1;
                var bsdrrposition = CurrDeiveModel.Bsdrrposition == 1;
                if (supposeFourDirection)
                {
                    // With four-direction support, the per-item rules below are skipped and
                    // ShowBsdMenu handles the whole menu on a pool thread, using the raw position
                    // values.
                    Task.Run(() => 
                    {
                        this.ShowBsdMenu(menu, CurrDeiveModel.Bsdrfposition, CurrDeiveModel.Bsdrrposition);
                    });
                }
                else
                {
                    // A flag is true only when its value is exactly 1. A right-side item shows
                    // when its flag is false and the matching left-side item when it is true, so
                    // one item of each pair appears. For example, Bsdrrposition 1 shows bsd_lb and
                    // hides bsd_rb.
                    if (s.Name == "bsd_rb")
                        s.Visibility = !bsdrrposition ? Visibility.Visible : Visibility.Collapsed;
                    if (s.Name == "bsd_rf")
                        s.Visibility = !bsdrfposition ? Visibility.Visible : Visibility.Collapsed;
                    if (s.Name == "bsd_lb")
                        s.Visibility = bsdrrposition ? Visibility.Visible : Visibility.Collapsed;
                    if (s.Name == "bsd_lf")
                        s.Visibility = bsdrfposition ? Visibility.Visible : Visibility.Collapsed;

                }


            }

        }

    }
}
