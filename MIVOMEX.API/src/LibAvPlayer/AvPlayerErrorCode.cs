/*
 * Gives the integer status codes 0, 1 and 2 the names SUCCESS, FAILED and PWD_ERROR as
 * compile-time constants.
 */
namespace MIVOMEX.API.LibAvPlayer
{
        public static class AvPlayerErrorCode
        {
            public const int SUCCESS = 0;
            public const int FAILED = 1;
            public const int PWD_ERROR = 2;
        }
    }
