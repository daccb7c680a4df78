/*
 * Integer codes for licence plate colour. 0 means not set, 1 through 6 name specific colours and 9
 * covers any other colour, leaving 7 and 8 unused.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class PlateColorType
    {
        public const int NOT_SET = 0;
        public const int BLUE_COLOR = 1;
        public const int YELLOW_COLOR = 2;
        public const int BLACK_COLOR = 3;
        public const int WHITE_COLOR = 4;
        public const int GREEN = 5;
        public const int GREEN_YELLOW = 6;
        public const int OTHER_COLOR = 9;
    }
}
