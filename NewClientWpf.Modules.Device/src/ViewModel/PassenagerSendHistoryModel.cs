namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// One row of the face send history of a device: which face went to which device, by whom, when, and its state.
    /// </summary>
    public class PassenagerSendHistoryModel
    {
        public int Index { get; set; }
        public int Id { get; set; }
        public string DevIDNO { get; set; }
        public string DevName { get; set; }
        public string FaceId { get; set; }
        public string FaceUrl { get; set; }
        public string Name { get; set; }
        public string Time { get; set; }
        public string UserName { get; set; }
        public string Status { get; set; }
    }
}
