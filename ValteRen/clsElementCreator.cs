/*
 * Resolves a list of name and type identifiers, read from XML, to master elements in a master
 * sequence. getAllMasterElements walks elementIdentifiers in order and calls getMasterElement for
 * each one. It keeps only the lookups that find a match. getMasterElement scans the sequence's
 * MasterElement collection for the first element whose Type equals the requested type and whose
 * matching sub-object carries the requested name.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using ValteRen;

//the element creator is an xml file that changes the which queries/imports/datatransfers/reports are run.

namespace ValteRen
{
    /// <summary>
    /// XmlSerializer reads and writes the root element as "ElementCreator", so renaming this
    /// attribute stops existing files from loading.
    /// </summary>
    [XmlRoot("ElementCreator")]
    public class clsElementCreator
    {
        /// <summary>
        /// Serialized under "ElementIdentifierList"; getAllMasterElements loops over this array
        /// with no null check, so it must be set before that call.
        /// </summary>
        [XmlArray("ElementIdentifierList")]
        public clsElementIdentifier[] elementIdentifiers;
        //this class is to predetermine which queries get created

        public clsElementCreator Clone()
        {
            //shell
            return this;
        }

        /// <summary>
        /// All comparisons use case-sensitive string Equals; a type with no case below, including
        /// an unknown one, leaves retMasterElement null. For query types name must be non-null,
        /// since name.Equals is called on it directly.
        /// </summary>
        public clsMasterElement getMasterElement(string name, string type, clsMasterSequence masterSequence)
        {
            // Name - Name of element reference using element creator
            // Type - Type of element reference using element creator
            //finding an element
            clsMasterElement retMasterElement = null;
            switch (type)
            {   //inner ifs are to stop when reference is found.

                // The "disabled query" and "query" cases differ only in the type string compared;
                // both treat the name "compact" specially.
                case "disabled query":
                    // Any name other than "compact" is matched against Query.Name.
                    if (!name.Equals("compact"))
                    {
                        foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                        {
                            if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Query != null && thisMasterElement.Query.Name.Equals(name))
                            {
                                retMasterElement = thisMasterElement;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // For "compact" the match is on Query.Title instead, e.g. name "compact",
                        // type "query" finds the first query element whose Title is "compact".
                        foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                        {
                            if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Query != null && thisMasterElement.Query.Title.Equals(name))
                            {
                                retMasterElement = thisMasterElement;
                                break;
                            }
                        }
                    }
                    break;
                case "query":
                    if (!name.Equals("compact"))
                    {
                        foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                        {
                            if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Query != null && thisMasterElement.Query.Name.Equals(name))
                            {
                                retMasterElement = thisMasterElement;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                        {
                            if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Query != null && thisMasterElement.Query.Title.Equals(name))
                            {
                                retMasterElement = thisMasterElement;
                                break;
                            }
                        }
                    }
                    break;
                case "report":
                    // Reports are matched on Report.Name.
                    foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                    {
                        if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Report != null && thisMasterElement.Report.Name.Equals(name))
                        {
                            retMasterElement = thisMasterElement;
                            break;
                        }
                    }
                    break;
                case "import":
                    foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                    {
                        if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Import != null && thisMasterElement.Import.Name.Equals(name))
                        {
                            retMasterElement = thisMasterElement;
                            break;
                        }
                    }
                    break;
                // Outputs are matched on Output.Table rather than a name field.
                case "output":
                    foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                    {
                        if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.Output != null && thisMasterElement.Output.Table.Equals(name))
                        {
                            retMasterElement = thisMasterElement;
                            break;
                        }
                    }
                    break;
                // Data transfers are matched on DataTransfer.Name.
                case "datatransfer":
                    foreach (clsMasterElement thisMasterElement in masterSequence.MasterElement)
                    {
                        if (thisMasterElement.Type != null && thisMasterElement.Type.Equals(type) && thisMasterElement.DataTransfer != null && thisMasterElement.DataTransfer.Name.Equals(name))
                        {
                            retMasterElement = thisMasterElement;
                            break;
                        }
                    }
                    break;
                // "unit blend" performs no lookup, so it always returns null and
                // getAllMasterElements drops it.
                case "unit blend":
                    break;
            }

            return retMasterElement;
        }

        /// <summary>
        /// The result keeps identifier order. Identifiers with no match are skipped silently, and
        /// duplicate identifiers add the same element more than once. For example, identifiers
        /// [query A, report X, query A], where report X is absent, return [A, A].
        /// </summary>
        public ArrayList getAllMasterElements(clsMasterSequence masterSequence)
        {
            ArrayList masterElementRetList = new ArrayList();
            foreach (clsElementIdentifier eleID in elementIdentifiers)
            {
                clsMasterElement masterElement = getMasterElement(eleID.name, eleID.type, masterSequence);
                if (masterElement != null)
                {
                    masterElementRetList.Add(masterElement);
                }
            }
            return masterElementRetList;
        }
        /// <summary>
        /// Holds one identifier; with default XmlSerializer mapping its fields read from child
        /// elements named "name" and "type". A missing element leaves the empty-string default in
        /// place.
        /// </summary>
        public class clsElementIdentifier
        {
            public string name = String.Empty;
            public string type = String.Empty;
        }
    }
}
