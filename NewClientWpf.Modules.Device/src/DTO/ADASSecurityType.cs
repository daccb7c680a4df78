namespace DTO
{
    /// <summary>
    /// AI driver-safety algorithm choice of the "[AISet]" page, written as its number.
    /// </summary>
    public enum ADASSecurityType
    {
        Close = 0,
        Type01 = 1,
        Type02 = 2
    }
}
