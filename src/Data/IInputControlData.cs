/*
 * XML-serializable input data: read-only input type, program flag, group name and source path.
 */
using System.Xml.Serialization;

namespace MControls.Data
{

    public interface IInputControlData : IXmlSerializable
    {
        InputControlType InputType { get; }
        bool InPGM { get; set; }
        string GroupName { get; set; }
        string SourcePath { get; set; }
    }
}
