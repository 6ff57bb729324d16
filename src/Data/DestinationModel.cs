/*
 * A streaming destination is stored as a single "streamerdestination" element whose attributes
 * hold the name, check interval, streamer type and both stream URLs. ReadXml reads those
 * attributes from the reader's current element, and WriteXml writes them back. Tag is kept in
 * memory only.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    [Serializable]
    public class DestinationModel : IXmlSerializable
    {
        /// <summary>
        /// 连接检测的间隔时间（秒）
        /// </summary>
        public int CheckConnectionInterval { get; set; } = 1;

        /// <summary>
        /// UDP的输出链接
        /// </summary>
        public string UdpStreamUrl { get; set; } = "udp://127.0.0.1:1234";

        /// <summary>
        /// RTMP的输出链接
        /// </summary>
        public string RtmpStreamUrl { get; set; } = "rtmp://127.0.0.1/channel/streamname";

        public object Tag { get; set; }

        public string Name { get; set; }

        public StreamerType StreamerType { get; set; }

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
            string txt = reader.GetAttribute("checkconnectioninterval");
            // int.Parse throws if the attribute is missing, because GetAttribute then returns
            // null.
            CheckConnectionInterval = int.Parse(txt, CultureInfo.InvariantCulture);
            txt = reader.GetAttribute("streamertype");
            // The type is stored as its integer value, so renumbering the enum's members changes
            // what saved files mean. The cast does not check the number, so an undefined value
            // such as 99 is kept as it is.
            StreamerType = (StreamerType)int.Parse(txt, CultureInfo.InvariantCulture);
            UdpStreamUrl = reader.GetAttribute("udpstreamurl");
            RtmpStreamUrl = reader.GetAttribute("rtmpstreamurl");
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("streamerdestination");
            writer.WriteAttributeString("name", Name);
            writer.WriteAttributeString("checkconnectioninterval", CheckConnectionInterval.ToString());
            writer.WriteAttributeString("streamertype", ((int)StreamerType).ToString());
            writer.WriteAttributeString("udpstreamurl", UdpStreamUrl);
            writer.WriteAttributeString("rtmpstreamurl", RtmpStreamUrl); writer.WriteEndElement();
        }
    }
}
