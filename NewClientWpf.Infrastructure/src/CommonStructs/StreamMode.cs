/*
 * The enum has no explicit values, so MainChannel is 0 and SubChannel is 1.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public enum StreamMode
    {
        MainChannel,
        SubChannel
    }
}
