namespace MIVOMEX.Service.Model
{
    /// <summary>
    /// User log main types (UserLogJsonModel.MainType).
    /// </summary>
    public enum OpType
    {
        PorotocolSet = 2
    }
}
