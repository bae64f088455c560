/*
 * Serializes as FileList, wrapping its file records in a Files element.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("FileList")]
    public class clsFileRecordList
    {
        [XmlArray("Files")]
        public clsFileRecord[] clsfilerecordFiles;
    }
}
