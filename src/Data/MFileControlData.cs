/*
 * File input settings, including mark-in and mark-out stored as doubles, written and read as
 * attributes of one input element. The constructor fixes InputType to File, ReadXml does not read
 * the type back, and InPGM is not persisted.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    public class MFileControlData : IInputControlData, IXmlSerializable
    {
        public InputControlType InputType { get; private set; }
        public string SourcePath { get; set; }
        public bool InPGM { get; set; }
        public string GroupName { get; set; }
        public double MarkIn { get; set; }
        public double MarkOut { get; set; }

        public MFileControlData()
        {
            InputType = InputControlType.File;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            GroupName = reader.GetAttribute("groupname");
            SourcePath = reader.GetAttribute("sourcepath");
            // Missing or malformed markin or markout attributes make double.Parse throw. Both the
            // parsing here and ToString in WriteXml use the current culture, so values round-trip
            // only between machines that share a decimal separator.
            MarkIn = double.Parse(reader.GetAttribute("markin"));
            MarkOut = double.Parse(reader.GetAttribute("markout"));
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("input");
            writer.WriteAttributeString("type", InputType.ToString());
            writer.WriteAttributeString("groupname", GroupName);
            writer.WriteAttributeString("sourcepath", SourcePath);
            writer.WriteAttributeString("markin", MarkIn.ToString());
            writer.WriteAttributeString("markout", MarkOut.ToString());

            writer.WriteEndElement();
        }

    }
}
