/*
 * XML-mapped parameter record plus static helpers that copy, add, look up, read and remove
 * parameters by Name in a list, with a null list treated as holding nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ValteRen
{
    // XML serializable representation of a parameter file parameter element
    [XmlRoot("Parameter")]
    public class clsParameter
    {
        public string Index;
        public string Marker;
        public string Name;
        public string Parameter;
        public string Value;
        public string Value2;

        /// <summary>
        /// All members are strings, so copying their references gives a copy that behaves
        /// independently of the original.
        /// </summary>
        public clsParameter Clone()
        {
            var clone = new clsParameter()
            {
                Index = Index,
                Marker = Marker,
                Name = Name,
                Parameter = Parameter,
                Value = Value,
                Value2 = Value2
            };

            return clone;
        }

        /// <summary>
        /// A null list returns null instead of an empty list, and a null entry in the list would
        /// throw NullReferenceException at Clone().
        /// </summary>
        public static List<clsParameter> CloneList(List<clsParameter> parameters)
        {
            List<clsParameter> cloneList = null;
            if (parameters != null)
            {
                cloneList = new List<clsParameter>();
                foreach (clsParameter parameter in parameters)
                    cloneList.Add(parameter.Clone());
            }
            return cloneList;
        }

        /// <summary>
        /// Unlike the List overload, an empty array also returns null.
        /// </summary>
        public static clsParameter[] CloneList(clsParameter[] parameters)
        {
            if ((parameters == null) || (parameters.Length == 0))
                return null;
            else
            {
                clsParameter[] cloneList = new clsParameter[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    cloneList[i] = parameters[i].Clone();
                return cloneList;
            }
        }

        /// <summary>
        /// ref lets a null caller list be replaced by a new one; Index, Marker and Parameter stay
        /// null, and an existing Name is not checked, so duplicates can be added.
        /// </summary>
        public static void AddParameter(ref List<clsParameter> parameters, string name, string value, string value2)
        {
            if (parameters == null)
                parameters = new List<clsParameter>();

            clsParameter newParameter = new clsParameter();
            newParameter.Name = name;
            newParameter.Value = value;
            newParameter.Value2 = value2;

            parameters.Add(newParameter);
        }

        /// <summary>
        /// Name matching is case-sensitive and the first match wins, so with duplicate names the
        /// later entries are never found here.
        /// </summary>
        public static clsParameter FindParameterByName(List<clsParameter> parameters, string name)
        {
            if (parameters == null)
                return null;
            else
            {
                foreach (clsParameter parameter in parameters)
                    if (parameter.Name == name)
                        return parameter;

                return null;
            }
        }

        /// <summary>
        /// Returns null both when the name is missing and when the found parameter's Value is null.
        /// </summary>
        public static string GetValue(List<clsParameter> parameters, string name)
        {
            clsParameter parameterResult = FindParameterByName(parameters, name);
            if (parameterResult == null)
                return null;
            else
                return parameterResult.Value;
        }

        public static string GetValue2(List<clsParameter> parameters, string name)
        {
            clsParameter parameterResult = FindParameterByName(parameters, name);
            if (parameterResult == null)
                return null;
            else
                return parameterResult.Value2;
        }

        public static void RemoveParameter(List<clsParameter> parameters, string name)
        {
            if (parameters != null)
            {
                int index = 0;
                // Only the first match is removed; the break is needed because continuing a
                // foreach after RemoveAt would throw InvalidOperationException.
                foreach (clsParameter parameter in parameters)
                {
                    if (parameter.Name == name)
                    {
                        parameters.RemoveAt(index);
                        break;
                    }
                    index++;
                }
            }
        }
    }
}
