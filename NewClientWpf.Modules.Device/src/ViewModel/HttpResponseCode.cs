/*
 * Holds the HTTP success status code 200 as a named constant.
 */
namespace NewClientWpf.Modules.Device.ViewModel {
    public static class HttpResponseCode {
        public const int Ok = 200;
    }
}
