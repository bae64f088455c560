namespace CoreData.Net2
{
    //StoredProcUtility is used when we want to manualy setup a stored procedure for our stored proc objects.
    //It could be used to setup the table variables or to create a proc
    public class ProcObjectUtility : StoredProcObject
    {
        //execute does nothing here; the temp table is handled through CreateTable and DestroyTable
        public override void execute(ObjectUser obj, DatabaseState state, bool isRecursive)
        {
        }

        //create does nothing here; use CreateTable to create the temp table
        public override void create(ObjectUser obj)
        {
        }


        //drop does nothing here; use DestroyTable to clean up the temp table
        public override void drop(ObjectUser obj)
        {
        }

        /// <summary>
        /// Exposes createTable to callers, since create() and drop() are left empty in this class.
        /// </summary>
        public void CreateTable(ObjectUser obj)
        {
            createTable(obj);
        }

        /// <summary>
        /// Exposes destroyTable to callers. Callers should pair it with CreateTable.
        /// </summary>
        public void DestroyTable(ObjectUser obj)
        {
            destroyTable(obj);
        }
    }
}
