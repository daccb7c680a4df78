/*
 * Capture resolution codes: 0 leaves the choice automatic, while 1 to 3 pick 960H, 720P and 1080P.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VideoCaptureResolution
    {
        public const int Auto = 0;
        public const int VCR_960H = 1;
        public const int VCR_720P = 2;
        public const int VCR_1080P = 3;
    }
}
