/*
 * Turns a latitude/longitude pair into a formatted address by calling the AMap reverse-geocoding
 * web service, optionally converting the coordinates first. A shared instance offers two entry
 * points: GetAMAPAddressByType converts coordinates when asked and then calls GetAMAPAddress.
 * GetAMAPAddress caches the configured key in static state, downloads and parses the JSON reply,
 * and records each successful lookup in lsAddress. Failures return the input as "lat,lng" text
 * instead of throwing.
 */
using log4net;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace NewClientWpf.Service
{
    public class ClientAddressResolutionHelper
    {
        private static ClientAddressResolutionHelper _Instance;
        /// <summary>
        /// Created on first read and reused by later reads.
        /// </summary>
        public static ClientAddressResolutionHelper Instance
        {
            get {
                if (_Instance == null) {
                    _Instance = new ClientAddressResolutionHelper();
                }
                return _Instance;
            }
        }
        /// <summary>
        /// Filled from configuration on the first call with a key longer than 10 characters; a
        /// shorter key is never cached, so configuration is read again on each call.
        /// </summary>
        private static string currKey = string.Empty;
        private static string url = string.Empty;
        private static int keyIndex = 0;
        private static int tryTimes = 0;
        public List<LatLngAddressModel> lsAddress = new List<LatLngAddressModel>();
        public string GetAMAPAddressByType(double lat, double lng, bool ConvetToAMAPA = false)
        {
            if (ConvetToAMAPA)
            {
                double newlon = 0;
                double newlat = 0;
                NewClientWpf.Util.PositionToAddressHelper.ConvertGps(21, lng, lat, ref newlon, ref newlat);

                // The conversion writes its result into newlon and newlat, and a zero in either is
                // taken as failure.
                if (newlon == 0 || newlat == 0)
                {
                    return string.Format("{0},{1}", lat, lng);
                }
                else
                {
                    return GetAMAPAddress(newlat, newlon);
                }
            }
            else
                return GetAMAPAddress(lat, lng);
        }
        public string GetAMAPAddress(double lat, double lng)
        {
            string returnaddr_defaults = string.Format("{0},{1}", lat, lng);
            try
            {
                #region 高德地图
                if (string.IsNullOrEmpty(currKey))
                {
                    string appkey = ConfigHelper.GetAppConfig(ConfigHelper.AMAP_Key);
                    if (appkey.Length > 10)
                    {
                        currKey = appkey;
                    }
                    else
                        return returnaddr_defaults;

                }
                if (currKey.Length <= 10)
                    return returnaddr_defaults;

                // The service expects longitude first, so lat 30.5 and lng 114.3 become
                // location=114.3,30.5.
                url = "https://restapi.amap.com/v3/geocode/regeo?key=" + currKey + string.Format("&location={0},{1}", lng, lat);
                byte[] getbSolutionUrl = null;
                WebClient wc = new WebClient();
                getbSolutionUrl = wc.DownloadData(url);

                // A reply of 10 bytes or fewer is treated as empty.
                if (getbSolutionUrl.Length > 10)
                {
                    ClientAddressResolutionModel resultResolution = new ClientAddressResolutionModel();
                    resultResolution = NewClientWpf.Util.JsonHelper.DeserializeJsonToObject<ClientAddressResolutionModel>(System.Text.Encoding.UTF8.GetString(getbSolutionUrl));

                    // Status "1" means success; if Loaction is null, null is returned and
                    // recorded.
                    if (resultResolution.Status == "1")
                    {
                        string returnaddr = resultResolution.Loaction?.Formatted_address;
                        // Grows by one entry per success, keyed by the arguments as "lat,lng";
                        // repeated lookups add duplicates.
                        lsAddress.Add(new LatLngAddressModel() { latLng = string.Format("{0},{1}", lat, lng), Address = returnaddr });

                        return returnaddr;
                    }
                    else
                        return returnaddr_defaults;

                }
                else
                    return returnaddr_defaults;
                #endregion
            }
            catch
            {
                return returnaddr_defaults;
            }
        }

       
        public class LatLngAddressModel
        {
            public string latLng { get; set; }
            public string Address { get; set; }
        }
    }
}
