using System.Data.Common;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ValteRen
{
    /// <summary>
    /// Left and Right let joins nest, so a chain of joins is held as a tree of these objects.
    /// </summary>
    [XmlRoot("Join")]
    public class clsJoinElement
    {
        /// <summary>
        /// The expression object that contains the join conditions.
        /// For example "a join b on a.equals(b)", a.equals(b) is the
        /// the expression object. 
        /// </summary>
        public clsExpressionElement Condition;
        /// <summary>
        /// Use if there are more than two tables to join to eachother. 
        /// For example, if table a joins b, b joins c, and c joins d,
        /// then we must use the "left" and the "right" for recursive joins.
        /// In this example, the "right" is (b join c) join d. The left
        /// is a join b.
        /// </summary>
        public clsJoinElement Left;
        /// <summary>
        /// Use if there are more than two tables to join to eachother. 
        /// For example, if table a joins b, b joins c, and c joins d,
        /// then we must use the "left" and the "right" for recursive joins.
        /// In this example, the "right" is (a join b) join c. The right
        /// is a join b.
        /// </summary>
        public clsJoinElement Right;
        /// <summary>
        /// for this data member and the next, we will only use one or the other.
        /// The JoinTo is like the "c join d, where c already exists in a previous
        /// join, and we're appending d to the join. 
        /// </summary>
        public string JoinTo;
        /// <summary>
        /// Like A joint B, this data member is the join type.
        /// </summary>
        public string JoinType;
        /// <summary>
        /// Stays blank if not in use.
        /// </summary>
        public string ThisTable;   // use when adding to a list of joins, like below



        /// <summary>
        /// Like A joint B, this data member is B.
        /// </summary>
        public string Table;

        /// <summary>
        /// Clone recurses through Condition, Left and Right, so nesting depth sets the recursion
        /// depth and a cycle among them would never return. Null members stay null, and the string
        /// fields are assigned directly.
        /// </summary>
        public clsJoinElement Clone()
        {
            clsJoinElement newelement = new clsJoinElement();
            if(Condition!=null)
            {
                newelement.Condition = Condition.Clone();
            }
            if(Left!=null)
            {
                newelement.Left=Left.Clone();
            }
            if(Right!=null)
            {
                newelement.Right=Right.Clone();
            }
            newelement.JoinTo=JoinTo;
            newelement.JoinType=JoinType;
            newelement.ThisTable=ThisTable;
            newelement.Table=Table;
            return newelement;
        }
    }
}
