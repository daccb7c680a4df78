/*
 * Holds integer type codes for front, right and front-right.
 */
namespace NewClientWpf.Modules.Device.ViewModel.AiParamConfig
{
    public class FishBsdType
    {
        public const int front = 27;
        public const int right = 28;
        /// <summary>
        /// The value equals front plus right: 27 + 28 = 55.
        /// </summary>
        public const int front_right = 55;
    }
}
