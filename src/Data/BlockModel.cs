/*
 * A block's layout round-trips through XML. WriteXml emits its settings as attributes, followed by
 * one child element per renderer. ReadXml reads the attributes from the element the reader is on,
 * then moves forward and collects each child element's "renderername" until it hits the first end
 * element. The constructor creates the renderer list so that ReadXml can append to it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MControls.Data
{
    /// <summary>
    /// Saved as a "splitblock" element with each setting as an attribute, holding one "renderer"
    /// element per renderer.
    /// </summary>
    [Serializable]
    public class BlockModel : IXmlSerializable
    {
        public BlockModel()
        {
            // ReadXml appends to this list and does not clear it, so reading into the same
            // instance twice repeats every renderer.
            Renderes = new List<string>();

        }

        /// <summary>
        /// 屏幕图像宽比
        /// </summary>
        public bool AR { get; set; } = true;

        /// <summary>
        /// 被渲染的渲染器，Ndi源的改变会影响到被这些通道渲染的画面
        /// </summary>
        public List<string> Renderes { get; set; }

        public string NdiName { get; set; }

        public bool FullScreen { get; set; }


        public int WindowLeft { get; set; }

        public int WindowTop { get; set; }

        public int WindowWidth { get; set; }

        public int WindowHeight { get; set; }


        public int Row { get; set; }

        public int Column { get; set; }
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            NdiName = reader.GetAttribute("ndiname");
            // bool.Parse accepts the "True" and "False" that WriteXml produces, ignoring case. It
            // throws if the attribute is missing, which makes GetAttribute return null, or if the
            // text is anything else. The int.Parse calls below throw on a missing attribute in the
            // same way.
            FullScreen = bool.Parse(reader.GetAttribute("fullscreen"));
            AR = bool.Parse(reader.GetAttribute("ar"));
            WindowLeft = int.Parse(reader.GetAttribute("windowleft"));
            WindowTop = int.Parse(reader.GetAttribute("windowtop"));
            WindowWidth = int.Parse(reader.GetAttribute("windowwidth"));
            WindowHeight = int.Parse(reader.GetAttribute("windowheight"));
            Row = int.Parse(reader.GetAttribute("row"));
            Column = int.Parse(reader.GetAttribute("column"));

            // Each renderer child is written with no content, so it reads back as a single
            // self-closing Element node with no EndElement. The first EndElement reached is
            // therefore the block's own. Any child element counts here, whatever its name, and
            // adds null if it lacks "renderername".
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string renderName = reader.GetAttribute("renderername");
                    Renderes.Add(renderName);
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // ReadXml takes these attributes from the reader's current element, so it expects to
            // be positioned on this "splitblock" element.
            writer.WriteStartElement("splitblock");

            writer.WriteAttributeString("ndiname", NdiName);
            writer.WriteAttributeString("fullscreen", FullScreen.ToString());
            writer.WriteAttributeString("ar", AR.ToString());
            writer.WriteAttributeString("windowleft", WindowLeft.ToString());
            writer.WriteAttributeString("windowtop", WindowTop.ToString());
            writer.WriteAttributeString("windowwidth", WindowWidth.ToString());
            writer.WriteAttributeString("windowheight", WindowHeight.ToString());
            writer.WriteAttributeString("row", Row.ToString());
            writer.WriteAttributeString("column", Column.ToString());

            // Renderers are written in list order, and ReadXml appends them back in that same
            // order.
            foreach (var r in Renderes)
            {
                writer.WriteStartElement("renderer");
                writer.WriteAttributeString("renderername", r);
                writer.WriteEndElement();
            }
            // "splitblock" always gets its own end element, which ends ReadXml's loop even when
            // there are no renderers.
            writer.WriteFullEndElement();
        }
    }
}
