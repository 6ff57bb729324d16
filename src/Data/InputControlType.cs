/*
 * Kinds of input: file, delayed or live URL, external, live or delayed device.
 */
namespace MControls.Data
{

    public enum InputControlType
    {
        File, DelayUrl, LiveUrl, External, LiveDevice, DelayDevice
    }
}
