/*
 * Gives display text for a vehicle's location. A string cached under the vehicle id is used when
 * present; otherwise the text is the coordinates as "lat,lng" with six decimals, or an address
 * resolved through the client when configured for the Amap map. Invalid coordinates give the
 * localized "InValid" text instead.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using NewClientWpf.Model;
using NewClientWpf.Util;

namespace NewClientWpf.Service
{
    public class VehicleLocateManager
    {
        public static readonly VehicleLocateManager Instance = new VehicleLocateManager();

        /// <summary>
        /// Maps a vehicle id to its location text; AddOrUpdate writes it and every
        /// GetVehicleLocation overload reads it.
        /// </summary>
        private ConcurrentDictionary<long, string> _vehicles = new ConcurrentDictionary<long, string>();

        private VehicleLocateManager()
        {
            
        }

        public void AddOrUpdate(long id, string location)
        {
            if (_vehicles.ContainsKey(id))
            {
                _vehicles[id] = location;
            }
            else
            {
                _vehicles.TryAdd(id, location);
            }
        }

        public string GetVehicleLocation(long id)
        {
            string location;
            _vehicles.TryGetValue(id, out location);
            return location;
        }

		/// <param name="latitude">纬度收到的值大于实际值1000000</param>
		/// <param name="longitude">经度收到的值大于实际值1000000</param>
        public string GetVehicleLocation(long id, int latitude, int longitude)
        {
            // Raw values are degrees times 1000000, so 22543096 becomes 22.543096; the validity
            // check below still receives the raw integers, in longitude, latitude order.
            var lat = latitude / 1000000.0;
            var lng = longitude / 1000000.0;
            var location =  $"{lat:f6},{lng:f6}";
            if (CommonHelper.IsValidPosition(longitude, latitude))
            {
                // A cached entry takes priority over the coordinates; on a miss TryGetValue has
                // set location to null, so the text is rebuilt on the next line.
                if (!_vehicles.TryGetValue(id, out location))
                {
                    location =  $"{lat:f6},{lng:f6}";

                    #region 优先调用客户端查找地址信息
                    // Client resolution needs the config flag to equal "1", a non-empty Amap key
                    // and the Amap map type; otherwise the coordinate text is returned.
                    if (ConfigHelper.GetAppConfig(ConfigHelper.UseClientAddressrResolution) == 1.ToString()
                    && !string.IsNullOrEmpty(ConfigHelper.GetAppConfig(ConfigHelper.AMAP_Key))
                    && AppHelper.Instance.GetMapType() == (int)MapType.MapType_Amap)
                    {
                        string latLng = string.Format("{0},{1}", lat, lng);
                        // Formatting to six decimals and parsing back limits the key built in
                        // GetAddressByClient to six decimals, so 22.5430961 becomes 22.543096.
                        GetAddressByClient(Convert.ToDouble(string.Format("{0:f6}", lat)),
                            Convert.ToDouble(string.Format("{0:f6}", lng)), ref latLng);
                        location = latLng;
                    }
                    #endregion
                }

            }
            else //Check coordinate range valid or invalid
			{
			  location = ResourceHelper.FindKey("InValid");
			}
            return location;
        }

        public string GetVehicleLocation(long id,double lat,double lng)
        {
            // Follows the same flow as the integer overload, but the values are already in degrees
            // and the Amap key is not checked.
            var location =  $"{lat:f6},{lng:f6}";
            if (CommonHelper.IsValidPosition(lng, lat))
            {
                if (!_vehicles.TryGetValue(id, out location))
                {
                    location =  $"{lat:f6},{lng:f6}";

                    #region 优先调用客户端查找地址信息
                    if (ConfigHelper.GetAppConfig(ConfigHelper.UseClientAddressrResolution) == 1.ToString()
                    && AppHelper.Instance.GetMapType() == (int)MapType.MapType_Amap)
                    {
                        string latLng = string.Format("{0},{1}", lat, lng);
                        GetAddressByClient(Convert.ToDouble(string.Format("{0:f6}", lat)),
                            Convert.ToDouble(string.Format("{0:f6}", lng)), ref latLng);
                        location = latLng;
                    }
                    #endregion
                }

            }
            else //Check coordinate range valid or invalid
			{
			  location = ResourceHelper.FindKey("InValid");
			}
            return location;
        }

        /// <summary>
        /// 将GetVehicleLocation逻辑提取出来单独封装后，本地无经纬度对应地址信息则调用ClientAddressResolutionHelper中的方法向AMAP服务商去获取，并保存到客户端数据库
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lng"></param>
        /// <param name="address"></param>
        private void GetAddressByClient(double lat, double lng, ref string address)
        {
            string latLng = string.Format("{0},{1}", lat, lng);
            // The key uses default double formatting, so trailing zeros are dropped: 22.5 and
            // 114.05 give "22.5,114.05".
            ClientAddressResolutionHelper.LatLngAddressModel matchingAddress = ClientAddressResolutionHelper.Instance.lsAddress.FirstOrDefault(x => x.latLng == latLng);
            if (matchingAddress != null)
            {
                address = matchingAddress.Address;
                return;
            }
            else
            {
                //同步方式，发完请求返回值就一定有了，即value.Wait()效果
                address = ClientAddressResolutionHelper.Instance.GetAMAPAddressByType(lat, lng, true);
            }
        }
    }
}
