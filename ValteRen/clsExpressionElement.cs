using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace ValteRen
{
    /// <summary>
    /// One node of an SQL expression tree. Expression() checks Constant, then BooleanFunction,
    /// Connective, ConcatenateList and Table in that order, and the first one set decides the
    /// output.
    /// </summary>
    [XmlRoot("Expression")]
    public class clsExpressionElement
    {
        public string Constant;
        public string BooleanFunction;
        public clsFieldElement Field1;
        public clsFieldElement Field2;
        public string Connective;
        public clsExpressionElement Expression1;
        public clsExpressionElement Expression2;
        public clsTableElement Table;                      //A or B
        public clsQueryBuilderElement Query;
        public string JoinType;                            //inner, left, or right
        public string OracleJoin;                          //TNS for oracle joins (in place of joins in the from clause)
        public clsExpressionElement[] ConcatenateList = null; //for the "concatenate" function that lets us merge multiple outputs, expressions, etc.
                                                              //possible concatenate arguments
                                                              //*a clsExpressionElement will output ConcatenateExpression in an expression
                                                              //->in datatransfer this will go in SQL Server
                                                              //->in querybuilder clsQueryElement.SQL this will go in the select clause

        //for code re-use.
        public clsExpressionElement Clone()
        {
            clsExpressionElement ret = new clsExpressionElement();

            ret.Constant = this.Constant;
            ret.BooleanFunction = this.BooleanFunction;
            ret.Connective = this.Connective;
            ret.Table = this.Table;
            ret.Query = this.Query;
            ret.JoinType = this.JoinType;
            ret.OracleJoin = this.OracleJoin;

            if (this.Field1 != null)
            {
                ret.Field1 = Field1.Clone();
            }
            if (this.Field2 != null)
            {
                ret.Field2 = Field2.Clone();
            }
            if (this.Expression1 != null)
            {
                ret.Expression1 = Expression1.Clone();
            }
            if (this.Expression2 != null)
            {
                ret.Expression2 = Expression2.Clone();
            }

            if (this.ConcatenateList != null)
            {
                // Copies every slot, so a null entry in ConcatenateList makes Clone throw; Table
                // and Query are shared with the copy rather than cloned.
                ret.ConcatenateList = new clsExpressionElement[this.ConcatenateList.GetUpperBound(0) + 1];
                for (int i = 0; i <= ret.ConcatenateList.GetUpperBound(0); i++)
                {
                    ret.ConcatenateList[i] = ConcatenateList[i].Clone();
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns null for a null field, which callers treat as empty. With "use alias" = "1" and
        /// an alias found it returns only "alias"; otherwise it returns "table"."field", or "field"
        /// when no table is known.
        /// </summary>
        public string Field(clsFieldElement field, List<clsParameter> parameters, List<clsField> aliases)
        {
            if (field == null)
            {
                return null;
            }
            else
            {
                //init
                //get the params we will need to interpret this field...
                //"use alias"
                bool bUseAlias = false;   //alias for renaming columns for the customer
                clsParameter paramAlias = clsParameter.FindParameterByName(parameters, "use alias");
                if (paramAlias != null)
                {
                    bUseAlias = (paramAlias.Value == "1");
                }

                string sTable;
                string sFieldElement = "";

                // ThisTable "1" means the field belongs to the table being edited, so the name
                // comes from the "table" parameter and field.TableName is ignored.
                if (field.ThisTable == "1")
                {
                    //"table"
                    //in some cases (Multiple and Single As Table) we want the table we're editing in querybuilder  
                    clsParameter paramTable = clsParameter.FindParameterByName(parameters, "table");
                    if (paramTable == null)
                    {
                        throw new Exception("Error in clsExpressionElement::Field - could not determine table from table parameter");
                    }
                    sTable = paramTable.Value;

                }
                else
                {
                    sTable = field.TableName;
                }

                clsField queryField = clsField.FindField(aliases, sTable, field.FieldName);
                // The alias lookup uses the resolved table name, so a ThisTable field is matched
                // against the "table" parameter's value.
                if (bUseAlias == true && queryField != null && string.IsNullOrEmpty(queryField.sAlias) == false)
                {
                    //use the field alias in place of a table alias
                    sFieldElement = "\"" + queryField.sAlias + "\"";
                }
                else if (string.IsNullOrEmpty(sTable) == false)
                {
                    sFieldElement = "\"" + sTable + "\"" + "." + "\"" + field.FieldName + "\"";
                }
                else
                {
                    sFieldElement = "\"" + field.FieldName + "\"";
                }

                return sFieldElement;
            }
        }

        /// <summary>
        /// Builds the SQL text for this node and recurses into the children. It can overwrite
        /// JoinType and OracleJoin on this instance, so one call can change the result of later
        /// calls.
        /// </summary>
        public string Expression(List<clsParameter> parameters, List<clsField> aliases)
        {
            //primitives
            if (!string.IsNullOrEmpty(Constant))
            {
                // A constant wins over every other member; the children are never visited and the
                // join parameters are not applied.
                return Constant;
            }

            //parameters
            //"join"
            string sDefaultJoinType = clsParameter.GetValue(parameters, "join");//*we may later want to pass join type to expressions and implement here.  we now pass a parameter: join type manually from the clsQueryElelemtn.SQL.
            // Only "left" or "right" (any case) override JoinType; any other value keeps the
            // node's own JoinType.
            if (!string.IsNullOrEmpty(sDefaultJoinType))
            {
                //a left or right join parameter overrides this expression's join type
                if (sDefaultJoinType.ToUpper() == "left".ToUpper())
                {
                    JoinType = "left";
                }
                else if (sDefaultJoinType.ToUpper() == "right".ToUpper())
                {
                    JoinType = "right";
                }
            }

            //oracle broadcast
            string sDefaultOracle = clsParameter.GetValue(parameters, "oracle");
            if (!string.IsNullOrEmpty(sDefaultOracle))
            {
                OracleJoin = sDefaultOracle;
            }

            //make a modified parameters list for recursion
            List<clsParameter> localParameters = clsParameter.CloneList(parameters);
            // "join" is removed before recursing, so only this node takes the override. "oracle"
            // stays in the copy and still reaches the children.
            clsParameter.RemoveParameter(localParameters, "join");

            string sExpression1 = "";
            string sExpression2 = "";

            //field1
            string sField1 = Field(Field1, localParameters, aliases);

            //field2
            string sField2 = Field(Field2, localParameters, aliases);

            //expression1
            if (Expression1 != null)
            {
                sExpression1 = Expression1.Expression(localParameters, aliases);
            }
            //expression2
            if (Expression2 != null)
            {
                sExpression2 = Expression2.Expression(localParameters, aliases);
            }


            if (string.IsNullOrEmpty(BooleanFunction) == false)
            {
                bool bExists; //EXISTS (field, expression, or query)
                //Field1
                //Expression1
                //Query
                string sLeft = "";

                //Field2
                //Expression2
                string sRight = "";


                bExists = false;

                // The left side is taken in the order Expression1, Field1, Query; only a Query
                // makes it an EXISTS-style form wrapped in parentheses.
                if (!string.IsNullOrEmpty(sExpression1))
                {
                    sLeft = sExpression1;
                }
                else if (string.IsNullOrEmpty(sField1) == false)
                {
                    sLeft = sField1;
                }
                else if (Query != null)
                {
                    bExists = true;
                    sLeft = Query.SimpleBuild(localParameters);
                }
                else
                {
                    throw new Exception("Error in clsExpressionElement::Expression - Expression1, Field1 and Query are null but one of these should not be null");
                }


                // With no right side this is a unary form, for example "EXISTS (select ...)" or
                // "NOT a.x".
                if (string.IsNullOrEmpty(sField2) == true && string.IsNullOrEmpty(sExpression2) == true)
                {
                    string sExpression = BooleanFunction + " ";
                    if (bExists)
                    {
                        sExpression += "(";
                    }
                    sExpression += sLeft;
                    if (bExists)
                    {
                        sExpression += ")";
                    }

                    return sExpression;
                }
                else
                {
                    if (!string.IsNullOrEmpty(sExpression2))
                    {
                        sRight = sExpression2;
                    }
                    else if (!string.IsNullOrEmpty(sField2))
                    {
                        sRight = sField2;
                    }

                    //sJoin
                    string sLeftJoin = "";
                    string sRightJoin = "";
                    //OracleJoin
                    if (OracleJoin == "1" && string.IsNullOrEmpty(JoinType) == false && JoinType != "inner")
                    {
                        //switching from left & inner joins to oracle TNS syntax
                        if (JoinType.ToUpper() == "left".ToUpper())
                        {
                            sRightJoin = " (+)";
                        }
                        else if (JoinType.ToUpper() == "right".ToUpper())
                        {
                            sLeftJoin = " (+)";
                        }
                    }

                    return sLeft + sLeftJoin + " " + BooleanFunction + " " + sRight + sRightJoin;
                }
            }
            else if (string.IsNullOrEmpty(Connective) == false)
            {
                // With one operand the connective is a prefix, for example "NOT x".
                if (string.IsNullOrEmpty(sExpression2) == true)
                {
                    return Connective + " " + sExpression1;
                }
                else
                {
                    //adding parens: this forces proper evaluation order.
                    return "(" + sExpression1 + ") " + Connective + " (" + sExpression2 + ")";
                }
            }
            else if (ConcatenateList != null)
            {
                string sConcatenateExpression = "";
                int i;
                // Joins the pieces with no separator, so any spaces or operators must come from
                // constant elements in the list.
                for (i = 0; i <= ConcatenateList.GetUpperBound(0); i++)
                {
                    string s;
                    s = ConcatenateList[i].Expression(localParameters, aliases);
                    sConcatenateExpression += s;
                }
                return sConcatenateExpression;
            }
            else if (Table != null)
            {
                if (Table.ThisTable == "1")
                {
                    //"table"
                    //in some cases (Multiple and Single As Table) we want the table we're editing in querybuilder  
                    clsParameter paramTable = clsParameter.FindParameterByName(localParameters, "table");
                    if (paramTable == null)
                    {
                        throw new Exception("Error in clsExpressionElement::Expression - could not determine table from table parameter");
                    }
                    return paramTable.Value;
                }
                else
                {
                    return Table.TableName;
                }
            }
            else
            {
                // When nothing else is set this passes Expression1 straight through, or returns ""
                // when there is none.
                return sExpression1;
            }
        }
    }
}
