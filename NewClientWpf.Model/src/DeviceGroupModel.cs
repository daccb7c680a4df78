namespace NewClientWpf.Model
{
    /// <summary>
    /// A device group as read from the server: id, parent group id and name.
    /// </summary>
    public class DeviceGroupModel
    {
        public int nID { get; set; }
        public int nParent { get; set; }
        public string Name { get; set; }
    }
}
