/*
 * Stores settings for a delay-device input. The constructor fixes InputType to DelayDevice.
 * WriteXml writes a single "input" element that carries the type plus all settings, with the
 * DeviceModel fields flattened into attributes of the same element. ReadXml reads those attributes
 * back from the current element but does not read "type". InPGM is not saved.
 */
namespace MControls.Data
{
    public class MDelayDeviceControlData : IInputControlData, System.Xml.Serialization.IXmlSerializable
    {
        public MDelayDeviceControlData() 
        {
            InputType = InputControlType.DelayDevice;
        }
        
        public string AnalyzeProfileName { get; set; }

        public string ReserveItemName { get; set; }


        public InputControlType InputType { get; }

        public bool InPGM { get; set; }

        public string GroupName { get; set; }

        public string SourcePath { get; set; }

        public DeviceModel DeviceInfo { get; set; }

        public decimal DelayTime { get; set; }

        public bool Reconnect { get; set; }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            GroupName = reader.GetAttribute("groupname");
            SourcePath = reader.GetAttribute("sourcepath");
            // DelayTime.ToString and decimal.Parse both use the current culture, so saved values
            // read back correctly only under a culture with the same decimal separator.
            // decimal.Parse throws if the attribute is missing, and the bool.Parse and int.Parse
            // calls below do the same.
            DelayTime = decimal.Parse(reader.GetAttribute("delaytime"));
            ReserveItemName = reader.GetAttribute("reserveitemname");
            AnalyzeProfileName = reader.GetAttribute("analyzeprofilename");
            Reconnect = bool.Parse(reader.GetAttribute("reconnect"));
            // Each read replaces DeviceInfo with a new DeviceModel rather than updating the
            // existing one.
            DeviceInfo = new DeviceModel
            {
                DeviceName = reader.GetAttribute("devicename"),
                LineName = reader.GetAttribute("linename"),
                FormatIndex = int.Parse(reader.GetAttribute("formatindex"))
            };
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("input");

            writer.WriteAttributeString("type", InputType.ToString());
            writer.WriteAttributeString("groupname", GroupName);
            writer.WriteAttributeString("sourcepath", SourcePath);
            writer.WriteAttributeString("delaytime", DelayTime.ToString());
            writer.WriteAttributeString("reserveitemname", ReserveItemName);
            writer.WriteAttributeString("analyzeprofilename", AnalyzeProfileName);
            writer.WriteAttributeString("reconnect", Reconnect.ToString());
            // The constructor leaves DeviceInfo null, so it must be set before WriteXml is called,
            // or this line throws.
            writer.WriteAttributeString("devicename", DeviceInfo.DeviceName);
            writer.WriteAttributeString("linename", DeviceInfo.LineName);
            writer.WriteAttributeString("formatindex", DeviceInfo.FormatIndex.ToString());

            writer.WriteEndElement();
        }
    }
}
