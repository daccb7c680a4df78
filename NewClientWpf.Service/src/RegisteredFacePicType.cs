namespace NewClientWpf.Service
{
    /// <summary>
    /// The picture attribute of a registered face: 0 the driver library, 1 the blacklist, as the
    /// face library queries send it.
    /// </summary>
    public enum RegisteredFacePicType
    {
        DriverFaceId = 0,
        BlackListFaceId = 1
    }
}
