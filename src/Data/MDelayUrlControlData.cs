/*
 * Holds the settings of a delayed URL input and persists them through IXmlSerializable. WriteXml
 * emits one input element with a type attribute followed by the settings as attributes. ReadXml
 * fills the properties back from the attributes of the element the reader is on. ReadXml ignores
 * the type attribute, InputType comes only from the constructor, and InPGM is never written or
 * read.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    public class MDelayUrlControlData : IInputControlData, IXmlSerializable
    {
        public InputControlType InputType { get; private set; }
        public bool InPGM { get; set; }
        public string GroupName { get; set; }
        public string SourcePath { get; set; }
        public decimal DelayTime { get; set; }
        public bool Reconnect { get; set; }
        public string ReserveItemName { get; set; }
        /// <summary>
        /// Defaults to None, but ReadXml overwrites it with the attribute, which leaves null when
        /// the attribute is absent.
        /// </summary>
        public string AnalyzeProfileName { get; set; } = "None";
        public MDelayUrlControlData()
        {
            InputType = InputControlType.DelayUrl;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            GroupName = reader.GetAttribute("groupname");
            SourcePath = reader.GetAttribute("sourcepath");
            // decimal.Parse and bool.Parse throw when their attribute is missing or malformed.
            // Both decimal.Parse and DelayTime.ToString in WriteXml use the current culture, so a
            // value round-trips only under the same decimal separator; the True/False text written
            // for reconnect parses back in any culture.
            DelayTime = decimal.Parse(reader.GetAttribute("delaytime"));
            ReserveItemName = reader.GetAttribute("reserveitemname");
            AnalyzeProfileName = reader.GetAttribute("analyzeprofilename");
            Reconnect = bool.Parse(reader.GetAttribute("reconnect"));
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("input");
            writer.WriteAttributeString("type", InputType.ToString());
            writer.WriteAttributeString("groupname", GroupName);
            writer.WriteAttributeString("sourcepath", SourcePath);
            writer.WriteAttributeString("delaytime", DelayTime.ToString());
            writer.WriteAttributeString("reserveitemname", ReserveItemName);
            writer.WriteAttributeString("analyzeprofilename", AnalyzeProfileName);
            writer.WriteAttributeString("reconnect", Reconnect.ToString());
            writer.WriteEndElement();
        }

    }
}
