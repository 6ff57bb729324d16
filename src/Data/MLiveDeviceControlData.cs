/*
 * Live device input settings: along with group name and source path it stores a DeviceModel's
 * device name, line name and format index, flattened into attributes of one input element.
 * InputType is fixed to LiveDevice by the constructor, and InPGM is not persisted.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    public class MLiveDeviceControlData : IInputControlData, IXmlSerializable
    {
        public MLiveDeviceControlData()
        {
            InputType = InputControlType.LiveDevice;
            // Starts with an empty DeviceModel so DeviceInfo is not null when WriteXml
            // dereferences it, unless a caller assigns null through the public setter.
            DeviceInfo = new DeviceModel();
        }
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            GroupName = reader.GetAttribute("groupname");
            SourcePath = reader.GetAttribute("sourcepath");
            // ReadXml replaces DeviceInfo with a new DeviceModel rather than editing the existing
            // one. int.Parse throws if formatindex is missing or not an integer.
            DeviceInfo = new DeviceModel
            {
                DeviceName = reader.GetAttribute("devicename"),
                LineName = reader.GetAttribute("linename"),
                FormatIndex = int.Parse(reader.GetAttribute("formatindex"))
            };
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("input");
            writer.WriteAttributeString("type", InputType.ToString());
            writer.WriteAttributeString("groupname", GroupName);
            writer.WriteAttributeString("sourcepath", SourcePath);
            writer.WriteAttributeString("devicename", DeviceInfo.DeviceName);
            writer.WriteAttributeString("linename", DeviceInfo.LineName);
            writer.WriteAttributeString("formatindex", DeviceInfo.FormatIndex.ToString());
            writer.WriteEndElement();
        }

        public InputControlType InputType { get; }
        public bool InPGM { get; set; }
        public string GroupName { get; set; }
        public string SourcePath { get; set; }
        public DeviceModel DeviceInfo { get; set; }
    }
}
