/*
 * Looks up drivers and passengers by face id in two static lists that are set from outside.
 * Lookups return null while a list is unset or nothing matches.
 */
using NewClientWpf.Model.JsonModel;
using System.Collections.Generic;
using System.Linq;

namespace NewClientWpf.Util
{
    public class Driver_PassengerHelper
    {
        /// <summary>
        /// Both lists are shared by the whole process; the lookups below only read them.
        /// </summary>
        public static List<DriverInfoLibraryItem> _AllDriverInfo { get; set; }
        public static List<DriverInfoLibraryItem> _AllpassengerInfo { get; set; }

        public static DriverInfoLibraryItem GetPassengerByFaceId(string faceId)
        {
            if (_AllpassengerInfo == null) return null;
            // If several entries share a faceId, the first in list order is returned.
            return _AllpassengerInfo.FirstOrDefault(d => d.faceId == faceId);
        }

        public static DriverInfoLibraryItem GetDriverByFaceId(string faceId)
        {
            if (_AllDriverInfo == null) return null;
            return _AllDriverInfo.FirstOrDefault(d => d.faceId == faceId);
        }
    }
}
