/*
 * Video output standard codes: PAL is 0, NSTC is 1.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VideoOutMode
    {
        public const int PAL = 0;
        public const int NSTC = 1;
    }
}
