/*
 * Checks that a grouping's element list holds at least one master query, one join query, one
 * output and one report, and collects one message for each kind that is missing. validateGroup
 * calls validateElementType once per kind, each call in its own try block, so a failure in one
 * check does not stop the later ones. The grouping and the element list are both given to the
 * constructor, and the checks read only the element list.
 */
using System;
using System.Collections.Generic;

namespace ValteRen
{
    public class clsGroup
    {
        private clsGrouping group;
        private List<clsMasterElement> elements;

        private const string outputString = "Output";
        private const string reportString = "Report";
        private const string masterString = "Master";
        private const string joinString = "Join";
        private const string elementTypeNotFound = "No Element Type found for an element in the group";
        
        public clsGroup(clsGrouping group, List<clsMasterElement> elements)
        {
            this.group = group;
            this.elements = elements;
        }

        /// <summary>
        /// Runs the checks in the fixed order master, join, output, report and returns an empty
        /// list when all four are found. A caught exception adds a message only when its text
        /// equals elementTypeNotFound. Any other exception adds nothing, and that kind is then left
        /// out of the result.
        /// </summary>
        public List<string> validateGroup()
        {
            List<string> errors = new List<string>();

            Exception e;
            try
            {
                // An enum's ToString gives the member name, so this passes "Master" and takes the
                // master case in the switch. The join check below passes "Join" in the same way.
                if (!validateElementType(clsGlobal.QueryType.Master.ToString()))
                {
                    errors.Add("No Master Query");
                }
            }
            catch (Exception err1)
            {
                e = err1;
                if (e.Message.Equals(elementTypeNotFound))
                {
                    errors.Add("Error in validating master query" + "\n" + e.Message);
                }
            }
            try
            {
                if (!validateElementType(clsGlobal.QueryType.Join.ToString()))
                {
                    errors.Add("No Join Found" + "\n");
                }
            }
            catch (Exception err1)
            {
                e = err1;
                if (e.Message.Equals(elementTypeNotFound))
                {
                    errors.Add("Error in validating Join query" + "\n" + e.Message);
                }
            }
            try
            {
                if (!validateElementType(outputString))
                {
                    errors.Add("No Output Found" + "\n");
                }
            }
            catch (Exception err1)
            {
                e = err1;
                if (e.Message.Equals(elementTypeNotFound))
                {
                    errors.Add("Error in validating Output Element" + "\n" + e.Message);
                }
            }
            try
            {
                if (!validateElementType(reportString))
                {
                    errors.Add("No Report Found" + "\n");
                }
            }
            catch (Exception err1)
            {
                e = err1;
                if (e.Message.Equals(elementTypeNotFound))
                {
                    errors.Add("Error in validating Report Element" + "\n" + e.Message);
                }
            }

            return errors;
        }

        /// <summary>
        /// Walks the elements in order and returns true at the first one that has the requested
        /// kind, or false after the last. An empty list returns false without looking at
        /// typeString. With a non-empty list, an unknown typeString throws elementTypeNotFound on
        /// the first element.
        /// </summary>
        public bool validateElementType(String typeString)
        {
            foreach (clsMasterElement el in this.elements)
            {
                switch (typeString)
                {
                    case outputString:
                        if (el.Output != null)
                        {
                            return true;
                        }
                        break;
                    // Master and join elements match only when the query's Type text equals the
                    // case name, so an element whose Query.Type is "Join" counts for "Join" but
                    // not for "Master". A null Type makes Equals throw NullReferenceException,
                    // which is caught, and that element then counts as no match.
                    case masterString:
                        if (el.Query != null)
                        {
                            try
                            {
                                if (el.Query.Type.Equals(typeString))
                                {
                                    return true;
                                }
                            }
                            catch (NullReferenceException)
                            {

                            }
                        }
                        break;
                    case joinString:
                        if (el.Query != null)
                        {
                            try
                            {
                                if (el.Query.Type.Equals(typeString))
                                {
                                    return true;
                                }
                            }
                            catch (NullReferenceException)
                            {

                            }
                        }
                        break;
                    case reportString:
                        if (el.Report != null)
                        {
                            return true;
                        }
                            break;
                    default:
                        throw new Exception(elementTypeNotFound);
                }

            }
            return false;
        }

        
    }
}
