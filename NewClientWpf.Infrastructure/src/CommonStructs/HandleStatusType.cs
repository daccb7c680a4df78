/*
 * Handling state codes, with All (-1) lying outside NotYet (0) and Handled (1).
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class HandleStatusType
    {
        public const int All = -1;
        public const int Handled = 1;
        public const int NotYet = 0;
    }
}
