namespace NewClientWpf.Model
{
    /// <summary>
    /// A driver identification result reported by a device.
    /// </summary>
    public class ReportDriverInfoResultDataModel
    {
        public string DevIdno { get; set; }
        public string PlateNo { get; set; }
        public string GpsDateTime { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string Pos { get; set; }
        public int Result { get; set; }
        public string ResultStr { get; set; }
        public string FaceId { get; set; }
        public string FaceUrl { get; set; }
        public string UploadUrl { get; set; }
        public string PicFormat { get; set; }
        public int SimilarType { get; set; }
        public string SimilarTypeStr { get; set; }
        public int SimilarDegree { get; set; }
        public string SimilarDegreeStr { get; set; }
        public int SimilarDegreeThreshold { get; set; }
        public string SimilarDegreeThresholdStr { get; set; }
    }
}
