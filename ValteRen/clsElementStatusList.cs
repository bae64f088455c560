/*
 * Wraps an array of element statuses for XML serialization under an ElementStatusList root, with
 * the array written as an ElementStatuses element, and Clone builds a new wrapper whose array
 * comes from clsElementStatus.CloneArray.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    /********************************************************/
    /*** clsElementStatusList                             ***/
    /********************************************************/
    [XmlRoot("ElementStatusList")]
    public class clsElementStatusList
    {
        [XmlArray("ElementStatuses")]
        public clsElementStatus[] ElementStatus;

        public clsElementStatusList Clone()
        {
            return new clsElementStatusList() { ElementStatus = clsElementStatus.CloneArray(ElementStatus) };
        }
    } //end of class clsElementStatusList
}
