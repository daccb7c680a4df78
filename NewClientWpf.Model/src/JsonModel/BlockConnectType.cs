/*
 * Two integer codes: WebOnly is 1, ClientOnly is 0.
 */
namespace NewClientWpf.Model.JsonModel
{
    public static class BlockConnectType
    {
        public const int WebOnly = 1;
        public const int ClientOnly = 0;
    }
}
