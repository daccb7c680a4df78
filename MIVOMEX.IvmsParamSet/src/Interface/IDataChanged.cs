namespace MIVOMEX.ParamSet.Interface
{
    /// <summary>
    /// Implemented by parameter pages that report whether they hold unsaved edits.
    /// </summary>
    public interface IDataChanged
    {
        bool IsDataChanged();
    }
}
