/*
 * The enum has implicit values, so CLOSE is 0 and OPEN is 1.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public enum SwitchStatusType
    {
        CLOSE,
        OPEN
    }
}
