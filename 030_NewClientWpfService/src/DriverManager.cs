using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using Newtonsoft.Json;

namespace NewClientWpf.Service
{
    /// <summary>
    /// The platform's face library, loaded once after the web login: the drivers (picture
    /// attribute 0) and the blacklisted passengers (1), each keyed by face id, and the drivers on
    /// duty on the JT/T 808 devices.
    /// </summary>
    public class DriverManager
    {
        public static readonly DriverManager Instance = new DriverManager();

        private const int PageSize = 500;

        private readonly ConcurrentDictionary<string, DriverInfoLibraryItem> _drivers = new ConcurrentDictionary<string, DriverInfoLibraryItem>();
        private readonly ConcurrentDictionary<string, DriverInfoLibraryItem> _passengers = new ConcurrentDictionary<string, DriverInfoLibraryItem>();

        private DriverManager()
        {
        }

        public void LoadDriverInfoLib(Action afterAction)
        {
            LoadInfoLib((int)RegisteredFacePicType.DriverFaceId, _drivers, 1, afterAction);
        }

        public void LoadPassengerInfoLib(Action afterAction)
        {
            LoadInfoLib((int)RegisteredFacePicType.BlackListFaceId, _passengers, 1, afterAction);
        }

        /// <summary>
        /// Null when the face id is not in the library.
        /// </summary>
        public DriverInfoLibraryItem GetDriverByFaceId(string faceId)
        {
            return Get(_drivers, faceId);
        }

        public DriverInfoLibraryItem GetPassengerByFaceId(string faceId)
        {
            return Get(_passengers, faceId);
        }

        /// <summary>
        /// Asks for the drivers on duty on every JT/T 808 device and writes each name to its
        /// device; afterAction runs when the reply, a failure or the timeout comes.
        /// </summary>
        public void LoadOnDutyDriver(Action afterAction)
        {
            var devIds = DeviceManager.Instance.GetAllDevice().Where(d => d.IsJtDev).Select(d => d.DevID).ToList();
            if (!devIds.Any())
            {
                afterAction?.Invoke();
                return;
            }

            var request = new GetOnDutyDriverInfoRequest
            {
                DevIds = string.Join(",", devIds),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            ServiceLocator.Current.GetInstance<IJt808NetService>().WebSocketRequest(request, p =>
            {
                var reply = JsonConvert.DeserializeAnonymousType(p, new { data = new List<OnDutyDriverInfoModel>() });
                reply?.data?.ForEach(driver =>
                {
                    var device = DeviceManager.Instance.GetDevice(driver.DevId);
                    if (device != null)
                    {
                        device.OndutyDriver = driver.DriverName;
                    }
                });
                afterAction?.Invoke();
            }, () => afterAction?.Invoke());
        }

        /// <summary>
        /// Reads the library page by page until the pages hold the total the platform reports.
        /// </summary>
        private void LoadInfoLib(int pictureAttr, ConcurrentDictionary<string, DriverInfoLibraryItem> library, int page, Action afterAction)
        {
            var request = new QueryDriverInfoLibraryModel
            {
                Cmd = "queryDriverInfoLibraryFromPlatform",
                Page = page,
                Count = PageSize,
                pictureAttr = pictureAttr,
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            ServiceLocator.Current.GetInstance<IJt808NetService>().WebSocketRequest(request, p =>
            {
                var reply = JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(p);
                reply?.Data?.Where(d => !string.IsNullOrEmpty(d.faceId)).ToList().ForEach(d => library[d.faceId] = d);
                if (reply?.Data != null && reply.Data.Count == PageSize && page * PageSize < reply.Total)
                {
                    LoadInfoLib(pictureAttr, library, page + 1, afterAction);
                    return;
                }

                afterAction?.Invoke();
            }, () => afterAction?.Invoke());
        }

        private static DriverInfoLibraryItem Get(ConcurrentDictionary<string, DriverInfoLibraryItem> library, string faceId)
        {
            if (string.IsNullOrEmpty(faceId))
            {
                return null;
            }

            library.TryGetValue(faceId, out var item);
            return item;
        }
    }
}
