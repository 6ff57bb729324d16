/*
 * Live URL input settings persisted as an input element with type, groupname and sourcepath
 * attributes. The constructor sets InputType to LiveUrl, ReadXml reads back only the last two
 * attributes, and InPGM stays in memory only.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    public class MLiveUrlControlData : IInputControlData, IXmlSerializable
    {
        public InputControlType InputType { get; private set; }
        public bool InPGM { get; set; }
        public string GroupName { get; set; }
        public string SourcePath { get; set; }

        public MLiveUrlControlData()
        {
            InputType = InputControlType.LiveUrl;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// An absent attribute leaves the property null, because GetAttribute returns null for it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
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
