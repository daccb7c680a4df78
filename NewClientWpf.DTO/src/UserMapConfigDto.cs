/*
 * Copies a native UserMapConfig_S, holding longitude, latitude, map type and zoom, into a
 * UserMapConfigModel field by field.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;

namespace NewClientWpf.DTO
{
    public static class UserMapConfigDto
    {
        public static UserMapConfigModel ConvertDto(UserMapConfig_S entity)
        {
            var model = new UserMapConfigModel()
            {
                Longitude = entity.nLongitude,
                Latitude = entity.nLatitude,
                MapType = entity.nMapType,
                Zoom = entity.nZoom
            };
            return model;
        }
    }
}
