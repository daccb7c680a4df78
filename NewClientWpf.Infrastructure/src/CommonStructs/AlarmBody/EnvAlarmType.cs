namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Sub-types of the epidemic-control alarm (main type 203): 4 is the health code.
    /// </summary>
    public enum EnvAlarmType
    {
        Nucleic = 4
    }
}
