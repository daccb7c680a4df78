namespace MIVOMEX.Service.Model
{
    /// <summary>
    /// Where a user log comes from (UserLogJsonModel.SourceType).
    /// </summary>
    public enum LogSourceType
    {
        PC = 1
    }
}
