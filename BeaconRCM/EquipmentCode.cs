
namespace BeaconRCM
{
    /// <summary>
    /// Represents the various switch codes used as part of the panel equipment identifier.
    /// </summary>
    public class EquipmentCode
    {
        private int id;
        private string code = null;

        #region Properties

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        #endregion
    }
}
