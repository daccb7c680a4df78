using System;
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
    /// The platform's face library, loaded once after the web login into Driver_PassengerHelper,
    /// where every screen looks it up by face id: the drivers (picture attribute 0) and the
    /// blacklisted passengers (1); and the drivers on duty on the JT/T 808 devices.
    /// </summary>
    public class DriverManager
    {
        public static readonly DriverManager Instance = new DriverManager();

        private const int PageSize = 500;

        private DriverManager()
        {
        }

        public void LoadDriverInfoLib(Action afterAction)
        {
            LoadInfoLib((int)RegisteredFacePicType.DriverFaceId, new List<DriverInfoLibraryItem>(), 1,
                items => Driver_PassengerHelper._AllDriverInfo = items, afterAction);
        }

        public void LoadPassengerInfoLib(Action afterAction)
        {
            LoadInfoLib((int)RegisteredFacePicType.BlackListFaceId, new List<DriverInfoLibraryItem>(), 1,
                items => Driver_PassengerHelper._AllpassengerInfo = items, afterAction);
        }

        /// <summary>
        /// Null when the face id is not in the library.
        /// </summary>
        public DriverInfoLibraryItem GetDriverByFaceId(string faceId)
        {
            return Driver_PassengerHelper.GetDriverByFaceId(faceId);
        }

        public DriverInfoLibraryItem GetPassengerByFaceId(string faceId)
        {
            return Driver_PassengerHelper.GetPassengerByFaceId(faceId);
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
        /// Reads the library page by page until the pages hold the total the platform reports,
        /// then hands the whole list on; a failed page keeps the list loaded before.
        /// </summary>
        private void LoadInfoLib(int pictureAttr, List<DriverInfoLibraryItem> library, int page, Action<List<DriverInfoLibraryItem>> loaded, Action afterAction)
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
                library.AddRange(reply?.Data?.Where(d => !string.IsNullOrEmpty(d.faceId)) ?? Enumerable.Empty<DriverInfoLibraryItem>());
                if (reply?.Data != null && reply.Data.Count == PageSize && page * PageSize < reply.Total)
                {
                    LoadInfoLib(pictureAttr, library, page + 1, loaded, afterAction);
                    return;
                }

                loaded(library);
                afterAction?.Invoke();
            }, () => afterAction?.Invoke());
        }
    }
}
