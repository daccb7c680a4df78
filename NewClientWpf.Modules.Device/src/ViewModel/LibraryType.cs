/*
 * Holds two integer codes, 0 and 1, named Driver and BlackList.
 */
namespace NewClientWpf.Modules.Device.ViewModel
{
    public class LibraryType
    {
        public const int Driver = 0;
        public const int BlackList = 1;
    }
}
