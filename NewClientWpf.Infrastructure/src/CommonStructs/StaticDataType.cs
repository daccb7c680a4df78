/*
 * Selects the kind of static data: 1 for drivers, 2 for companies.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class StaticDataType
    {
        public const int Driver = 1;
        public const int Company = 2;
    }
}
