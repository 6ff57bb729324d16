/*
 * Holds an external input's group name and source path and round-trips them as attributes of an
 * input element through IXmlSerializable. The constructor fixes InputType to External, ReadXml
 * does not read the type attribute back, and InPGM is kept only in memory.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    public class MExternalControlData : IInputControlData, IXmlSerializable
    {
        public MExternalControlData()
        {
            InputType = InputControlType.External;
        }

        /// <summary>
        /// Get-only auto property, so only the constructor can assign it.
        /// </summary>
        public InputControlType InputType { get; }
        public bool InPGM { get; set; }
        public string GroupName { get; set; }
        public string SourcePath { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // GetAttribute returns null for an absent attribute, so a missing groupname or
            // sourcepath leaves the property null.
            GroupName = reader.GetAttribute("groupname");
            SourcePath = reader.GetAttribute("sourcepath");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("input");
            writer.WriteAttributeString("type", InputType.ToString());
            writer.WriteAttributeString("groupname", GroupName);
            writer.WriteAttributeString("sourcepath", SourcePath);

            writer.WriteEndElement();
        }

    }
}
