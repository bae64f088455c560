/*
 * Plain data holders: a plant with its areas, name, selection flag and id; a chain of grandparent,
 * parent and child IDs that default to "0"; and a folder record that XmlSerializer maps under a
 * Folder root element.
 */
namespace ValteRen
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class clsPlant
    {
        public const string primarykey = "plant.plant_id";

        public List<clsArea> areas;
        public string name;
        public bool selected = false;
        public int id = -1;
    }

    public class clsParentChildRelationshipByID
    {

        public string grandparentID = "0";
        public string parentID = "0";
        public string childID = "0";
    }


    [XmlRoot("Folder")]
    public class clsFolder
    {
        public string Folder;
        public string FolderSize;
        public string FolderExists;
    }

}
