/*
 * Holds one area record for display: its id, area id, name, owning user, creation time, data block
 * and client data, each kept in a private field behind a property. Every setter goes through the
 * inherited Set, passing the property as an expression and the field by reference, so each change
 * passes through ObservableBase instead of being assigned directly.
 */
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.TrackSideBar.Model
{
    public class AreaViewModel : ObservableBase
    {
        public AreaViewModel()
        {
            
        }

        /// <summary>
        /// Id is unsigned while AreaId is a signed int, and CreateTime and DataBlocks stay as plain
        /// strings; this class does no parsing or conversion between them.
        /// </summary>
        private uint _id;
        private int _areaId;
        private string _areaName;
        private string _userName;
        private string _createTime;
        private string _dataBlocks;
        private string _clientDiy;

        public uint Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }
        public int AreaId
        {
            get { return _areaId; }
            set { Set(() => AreaId, ref _areaId, value); }
        }
        public string AreaName
        {
            get { return _areaName; }
            set { Set(() => AreaName, ref _areaName, value); }
        }
        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }
        public string CreateTime
        {
            get { return _createTime; }
            set { Set(() => CreateTime, ref _createTime, value); }
        }
        public string DataBlocks
        {
            get { return _dataBlocks; }
            set { Set(() => DataBlocks, ref _dataBlocks, value); }
        }
        public string ClientDiy
        {
            get { return _clientDiy; }
            set { Set(() => ClientDiy, ref _clientDiy, value); }
        }
    }
}
