/*
 * XML-mapped data value holding an optional query, a constant and a type label, with a method that
 * copies it.
 */
using System;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("DataValue")]
    public class clsDataValueElement
    {
        public clsQueryBuilderElement Query;
        public string Constant;
        public string Type;
        /// <summary>
        /// Query gets its own Clone() copy when present and stays null otherwise, while Constant
        /// and Type are copied as they are.
        /// </summary>
        public clsDataValueElement Clone()
        {
            clsDataValueElement newDataValueElement = new clsDataValueElement();
            if (Query != null)
            {
                newDataValueElement.Query = Query.Clone();                
            }
            newDataValueElement.Constant = Constant;
            newDataValueElement.Type = Type;
            return newDataValueElement;
        }
    }
}
