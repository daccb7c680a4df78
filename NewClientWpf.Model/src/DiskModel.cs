/*
 * Observable disk entry for a checkable list: id, name, type, and total and free space, with used
 * space computed on each read rather than stored.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    public class DiskModel : ObservableBase
    {
        string _diskName;
        bool _isChecked;
        long _spaceLeftSize;
        long _totalSpaceSize;

        public bool IsChecked { get { return _isChecked; } set { base.Set(() => this.IsChecked, ref this._isChecked, value); } }

        /// <summary>
        /// 硬盘编号
        /// </summary>
        public string DiskId { get; set; }
        /// <summary>
        /// 硬盘名称
        /// </summary>
        public string DiskName { get { return _diskName; } set {base.Set(()=>this.DiskName,ref _diskName,value); } }
        /// <summary>
        /// 硬盘总容量
        /// </summary>
        public long TotalSpaceSize
        {
            get { return _totalSpaceSize; }
            set
            {
                this.Set(() => this.TotalSpaceSize, ref this._totalSpaceSize, value);
                // SpaceUsedSize has no field or setter, so this setter and the SpaceLeftSize
                // setter also raise its name after storing their new value.
                RaisePropertyChanged(() => this.SpaceUsedSize);
            }
        }

        /// <summary>
        /// 硬盘已用容量
        /// </summary>
        public long SpaceUsedSize
        {
            // Computed as total minus free. For example, 500 and 120 give 380. If free exceeds
            // total the result is negative, since nothing clamps it.
            get { return TotalSpaceSize - SpaceLeftSize; }
        }
        /// <summary>
        ///  硬盘剩余容量
        /// </summary>
        public long SpaceLeftSize
        {
            get { return _spaceLeftSize; }
            set
            {
                this.Set(() => this.SpaceLeftSize, ref this._spaceLeftSize, value);
                RaisePropertyChanged(() => this.SpaceUsedSize);
            }
        }

        /// <summary>
        /// 硬盘类型
        /// </summary>
        public int DiskType { get; set; }
    }
}
