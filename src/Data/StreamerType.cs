/*
 * Lists the two streaming transports, UDP and RTMP.
 */
namespace MControls.Data
{
    public enum StreamerType
    {
        Udp, Rtmp
    }
}
