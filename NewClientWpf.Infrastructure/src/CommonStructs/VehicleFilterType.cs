/*
 * Filter choices are kept as strings, not ints: "0" by ID, "1" by name, "2" by location.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VehicleFilterType
    {
        public const string VehicleId = "0";     //车辆ID
        public const string VehicleName = "1";     //车牌名称
        public const string VehicleLocation = "2";     //车牌位置
    }
}
