/*
 * XML-mapped wrapper around an array of join condition elements, with a Clone that copies each
 * element.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    // XML serializable representation of a list of join condition elements used to join tables
    [XmlRoot("JoinConditionList")]
    public class clsJoinConditionList
    {
        [XmlArray("JoinConditions")]
        public clsJoinConditionElement[] joinconditionelements;

        public clsJoinConditionList Clone()
        {
            clsJoinConditionList newJoinConditionList = new clsJoinConditionList();
            // A null array and an empty array both become null in the copy, so an empty list does
            // not come back as an empty array.
            if ((joinconditionelements == null) || (joinconditionelements.Length == 0))
            {
                newJoinConditionList.joinconditionelements = null;
            }
            else
            {
                newJoinConditionList.joinconditionelements = new clsJoinConditionElement[joinconditionelements.Length];
                for (int i = 0; i < joinconditionelements.Length; i++)
                {
                    // Null slots stay null at the same index, and every other slot gets the
                    // element's own Clone() result.
                    if (joinconditionelements[i] != null)
                    {
                        newJoinConditionList.joinconditionelements[i] = joinconditionelements[i].Clone();
                    }
                }
            }
            return newJoinConditionList;
        }
    }
}
