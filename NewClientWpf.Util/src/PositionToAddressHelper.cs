/*
 * Resolves a coordinate pair to a readable address and converts coordinates between the WGS, GCJ
 * and BD forms that the map types use. GetAddress reads the map type from AppHelper. For the
 * Baidu, Google, OpenStreetMap and AMap groups it sends one blocking GET to the matching
 * reverse-geocoding service and passes the body to a per-service JSON reader. A failed request or
 * an unusable reply leaves the six-decimal "lat,lon" string as the result. ConverBackGps,
 * ConvertGps and GeoDecodeConvertGps chain GCJ2WGS, WGS2GCJ, BD2GCJ and GCJ2BD according to the
 * map type. WGS2GCJ and GCJ2WGS scale degrees by BASE and run wgtochina_l or wgtochina_lb, which
 * add or subtract an offset built from Transform_yj5, Transform_yjy5 and the series sine yj_sin2,
 * and which update the static casm_* fields.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Model;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Util
{
    public class PositionToAddressHelper
    {
        
        /// <summary>
        /// These fields are shared by every call of wgtochina_l and wgtochina_lb. casm_f is a
        /// counter those methods raise by 3 when wgTime is at most 0 or above 120000.
        /// casm_x1/casm_x2 and casm_y1/casm_y2 hold a previous and a current scaled coordinate.
        /// Because the fields are static, their values persist across calls and across threads.
        /// </summary>
        private static double casm_f = 0;
        private static double casm_x1;
        private static double casm_x2;
        private static double casm_y1;
        private static double casm_y2;

        #region 谷歌坐标系和火星坐标

        /// <summary>
        /// In Gps84_To_Gcj02, a and ee act as the semi-major axis and the squared eccentricity
        /// inside the radius formulas; pi is the double nearest π.
        /// </summary>
        public static double pi = 3.141592653589793;
        public static double a = 6378245.0;
        public static double ee = 0.006693421622965943;

        /// <summary>
        /// Forward shift: both polynomial offsets are evaluated relative to longitude 105, latitude
        /// 35, then divided by the local radius and converted to degrees. Unlike WGS2GCJ there is
        /// no range check, so points anywhere are shifted.
        /// </summary>
        public static void Gps84_To_Gcj02(double lat, double lon, out double Newlat, out double newLon)
        {

            // Example: at lat 35, lon 105 both arguments are 0, so every sine term and root
            // vanishes, dLat starts at -100 and dLon at 300.
            double dLat = transformLat(lon - 105.0, lat - 35.0);
            double dLon = transformLon(lon - 105.0, lat - 35.0);
            double radLat = lat / 180.0 * pi;
            double magic = Math.Sin(radLat);
            magic = 1 - ee * magic * magic;
            double sqrtMagic = Math.Sqrt(magic);
            // a(1-ee)/magic^1.5 is the meridian radius. At lat 35, magic ≈ 0.997798 and dLat ≈
            // -100·180/(6356542·π) ≈ -0.000901 degrees.
            dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * pi);
            // a/sqrtMagic is the prime-vertical radius, scaled by cos(lat) for the parallel. At
            // lat 35 this gives dLon ≈ 300·180/(5230504·π) ≈ 0.003286, so (35, 105) maps to about
            // (34.999099, 105.003286). Near ±90 the cosine approaches 0 and dLon grows without
            // bound.
            dLon = (dLon * 180.0) / (a / sqrtMagic * Math.Cos(radLat) * pi);
            double mgLat = lat + dLat;
            double mgLon = lon + dLon;
            Newlat = mgLat;
            newLon = mgLon;
        }

        /// <summary>
        /// Latitude offset polynomial, where x is longitude minus 105 and y is latitude minus 35.
        /// Sqrt(Abs(x)) keeps the root defined for points west of 105.
        /// </summary>
        public static double transformLat(double x, double y)
        {
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x)) + (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0 + (20.0 * Math.Sin(y * pi) + 40.0 * Math.Sin(y / 3.0 * pi)) * 2.0 / 3.0 + (160.0 * Math.Sin(y / 12.0 * pi) + 320 * Math.Sin(y * pi / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        /// <summary>
        /// Longitude counterpart of transformLat: all its sine terms take x, while the last four
        /// sine terms of transformLat take y.
        /// </summary>
        public static double transformLon(double x, double y)
        {
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x)) + (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0 + (20.0 * Math.Sin(x * pi) + 40.0 * Math.Sin(x / 3.0 * pi)) * 2.0 / 3.0 + (150.0 * Math.Sin(x / 12.0 * pi) + 300.0 * Math.Sin(x / 30.0 * pi)) * 2.0 / 3.0;
            return ret;
        }
        #endregion

        public static string GetAddress(double latitude, double longitude)
        {
            // Result for unmatched map types and starting value, e.g. 22.543096,114.057865.
            // string.Format uses the current culture here, so the decimal separator can differ
            // from the invariant '.' used in the service URLs.
            string mapUrl = string.Format("{0:f6},{1:f6}", latitude, longitude);
            // Baidu, Baidu2 and Baidu3 share the Baidu service, and Google and Google2 share the
            // Google path. GoogleCN, Amap2 and any other value send no request and return the
            // coordinate string.
            int mapTypeConfig = AppHelper.Instance.GetMapType();
            if (mapTypeConfig == (int)MapType.MapType_Baidu3 || mapTypeConfig == (int)MapType.MapType_Baidu
                || mapTypeConfig == (int)MapType.MapType_Baidu2 )
            {
                mapUrl = GetBaiduMapAddress(latitude, longitude);
            }
            else if (mapTypeConfig == (int)MapType.MapType_Google || mapTypeConfig == (int)MapType.MapType_Google2 )
            {
                mapUrl = GetGoogleMapAddress(latitude, longitude);
            }
            else if (mapTypeConfig == (int)MapType.MapType_OpenStreetMap)
            {
                mapUrl = GetOpenStreetMapAddress(latitude, longitude);
            }
            else if (mapTypeConfig == (int)MapType.MapType_Amap )
            {
                mapUrl = GetAMapAddress(latitude, longitude);
            }

            return mapUrl;
        }

        /// <summary>
        /// Chooses among three services. The custom reverse service is used when
        /// UseCustomAddrApiKey is set; otherwise Google geocoding is used when a Google key exists,
        /// and Nominatim when the key is null or empty. useOpenMapAddrService records the Nominatim
        /// choice so the reply is read as OpenStreetMap JSON.
        /// </summary>
        private static string GetGoogleMapAddress(double latitude, double longitude)
        {
            double lng = longitude;
            double lat = latitude;
            var googleCoordinateSystem = string.Empty;
            bool useCustomMapAddrService = AppHelper.Instance.UseCustomAddrApiKey();
            bool useOpenMapAddrService = false;
            if (useCustomMapAddrService)
            {
                var customApiLocAddrKey = AppHelper.Instance.GetCustomAddrApiKey();
                // Coordinates are written with InvariantCulture and six decimals, so the query
                // always uses '.' as the decimal separator whatever the user's locale.
                googleCoordinateSystem = "https://www.picklocation.net/reverse.php?api=" + customApiLocAddrKey + "&lat=" + lat.ToString("F6", CultureInfo.InvariantCulture) +
                                "&lon=" + lng.ToString("F6", CultureInfo.InvariantCulture);
            }
            else
            {
                var googleApiKey = AppHelper.Instance.GetGoogleApiKey();
                if (string.IsNullOrEmpty(googleApiKey))
                {
                    googleCoordinateSystem =
                        "https://nominatim.openstreetmap.org/reverse?format=json&lat=" + lat.ToString("F6", CultureInfo.InvariantCulture) + "&lon=" +
                        lng.ToString("F6", CultureInfo.InvariantCulture) + "&addressdetails=1";
                    useOpenMapAddrService = true;

                }
                else
                {
                    googleCoordinateSystem = "https://maps.googleapis.com/maps/api/geocode/json?latlng=" + lat.ToString("F6", CultureInfo.InvariantCulture) +
                        "," + lng.ToString("F6", CultureInfo.InvariantCulture) + "&sensor=true&language=en&key=" + googleApiKey;
                }
            }

            // Value returned when the request fails or throws, or when the reply carries no
            // address.
            string mapUrl = string.Format("{0:f6},{1:f6}", latitude, longitude);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(googleCoordinateSystem);
            // The tuning block runs only for HTTPS URLs while the custom service is off, so the
            // custom request keeps HttpWebRequest defaults apart from method, agent and timeout.
            // SecurityProtocol, DefaultConnectionLimit and Expect100Continue are
            // ServicePointManager statics, so they also change later connections made anywhere in
            // the application domain.
            if (googleCoordinateSystem.ToLower().StartsWith("https") && !AppHelper.Instance.UseCustomAddrApiKey())
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                request.KeepAlive = false;
                ServicePointManager.DefaultConnectionLimit = 100;
                ServicePointManager.Expect100Continue = false;
                request.ContentType = "application/x-www-form-urlencoded";
                request.Referer = null;
                request.AllowAutoRedirect = true;
                request.Accept = "*/*";
            }

            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36 SE 2.X MetaSr 1.0";

            // HttpWebRequest.Timeout is in milliseconds; running out of time raises a
            // WebException, which the catch below handles.
            request.Timeout = AppHelper.Instance.GetAddrRequestTimeout();
            try
            {
                // GetResponse blocks the calling thread until a reply arrives or the timeout
                // expires. JSON reading also happens inside the try, so a malformed body is logged
                // and turns into the coordinate string.
                using (var stream = request.GetResponse().GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("utf-8")))
                        {
                            string resultStr = sr.ReadToEnd();
                            // The reader must match the chosen service, because the three services
                            // put the address under different JSON keys.
                            if (useCustomMapAddrService)
                            {
                                mapUrl = GetCustomApiAddrDetail(resultStr, mapUrl);
                            }
                            else
                            {
                                mapUrl = useOpenMapAddrService
                                    ? GetOpenStreetMapAddrFromJson(resultStr, mapUrl)
                                    : GetGoogleMapAddrFromJson(resultStr, mapUrl);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The error is only logged; the caller still receives the coordinate string.
                CommonHelper.LogDebug("GetGoogleMapAddress failed,error message:" + exc.Message + ",stack trace:" + exc.StackTrace);
            }

            return mapUrl;
        }

        /// <summary>
        /// Joins display_name and sematic_description, both pulled out by text search, with no
        /// separator between them. If display_name is missing, originAddr becomes defaultValue, so
        /// the coordinate string comes back with any sematic_description appended.
        /// </summary>
        private static string GetCustomApiAddrDetail(string jsonStr, string defaultValue)
        {
            string retAddr = defaultValue;
            string originAddr = GetDetailAddrFromJson(jsonStr, "display_name", defaultValue);
            string sematicAddr = GetDetailAddrFromJson(jsonStr, "sematic_description", "");
            if (!string.IsNullOrEmpty(originAddr))
            {
                retAddr = originAddr + sematicAddr;
            }

            return retAddr;
        }

        /// <summary>
        /// Uses Nominatim when no Baidu key is configured. Otherwise it builds a Baidu URL: v3
        /// reverse_geocoding when GetBaiduApiVersion returns 3, and the v2 geocoder for any other
        /// value. Any reply that is read goes to GetBaiduMapAddrFromJson.
        /// </summary>
        private static string GetBaiduMapAddress(double latitude, double longitude)
        {
            double lng = longitude;
            double lat = latitude;
            string baiduApiKey = AppHelper.Instance.GetBaiduApiKey();
            string baiduMapUrl = string.Empty;
            int baiduApiVersion = AppHelper.Instance.GetBaiduApiVersion();
            if (string.IsNullOrEmpty(baiduApiKey))
            {
                baiduMapUrl = "https://nominatim.openstreetmap.org/reverse?format=json&lat=" +
                              lat.ToString("F6", CultureInfo.InvariantCulture) + "&lon=" + lng.ToString("F6", CultureInfo.InvariantCulture) +
                              "&addressdetails=1";
            }
            else
            {
                // %2C is the URL-encoded comma. Latitude goes first in the Baidu location
                // parameter, unlike the AMap URL.
                baiduMapUrl = baiduApiVersion == 3 ? string.Format("https://api.map.baidu.com/reverse_geocoding/v3/?ak={0}&output=json&location={1:f6}%2C{2:f6}", baiduApiKey, lat, lng) : string.Format("https://api.map.baidu.com/geocoder/v2/?ak={0}&callback=renderReverse&output=json&pois=0&location={1:f6}%2C{2:f6}", baiduApiKey, lat, lng);
            }
            string mapUrl = string.Format("{0:f6},{1:f6}", latitude, longitude);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baiduMapUrl);
            // This is the same request setup as in GetGoogleMapAddress. Both possible URLs here
            // are HTTPS, so the block runs unless the custom address service flag is set.
            if (baiduMapUrl.ToLower().StartsWith("https") && !AppHelper.Instance.UseCustomAddrApiKey())
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                request.KeepAlive = false;
                ServicePointManager.DefaultConnectionLimit = 100;
                ServicePointManager.Expect100Continue = false;
                request.ContentType = "application/x-www-form-urlencoded";
                request.Referer = null;
                request.AllowAutoRedirect = true;
                request.Accept = "*/*";
            }

            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36 SE 2.X MetaSr 1.0";

            request.Timeout = AppHelper.Instance.GetAddrRequestTimeout();
            try
            {
                using (var stream = request.GetResponse().GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("utf-8")))
                        {
                            string resultStr = sr.ReadToEnd();
                            mapUrl = GetBaiduMapAddrFromJson(resultStr, mapUrl);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CommonHelper.LogDebug("GetBaiduMapAddress failed,error message:" + exc.Message + ",stack trace:" + exc.StackTrace);
            }

            return mapUrl;
        }

        /// <summary>
        /// Always queries Nominatim with addressdetails=1 but reads only display_name from the
        /// reply.
        /// </summary>
        private static string GetOpenStreetMapAddress(double latitude, double longitude)
        {
            double lng = longitude;
            double lat = latitude;
            string baiduMapUrl = "https://nominatim.openstreetmap.org/reverse?format=json&lat=" +
                              lat.ToString("F6", CultureInfo.InvariantCulture) + "&lon=" + lng.ToString("F6", CultureInfo.InvariantCulture) +
                              "&addressdetails=1";
            string mapUrl = string.Format("{0:f6},{1:f6}", latitude, longitude);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baiduMapUrl);
            // The URL is a fixed HTTPS one, so whether the tuning block runs depends only on
            // UseCustomAddrApiKey.
            if (baiduMapUrl.ToLower().StartsWith("https") && !AppHelper.Instance.UseCustomAddrApiKey())
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                request.KeepAlive = false;
                ServicePointManager.DefaultConnectionLimit = 100;
                ServicePointManager.Expect100Continue = false;
                request.ContentType = "application/x-www-form-urlencoded";
                request.Referer = null;
                request.AllowAutoRedirect = true;
                request.Accept = "*/*";
            }

            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36 SE 2.X MetaSr 1.0";

            request.Timeout = AppHelper.Instance.GetAddrRequestTimeout();
            try
            {
                using (var stream = request.GetResponse().GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("utf-8")))
                        {
                            string resultStr = sr.ReadToEnd();
                            mapUrl = GetOpenStreetMapAddrFromJson(resultStr, mapUrl);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CommonHelper.LogDebug("GetOpenStreetMapAddress failed,error message:" + exc.Message + ",stack trace:" + exc.StackTrace);
            }

            return mapUrl;
        }

        private static string GetAMapAddress(double latitude, double longitude)
        {
            double lng = longitude;
            double lat = latitude;
            string amapApiKey = AppHelper.Instance.GetAMapApiKey();
            // AMap takes location as longitude,latitude, the reverse of the Baidu and Google URLs.
            // No other service is tried here, whatever key GetAMapApiKey returns.
            string amapMapUrl = "https://restapi.amap.com/v3/geocode/regeo?key=" + amapApiKey + "&location=" +
                                lng.ToString("F6", CultureInfo.InvariantCulture) + "," + lat.ToString("F6", CultureInfo.InvariantCulture);
            string mapUrl = string.Format("{0:f6},{1:f6}", latitude, longitude);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(amapMapUrl);
            if (amapMapUrl.ToLower().StartsWith("https") && !AppHelper.Instance.UseCustomAddrApiKey())
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                request.KeepAlive = false;
                ServicePointManager.DefaultConnectionLimit = 100;
                ServicePointManager.Expect100Continue = false;
                request.ContentType = "application/x-www-form-urlencoded";
                request.Referer = null;
                request.AllowAutoRedirect = true;
                request.Accept = "*/*";
            }

            request.Method = "GET";
            request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/58.0.3029.110 Safari/537.36 SE 2.X MetaSr 1.0";
            request.Timeout = AppHelper.Instance.GetAddrRequestTimeout();
            try
            {
                using (var stream = request.GetResponse().GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("utf-8")))
                        {
                            string resultStr = sr.ReadToEnd();
                            mapUrl = GetAMapAddrFromJson(resultStr, mapUrl);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CommonHelper.LogDebug("GetAMapAddress failed,error message:" + exc.Message + ",stack trace:" + exc.StackTrace);
            }

            return mapUrl;
        }
        /// <summary>
        /// 坐标转换
        /// </summary>
        public static void ConverBackGps(int mapType, double lngSrc, double latSrc, ref double longitude, ref double latitude)
        {
            // Baidu and Baidu3 go BD→GCJ→WGS. Google, OpenStreetMap, GoogleCN, Amap and Amap2 undo
            // only the GCJ shift. For any other type, including Baidu2 and Google2, longitude and
            // latitude keep the values the caller passed in and are only rounded.
            if (mapType == (int)MapType.MapType_Baidu3 || mapType == (int)MapType.MapType_Baidu )
            {
                BD2WGS(lngSrc, latSrc, out latitude, out longitude);
            }
            else if (mapType == (int)MapType.MapType_Google || mapType == (int)MapType.MapType_OpenStreetMap ||
                    mapType == (int)MapType.MapType_GoogleCN || mapType == (int)MapType.MapType_Amap ||
                    mapType == (int)MapType.MapType_Amap2 )
            {
                GCJ2WGS(lngSrc, latSrc, out latitude, out longitude);

            }

            // Rounds to six decimals with midpoints away from zero; ConvertGps and
            // GeoDecodeConvertGps do no rounding.
            longitude = Math.Round(longitude, 6, MidpointRounding.AwayFromZero);
            latitude = Math.Round(latitude, 6, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Turns raw coordinates into the form a map type draws in. Baidu and Baidu3 take two
        /// steps, WGS→GCJ then GCJ→BD. The other listed types stop at GCJ, and unmatched types
        /// leave the ref values untouched.
        /// </summary>
        public static void ConvertGps(int mapType,double lngSrc, double latSrc, ref double longitude, ref double latitude)
        {
            if (mapType == (int)MapType.MapType_Baidu3 || mapType == (int)MapType.MapType_Baidu )
            {
                WGS2GCJ(lngSrc, latSrc, out latitude, out longitude);
                // Passing longitude and latitude as inputs while also receiving them as out
                // arguments works, because the input values are copied before GCJ2BD writes its
                // outputs.
                GCJ2BD(longitude, latitude, out latitude, out longitude);
            }
            else if (mapType == (int)MapType.MapType_Google || mapType == (int)MapType.MapType_OpenStreetMap 
                || mapType == (int)MapType.MapType_GoogleCN || mapType == (int)MapType.MapType_Amap || 
                mapType == (int)MapType.MapType_Google2 || mapType == (int)MapType.MapType_Amap2 )

            {
                WGS2GCJ(lngSrc, latSrc, out latitude, out longitude);

            }
        }

        /// <summary>
        /// 解码反地址 坐标转换
        /// </summary>
        public static void GeoDecodeConvertGps(int mapType, double lngSrc, double latSrc, ref double longitude, ref double latitude)
        {
            // Performs the same conversions as ConvertGps, except that Baidu2 also goes through
            // the BD chain. A map type with no case leaves longitude and latitude as the caller
            // passed them.
            switch (mapType)
            {
                case (int)MapType.MapType_Baidu3:
                case (int)MapType.MapType_Baidu:
                case (int)MapType.MapType_Baidu2:
                    {
                        WGS2GCJ(lngSrc, latSrc, out latitude, out longitude);
                        GCJ2BD(longitude, latitude, out latitude, out longitude);
                        break;
                    }
                case (int)MapType.MapType_GoogleCN:
                case (int)MapType.MapType_Amap:
                case (int)MapType.MapType_Amap2:
                case (int)MapType.MapType_OpenStreetMap:
                case (int)MapType.MapType_Google:
                case (int)MapType.MapType_Google2:
                    {
                      WGS2GCJ(lngSrc, latSrc, out latitude, out longitude);
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads a value by plain text search, not by JSON parsing: it finds the first occurrence
        /// of param, the next ':' after it and the next '",' after it, then strips every quote.
        /// Example: for {"display_name":"Foo, Bar","x":1} the key starts at 2, the colon is at 15
        /// and '",' is at 25. Substring(16, 10) gives "Foo, Bar" with its quotes, and Replace
        /// leaves Foo, Bar.
        /// </summary>
        private static string GetDetailAddrFromJson(string jsonStr, string param, string defaultValue)
        {
            string detailAddress = defaultValue;
            // A null body leaves defaultValue.
            if (null != jsonStr)
            {
                int startSite = jsonStr.IndexOf(param, StringComparison.Ordinal);
                // IndexOf returns -1 when param is absent, which keeps defaultValue; a match at
                // index 0 is skipped as well.
                if (startSite > 0)
                {
                    int colonSite = jsonStr.IndexOf(":", startSite, StringComparison.Ordinal);
                    // If no '",' follows the key, colonEndSite is -1, the length becomes negative
                    // and Substring throws. The try/catch in GetGoogleMapAddress then turns that
                    // into the coordinate string.
                    int colonEndSite = jsonStr.IndexOf("\",", startSite + 2, StringComparison.Ordinal);
                    detailAddress = jsonStr.Substring(colonSite + 1, colonEndSite - colonSite).Replace("\"", "");
                }
            }

            return detailAddress;
        }

        /// <summary>
        /// Takes formatted_address of the first result through the GetToken extension; a null or
        /// empty value gives defaultValue.
        /// </summary>
        private static string GetGoogleMapAddrFromJson(string jsonStr, string defaultValue)
        {
            string retFormattedAddr = string.Empty;
            // A body that is not a JSON object makes Newtonsoft throw; the calling method catches
            // and logs the exception.
            JObject jsonObj = JsonConvert.DeserializeObject<JObject>(jsonStr);
            retFormattedAddr = jsonObj.GetToken<string>("$.results[0].formatted_address");
            if (!string.IsNullOrEmpty(retFormattedAddr))
            {
                return retFormattedAddr;
            }
            return defaultValue;
        }

        /// <summary>
        /// Baidu signals success with status 0; any other status returns defaultValue without
        /// reading the address.
        /// </summary>
        private static string GetBaiduMapAddrFromJson(string jsonStr, string defaultValue)
        {
            JObject jsonObj = JsonConvert.DeserializeObject<JObject>(jsonStr);
            int resultCode = jsonObj.GetToken<int>("$.status");
            if (resultCode == 0)
            {
                string retFormattedAddr = jsonObj.GetToken<string>("$.result.formatted_address");
                if (!string.IsNullOrEmpty(retFormattedAddr))
                {
                    return retFormattedAddr;
                }
                return defaultValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Nominatim puts the whole address in display_name.
        /// </summary>
        private static string GetOpenStreetMapAddrFromJson(string jsonStr, string defaultValue)
        {
            string retFormattedAddr = string.Empty;
            JObject jsonObj = JsonConvert.DeserializeObject<JObject>(jsonStr);
            retFormattedAddr = jsonObj.GetToken<string>("$.display_name");
            if (!string.IsNullOrEmpty(retFormattedAddr))
            {
                return retFormattedAddr;
            }
            return defaultValue;
        }

        /// <summary>
        /// AMap signals success with status 1. SelectToken returns null when the path is absent,
        /// which gives defaultValue. A present formatted_address is converted as is, so an empty
        /// string is returned rather than replaced.
        /// </summary>
        private static string GetAMapAddrFromJson(string jsonStr, string defaultValue)
        {
            JObject jsonObj = JsonConvert.DeserializeObject<JObject>(jsonStr);
            int resultCode = jsonObj.GetToken<int>("$.status");
            if (resultCode != 1)
            {
                return defaultValue;
            }

            JToken formattedAddrToken = jsonObj.SelectToken("$.regeocode.formatted_address");
            if (null != formattedAddrToken)
            {
                return formattedAddrToken.ToObject<string>();
            }

            return defaultValue;
        }
        
        #region 经纬度坐标转换

        /// <summary>
        /// x_pi is π·3000/180 and scales the small sine and cosine perturbations in BD2GCJ and
        /// GCJ2BD. WGS2GCJ and GCJ2WGS multiply by BASE, and wgtochina_l and wgtochina_lb divide by
        /// it at once and multiply again at the end, so the scale cancels out of the offset
        /// calculation.
        /// </summary>
        private static double x_pi = 3.14159265358979324 * 3000.0 / 180.0;
        private static double PI = 3.1415926535897932384626;
        private static double BASE = 3686400.0;

        /// <summary>
        /// Removes the GCJ shift in one step. The offset is computed at the shifted point itself
        /// and subtracted, so the result approximates the WGS point rather than inverting WGS2GCJ
        /// exactly. Points outside longitude 72–137.9, latitude 10–54.9 are returned unchanged.
        /// Outputs come in latitude, longitude order while inputs are longitude, latitude.
        /// </summary>
        public static void GCJ2WGS(double inLon,double inLat,out double latitude,out double longitude)
        { 
           if (inLon < 72.0 || inLon > 137.9 || inLat < 10.0 || inLat > 54.9)
           {
               longitude = inLon;
               latitude = inLat;
               return;
           }

            double x1, y1;
            x1 = inLon * BASE;
            y1 = inLat * BASE;

            double rLat=0, rLon=0;
            // Passes flag 1, height 0, week 0 and time 0. With time 0 the height and yj_sin2 terms
            // are 0, and the time check takes its first branch.
            wgtochina_lb(1, x1, y1, 0, 0, 0, out rLat, out rLon);
            longitude = rLon / BASE;
            latitude = rLat / BASE;
        }
    
        /// <summary>
        /// BD2GCJ undoes the Baidu offset first. GCJ2WGS then applies its own range check to the
        /// intermediate GCJ point before undoing that shift.
        /// </summary>
        public static void BD2WGS(double inLon, double inLat, out double latitude,out double longitude)
        {
            double gcjLat = 0, gcjLon = 0;
            BD2GCJ(inLon, inLat, out gcjLat, out gcjLon);
            GCJ2WGS(gcjLon, gcjLat, out latitude, out longitude);
        }

        public static void BD2GCJ(double bdLon, double bdLat, out double latitude, out double longitude)
        {
            // Subtracts the fixed 0.0065/0.006 offsets, then, in polar form, removes the radius
            // term 0.00002·sin(y·x_pi) and the angle term 0.000003·cos(x·x_pi). These terms are
            // evaluated at the offset-corrected point, whereas GCJ2BD evaluates them at the GCJ
            // point, so the two are inverse only approximately.
            double x = bdLon - 0.0065, y = bdLat - 0.006;
            double z = Math.Sqrt(x * x + y * y) - 0.00002 *  Math.Sin(y * x_pi);
            double theta = Math.Atan2(y, x) - 0.000003 * Math.Cos(x * x_pi);
            longitude = z *  Math.Cos(theta);
            latitude = z *  Math.Sin(theta);
        }

        /// <summary>
        /// GCJ-02坐标系（火星坐标系）转 BD坐标系（baidu坐标系）
        /// </summary>
        public static void GCJ2BD(double inLon, double inLat, out double latitude, out double longitude)
        {
            // Adds the radius and angle perturbations to the polar form of the GCJ point, then
            // shifts by 0.0065 in longitude and 0.006 in latitude. Example: at (0, 0) the radius
            // is 0, so the result is (0.0065, 0.006).
            double x = inLon, y = inLat;
            double z = Math.Sqrt(x * x + y * y) + 0.00002 * Math.Sin(y * x_pi);
            double theta = Math.Atan2(y, x) + 0.000003 * Math.Cos(x * x_pi);
            longitude = z * Math.Cos(theta) + 0.0065;
            latitude = z * Math.Sin(theta) + 0.006;
        }

        /// <summary>
        /// Forward counterpart of GCJ2WGS, using wgtochina_l, the series sine and the 0.5 from
        /// random_yj. Points outside the 72–137.9 / 10–54.9 box are returned unchanged, so callers
        /// can pass any coordinate.
        /// </summary>
        public static void WGS2GCJ(double inLon,double inLat,out double latitude,out double longitude)
        { 
            if (inLon < 72.0 || inLon > 137.9 || inLat < 10.0 || inLat > 54.9)
            {
            	latitude = inLat;
                longitude = inLon;
               return;
            }

            double x1, y1;
            x1 = inLon * BASE;
            y1 = inLat * BASE;

            double rLat, rLon;
            wgtochina_l(1, x1, y1, 0, 0, 0, out rLat, out rLon);
            latitude = rLat / BASE;
            longitude = rLon / BASE;
        }
        #region 经纬度可挪动范围计算
        /************************************坐标转换*****************************************************/

        /// <summary>
        /// (经度,纬度,海拔,周,秒),转换类型，转出经/纬度
        /// </summary>
        private static void wgtochina_lb(int wgFlag, double wgLng, double wgLat, int wgHeit, int wgWeek, int wgTime, out double latitude, out double longitude)
        {
            double x = 0;
            double h = 0;
            double xxx;
            double hhh;
            if ((wgHeit > 5000))
            {
                hhh = 0;
                xxx = 0;
            }
            double jg_lng = wgLng / BASE;
            double jg_lat = wgLat / BASE;
            if ((jg_lng < 72.004))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((jg_lng > 137.8347))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((jg_lat < 0.8293))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((jg_lat > 55.8271))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((wgFlag == 0))
            {
                IniCasm(wgTime, wgLng, wgLat);
                xxx = wgLng;
                hhh = wgLat;
            }
            // t0 is 0 here, so x is wgTime/1000. A wgTime of at most 0 takes the first branch, a
            // wgTime above 120000 takes the second, and any value in between leaves the casm
            // fields untouched.
            int t = wgTime;
            int t0=0;
            x = ((t - t0) / (1000+0.0));
            if ((x <= 0))
            {
                t0 = t;
                casm_f += 1;
                 //Lon1保留
                casm_x1 = casm_x2;
                casm_f += 1;
                 //Lat1保留
                casm_y1 = casm_y2;
                casm_f += 1;
            }
            else if ((x > 120))
            {
                
                // Only when the counter equals 3 does this compare the distance between the stored
                // and current scaled points, divided by x, against 3185. Afterwards the counter is
                // raised by 3 again.
                if ((casm_f == 3))
                {
                    casm_f = 0;
                    casm_x2 = wgLng;
                    casm_y2 = wgLat;
                    double x0 = casm_x2 - casm_x1;
                    double y0 = casm_y2 - casm_y1;
                    if (((Math.Sqrt(((x0 * x0) + (y0 * y0)))/x) > 3185))
                    {
                        hhh = 0;
                        xxx = 0;
                    }
                }
                t0 = t;
                casm_f += 1;
                casm_x1 = casm_x2;
                casm_f += 1;
                casm_y1 = casm_y2;
                casm_f += 1;
            }

            // The polynomials are evaluated relative to longitude 105, latitude 35. With height 0,
            // time 0 and random_yj fixed at 0.5, jjj becomes Transform_yj5 + 0.5, which is 300.5
            // at (105, 35), and hhhh becomes -99.5.
            double jjj = Transform_yj5((jg_lng - 105), (jg_lat - 35));
            double hhhh = Transform_yjy5((jg_lng - 105), (jg_lat - 35));
            double heit = wgHeit;
            jjj = jjj - (heit * 0.001) - yj_sin2((wgTime * 0.0174532925199433)) + random_yj();
            hhhh = hhhh - (heit * 0.001) - yj_sin2((wgTime * 0.0174532925199433)) + random_yj();
            // Transform_jy5 and Transform_jyj5 turn the offsets into degrees at jg_lat. This
            // method subtracts them, wgtochina_l adds them, and the result is scaled back by BASE.
            xxx = ((jg_lng - Transform_jy5(jg_lat, jjj)) * BASE);
            hhh = ((jg_lat - Transform_jyj5(jg_lat, hhhh)) * BASE);
            longitude = xxx;
            latitude = hhh;
        }

        /// <summary>
        /// (经度,纬度,海拔,周,秒),转换类型，转出经/纬度
        /// </summary>
        private static void wgtochina_l(int wgFlag, double wgLng, double wgLat, int wgHeit, int wgWeek, int wgTime, out double latitude, out double longitude)
        {
            double x = 0;
            double h = 0;
            double xxx;
            double hhh;
            if ((wgHeit > 5000))
            {
                hhh = 0;
                xxx = 0;
            }

            double jg_lng = wgLng / BASE;
            double jg_lat = wgLat / BASE;
            
            if ((jg_lng < 72.004))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((jg_lng > 137.8347))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((jg_lat < 0.8293))
            {
                hhh = 0;
                xxx = 0;
            }

            if ((jg_lat > 55.8271))
            {
                hhh = 0;
                xxx = 0;
            }
            if ((wgFlag == 0))
            {
                IniCasm(wgTime, wgLng, wgLat);
                xxx = wgLng;
                hhh = wgLat;
            }
            int t = wgTime;
            int t0=0;
            x = ((t - t0) / (1000+0.0));
            
            if ((x <= 0))
            {
                t0 = t;
                casm_f += 1;
                casm_x1 = casm_x2;
                casm_f += 1;
                casm_y1 = casm_y2;
                casm_f += 1;
            }
            else if ((x > 120))
            {
                if ((casm_f == 3))
                {
                    casm_f = 0;
                    casm_x2 = wgLng;
                    casm_y2 = wgLat;
                    double x0 = casm_x2 - casm_x1;
                    double y0 = casm_y2 - casm_y1;
                    if ((Math.Sqrt(((x0 * x0) + (y0 * y0))) / x > 3185))
                    {
                        hhh = 0;
                        xxx = 0;
                    }
                }
                t0 = t;
                casm_f += 1;
                casm_x1 = casm_x2;
                casm_f += 1;
                casm_y1 = casm_y2;
                casm_f += 1;
            }
            double jjj = Transform_yj5((jg_lng - 105), (jg_lat - 35));
            double hhhh = Transform_yjy5((jg_lng - 105), (jg_lat - 35));
            double heit = wgHeit;
            // Uses the same terms as wgtochina_lb but adds them. At (105, 35) the offsets 300.5
            // and -99.5 come to about +0.00329 degrees of longitude and -0.000897 of latitude.
            jjj = jjj + ((heit * 0.001) + yj_sin2((wgTime * 0.0174532925199433))) + random_yj();
            hhhh = hhhh + ((heit * 0.001) + yj_sin2((wgTime * 0.0174532925199433))) + random_yj();
            xxx = ((jg_lng + Transform_jy5(jg_lat, jjj)) * BASE);
            hhh = ((jg_lat + Transform_jyj5(jg_lat, hhhh)) * BASE);
            longitude = xxx;
            latitude = hhh;
        }

        /// <summary>
        /// 返回一个随机数
        /// </summary>
        private static double random_yj()
        {
            // result starts at 0, so each call computes 453806245, subtracts 2·226903122 and
            // halves the remainder of 1, which makes the return value 0.5 every time.
            int iSeed = 0;
            double result = 0;
            int a = 314159269;
            int b = 453806245;
            result = ((a * result) + b);
            iSeed = (int)(result / (2 + 0.0));
            result = (result - (iSeed * 2 + 0.0));
            result = result / (2 + 0.0);
            return result;
        }

        private static void IniCasm(int wTime, double wLng, double wLat)
        {
            double x = (wTime / (0.357+0.0));
        }

        /// <summary>
        /// Same longitude polynomial as transformLon, written with yj_sin2, with Sqrt(Sqrt(x·x)) in
        /// place of Sqrt(Abs(x)), with pre-multiplied angles from 6π down to π/30, and with 0.6667
        /// in place of 2/3.
        /// </summary>
        public static double Transform_yj5(double x, double y)
        {
            return 300.0 + (1.0 * x) + (2.0 * y) + (0.1 * x * x) + (0.1 * x * y) + (0.1 * Math.Sqrt(Math.Sqrt(x * x))) + ((20.0 * yj_sin2(18.849555921538762 * x)) + (20.0 * yj_sin2(6.283185307179588 * x))) * 0.6667 + ((20.0 * yj_sin2(3.141592653589794 * x)) + (40.0 * yj_sin2(1.047197551196598 * x))) * 0.6667 + ((150.0 * yj_sin2(0.2617993877991495 * x)) + (300.0 * yj_sin2(0.1047197551196598 * x))) * 0.6667;
        }

        /// <summary>
        /// Latitude counterpart of Transform_yj5, matching transformLat; its last four sine terms
        /// take y, as in transformLat.
        /// </summary>
        public static double Transform_yjy5(double x, double y)
        {
            return -100.0 + (2.0 * x) + (3.0 * y) + (0.2 * y * y) + (0.1 * x * y) + (0.2 * Math.Sqrt(Math.Sqrt(x * x))) + ((20.0 * yj_sin2(18.849555921538762 * x)) + (20.0 * yj_sin2(6.283185307179588 * x))) * 0.6667 + ((20.0 * yj_sin2(3.141592653589794 * y)) + (40.0 * yj_sin2(1.047197551196598 * y))) * 0.6667 + ((160.0 * yj_sin2(0.2617993877991495 * y)) + (320.0 * yj_sin2(0.1047197551196598 * y))) * 0.6667;
        }

        public static double Transform_jy5(double x, double xx)
        {
            // Converts a longitude offset xx into degrees at latitude x (degrees) as xx·180 /
            // (N·cos x·π), with N = a/√(1 − e·sin²x). 0.0174532925199433 is π/180, and π itself is
            // written here as 3.1415926.
            double xx1;
            int a = 6378245;
            double e = 0.00669342;
            xx1 = Math.Sqrt(1 - e * yj_sin2(x * 0.0174532925199433) * yj_sin2(x * 0.0174532925199433));
            xx1 = xx * 180 / (a / xx1 * Math.Cos(x * 0.0174532925199433) * 3.1415926);
            return xx1;
        }

        public static double Transform_jyj5(double x, double yy)
        {
            // yy1 = a(1 − e)/(W²)^1.5, with W² = 1 − e·sin²x, is the meridian radius, and
            // yy·180/(yy1·π) turns the latitude offset into degrees.
            int a = 6378245;
            double yy1;
            double e = 0.00669342;
            double yy2 = 1 - e * yj_sin2(x * 0.0174532925199433) * yj_sin2(x * 0.0174532925199433);
            yy1 = a * (1 - e) / (yy2 * Math.Sqrt(yy2));
            return yy * 180 / (yy1 * 3.1415926);
        }

        /// <summary>
        /// 正弦 已测试
        /// </summary>
        public static double yj_sin2(double x)
        {
            // Series sine: the argument is made non-negative, with p remembering the sign, reduced
            // modulo 2π, and folded from (π, 2π) into (0, π) with another sign flip, since
            // sin(m+π) = −sin m. The Taylor terms up to m^11/11! then run on m in [0, π]. Example:
            // −π/2 gives p = 1 and m = π/2; the series gives about 1, so the result is about −1.
            double result = 0;
            double m = 0;
            double n = 0;
            double p = 0;
            int a = 0;
            p = 0;
            if ((x < 0))
            {
                x = -x;
                p = 1;
            }
            a = (int)(x / 6.28318530717959);

            m = (x - (a * 6.28318530717959));
            if ((m > 3.141592653589793))
            {
                m = m - 3.141592653589793;
                if ((p == 1))
                {
                    p = 0;
                }
                else if ((p == 0))
                {
                    p = 1;
                }
            }
            x = m;
            result = x;
            n = x;
            m = (m * m);
            n = (n * m);
            result = result - (n * 0.166666666666667);
            n = (n * m);
            result = result + (n * 0.00833333333333333);
            n = (n * m);
            result = result - (n * 0.000198412698412698);
            n = (n * m);
            result = result + (n * 2.75573192239859E-06);
            n = (n * m);
            result = result - (n * 2.50521083854417E-08);
            if ((p == 1))
            {
                result = -result;
            }
            return result;
        }
        #endregion
        #endregion
    }
}
