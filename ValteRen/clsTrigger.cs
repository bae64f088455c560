namespace ValteRen
{
    [System.Xml.Serialization.XmlRoot("Trigger")]
    public class clsTrigger
    {
        public string TriggerField; // The data record field name that will cause a subtotal to be taken when it changes.
        public string Enabled; // Determines whether the trigger will be applied or not.
        [System.Xml.Serialization.XmlArray("AggregatedFields")]
        public clsSpecificationField[] Field; // These fields will be aggregated when the associated trigger is tripped.
        public string Status; // Describes the subtotal's significance, i.e. 1050.1 Job Total: flag off.

        public clsTrigger Clone()
        {
            clsTrigger newtrigger = new clsTrigger();
            newtrigger.TriggerField = TriggerField;
            newtrigger.Enabled = Enabled;

            newtrigger.Field = Field == null ? null : (clsSpecificationField[])Field.Clone();

            newtrigger.Status = Status;
            return newtrigger;
        }
    }
}
