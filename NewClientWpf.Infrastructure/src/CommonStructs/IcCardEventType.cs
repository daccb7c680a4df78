namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// BUTT marks the end of the range; it is not a real event.
    /// </summary>
    public static class IcCardEventType
    {
        public const int IC_CARD_PLUG_EVENT_IN = 1;    //ICCard Plug in
        public const int IC_CARD_PLUG_EVENT_OUT = 2;   //ICCard Plug out
        public const int IC_CARD_PLUG_EVENT_BUTT = 3;
    }
}
