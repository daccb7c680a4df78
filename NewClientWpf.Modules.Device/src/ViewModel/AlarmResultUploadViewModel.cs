using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// The alarm results the devices upload (JT/T 808-2019); every push is added to the open
    /// window's list.
    /// </summary>
    public class AlarmResultUploadViewModel : BaseDialogViewModel
    {
        public List<AlarmResultUploadData> ParamDatas { get; set; }

        public ObservableCollection<AlarmResultUploadData> Datas { get; } = new ObservableCollection<AlarmResultUploadData>();

        public void AddNewAlarmResult(List<AlarmResultUploadData> datas)
        {
            ParamDatas.AddRange(datas);
            datas.ForEach(Datas.Add);
        }
    }
}
