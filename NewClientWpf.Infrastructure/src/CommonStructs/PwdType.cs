/*
 * Password kinds: 1 for a fixed password and 2 for a dynamic one. No kind uses 0.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PwdType
    {
        public const int Fix = 1;
        public const int Dynamic = 2;
    }
}
