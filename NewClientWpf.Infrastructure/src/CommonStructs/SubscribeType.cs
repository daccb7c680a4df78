/*
 * Subscription type codes 1 to 10. Plain device status, GPS and alarm come first. Then come a
 * general JSON type and JSON variants for status, GPS, alarm and notify, and finally protobuf GPS
 * and alarm.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class SubscribeType
    {
        public const int SUBSCRIBE_TYPE_DEVICE_STATUS = 1;

        public const int SUBSCRIBE_TYPE_DEVICE_GPS = 2;

        public const int SUBSCRIBE_TYPE_DEVICE_ALARM = 3;

        public const int SUBSCRIBE_TYPE_DEVICE_JSON = 4;

        public const int SUBSCRIBE_TYPE_DEVICE_JSON_STATUS = 5;

        public const int SUBSCRIBE_TYPE_DEVICE_JSON_GPS = 6;

        public const int SUBSCRIBE_TYPE_DEVICE_JSON_ALARM = 7;

        public const int SUBSCRIBE_TYPE_DEVICE_JSON_NOTIFY = 8;

        public const int SUBSCRIBE_TYPE_DEVICE_PROTOBUF_GPS = 9;

        public const int SUBSCRIBE_TYPE_DEVICE_PROTOBUF_ALARM = 10;
    }
}
