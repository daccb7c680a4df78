/*
 * Carries a numeric result code and the server-side name and path of one uploaded file.
 */
namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// 上传升级包文件
    /// </summary>
    public sealed class UploadFileResult
    {
        public int Result { get; set; }

        public string SvrFileName { get; set; }

        public string SvrFilePath { get; set; }
    }
}
