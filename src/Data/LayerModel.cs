/*
 * A layer profile is saved as one "layerprofile" element with five numeric attributes. Both
 * directions use the invariant culture, so for example 0.5 is written as "0.5" and reads back as
 * 0.5 on any machine locale. UseCount and Tag are not saved.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    public class LayerModel : IXmlSerializable
    {
        public string Name { get; set; }

        /// <summary>
        /// These defaults apply only to new objects, because ReadXml overwrites all five values.
        /// </summary>
        public double TimeForChange { get; set; } = 1;

        public double Alpha { get; set; } = 1;

        public double Width { get; set; } = 0.5;

        public double Left { get; set; } = 0;

        public double Top { get; set; } = 0;

        /// <summary>
        /// This value is not written by WriteXml, so a profile read back from XML starts with
        /// UseCount at 0.
        /// </summary>
        public int UseCount { get; set; }

        public object Tag { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            Name = reader.GetAttribute("name");
            string txt = reader.GetAttribute("timeforchange");
            // double.Parse throws if the attribute is missing, because GetAttribute then returns
            // null.
            TimeForChange = double.Parse(txt, CultureInfo.InvariantCulture);
            txt = reader.GetAttribute("alpha");
            Alpha = double.Parse(txt, CultureInfo.InvariantCulture);
            txt = reader.GetAttribute("width");
            Width = double.Parse(txt, CultureInfo.InvariantCulture);
            txt = reader.GetAttribute("left");
            Left = double.Parse(txt, CultureInfo.InvariantCulture);
            txt = reader.GetAttribute("top");
            Top = double.Parse(txt, CultureInfo.InvariantCulture);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("layerprofile");
            writer.WriteAttributeString("name", Name);
            writer.WriteAttributeString("timeforchange", TimeForChange.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("alpha", Alpha.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("width", Width.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("left", Left.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("top", Top.ToString(CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
    }
}
