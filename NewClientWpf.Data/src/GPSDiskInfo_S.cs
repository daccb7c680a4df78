namespace NewClientWpf.Data
{
    /// <summary>
    /// One disk of a device status record. Volumes are in MB.
    /// </summary>
    public struct GPSDiskInfo_S
    {
        public uint nDiskType;
        public uint nAllVolume;
        public int nLeftVolume;
    }
}
