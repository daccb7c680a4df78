/*
 * Unsigned on/off values, On 1 and Off 0, for comparing against uint fields.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class SwitchState
    {
        public const uint On = 1;
        public const uint Off = 0;
    }
}
