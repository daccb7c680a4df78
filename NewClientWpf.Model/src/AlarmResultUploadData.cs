namespace NewClientWpf.Model
{
    /// <summary>
    /// One alarm handling result reported by a device (JT/T 808-2019), as listed in the upload
    /// window.
    /// </summary>
    public class AlarmResultUploadData
    {
    }
}
