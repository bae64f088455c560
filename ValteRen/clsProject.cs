/*
 * Pairs a project's id and name with the table-qualified name of its key column.
 */
namespace ValteRen
{
    public class clsProject
    {
        public const string primarykey = "engineering_project.eng_proj_id";

        public int id;
        public string name;
    }
}
