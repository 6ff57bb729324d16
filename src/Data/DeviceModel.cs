namespace MControls.Data
{
    /// <summary>
    /// A capture device, its input line and the index of its input format, as the device dialog
    /// chose them.
    /// </summary>
    public class DeviceModel
    {
        public string DeviceName { get; set; }

        public string LineName { get; set; }

        public int FormatIndex { get; set; }

        public override string ToString()
        {
            return DeviceName + " - " + LineName;
        }
    }
}
