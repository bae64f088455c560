/*
 * XML-mapped wrapper around an array of parameters.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    // XML serializable representation of parameter file parameter elements
    [XmlRoot("ParameterList")]
    public class clsParameterList
    {
        [XmlArray("Parameters")]
        public clsParameter[] Parameter;

        public clsParameterList Clone()
        {
            clsParameterList newParameterList = new clsParameterList();
            // Array.Clone is shallow, so the copy shares the same clsParameter objects, and a null
            // Parameter array throws NullReferenceException.
            newParameterList.Parameter = (clsParameter[])this.Parameter.Clone();

            return newParameterList;
        }
    }
}
