/*
 * Stores an XML-serializable array of query statuses under the element names QueryStatusList and
 * QueryStatuses, and supports finding an entry by name and copying the list or an array of lists.
 */
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRootAttribute("QueryStatusList")]
    public class clsQueryStatusList
    {
        [XmlArray("QueryStatuses")]
        public clsQueryStatus[] QueryStatus;

        public clsQueryStatus FindQueryStatus(string queryname)
        {
            // A null or empty name, or a null or empty array, gives null without scanning.
            if (string.IsNullOrEmpty(queryname) || QueryStatus == null || QueryStatus.Length == 0)
                return null;

            // The first entry whose Name equals the argument under string.Compare is returned;
            // null entries are skipped, and no match gives null.
            foreach (var qs in QueryStatus)
            {
                if (qs != null)
                    if (string.Compare(qs.Name, queryname) == 0)
                        return qs;
            }

            return null;
        }

        public clsQueryStatusList Clone()
        {
            return new clsQueryStatusList()
            {
                QueryStatus = clsQueryStatus.CloneArray(QueryStatus)
            };
        }

        public static clsQueryStatusList[] CloneList(clsQueryStatusList[] querystatuslists)
        {
            // A null or empty input gives null, not an empty array.
            if (querystatuslists == null || querystatuslists.Length == 0)
                return null;

            // The new array has the input's length and holds the same list references in the same
            // order.
            var templists = new clsQueryStatusList[querystatuslists.Length];

            for(int i=0; i < querystatuslists.Length; i++)
            {
                templists[i] = querystatuslists[i];
            }

            return templists;
        }
    }
}
