/*
 * Holds one join condition between a parent table field and a child table field, serialized under
 * JoinCondition, and turns it into SQL text of the form "parent operator child". Clone gives an
 * independent copy, and the JoinExpression overloads differ only in which table and field alias
 * maps they pass on to clsField.QuotedName.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Collections;

namespace ValteRen
{
    [XmlRoot("JoinCondition")]
    public class clsJoinConditionElement
    {
        public String Parent;
        public String ParentField;
        public String Child;
        public String ChildField;
        public String Operator;

        //add october 28
        public clsJoinConditionElement Clone()
        {
            // Copies every field one by one; strings are immutable, so the copy can be edited
            // without affecting the original.
            clsJoinConditionElement jc = new clsJoinConditionElement();
            jc.Parent = this.Parent;
            jc.ParentField = this.ParentField;
            jc.Child = this.Child;
            jc.ChildField = this.ChildField;
            jc.Operator = this.Operator;
            return jc;
        }

        /// <summary>
        /// june 16 2011
        /// </summary>
        public String JoinExpression(Hashtable tablealiases, Hashtable fieldaliases)
        {
            // Defaults to aliasing both sides, including for a self-join.
            return JoinExpression(tablealiases, fieldaliases, true);
        }
        public String JoinExpression(Hashtable tablealiases, Hashtable fieldaliases, Boolean aliasbothselfjoin)
        {
            // Returns null when either table or field is missing, so callers must handle a missing
            // expression.
            if (String.IsNullOrEmpty(this.Parent) ||
                String.IsNullOrEmpty(this.ParentField) ||
                String.IsNullOrEmpty(this.Child) ||
                String.IsNullOrEmpty(this.ChildField))
                return null;
            String s = "";
            s = clsField.QuotedName(this.Parent, this.ParentField, tablealiases, fieldaliases);
            // No operator means equality. Example: Orders.CustId joined to Cust.Id with no
            // operator yields the quoted parent name, then " = ", then the quoted child name.
            if (String.IsNullOrEmpty(this.Operator))
            {
                s += " = ";
            }
            else
            {
                s += " " + this.Operator + " ";
            }
            // For a self-join (table names equal ignoring case) with aliasbothselfjoin false, only
            // the parent side gets a table alias; the child side is quoted with no table alias map
            // but still with the field aliases.
            if (aliasbothselfjoin == false && this.Parent.ToUpper() == this.Child.ToUpper())
            {
                s += clsField.QuotedName(this.Child, this.ChildField, null, fieldaliases);
            }
            else
            {
                s += clsField.QuotedName(this.Child, this.ChildField, tablealiases, fieldaliases);
            }           
            return s;
        }

        /// <summary>
        /// JoinExpression
        /// </summary>
        public String JoinExpression()
        {
            // Without alias maps, both sides are quoted from the raw table and field names.
            return JoinExpression(null, null);
        }

    }//end of clsJoinConditionElement

}
