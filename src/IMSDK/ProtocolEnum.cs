namespace IMSDK
{
    /// <summary>
    /// IM SDK protocol events that EventListenerManager keys its handlers by; no event is
    /// registered or raised in this build.
    /// </summary>
    public enum ProtocolEnum
    {
    }
}
