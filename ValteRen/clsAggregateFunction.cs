/*
 * A serializable aggregate function: a function name plus its parameter lists, with a Clone that
 * copies them.
 */
using System;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot( "AggregateFunction" )]
    public class clsAggregateFunction
    {
        public String Function;
        [XmlArray( "ParameterList" )]
        public clsParameterList[] Parameter;

        /// <summary>
        /// Clone Function
        /// </summary>
        /// <returns></returns>
        public clsAggregateFunction Clone()
        {
            // The copy is shallow: the array is new but its elements are shared with the original,
            // and a null Parameter throws.
            return new clsAggregateFunction() { Function = Function, Parameter = ( clsParameterList[] )Parameter.Clone() };
        }
    }
}
