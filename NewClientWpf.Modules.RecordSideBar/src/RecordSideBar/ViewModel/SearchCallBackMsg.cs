/*
 * Integer codes for search callback outcomes; Progress is 3, and no constant holds 2.
 */
namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    using System;

    public class SearchCallBackMsg
    {
        public const int Success = 0;

        public const int Fail = 1;

        public const int Progress = 3;
    }
}
