/*
 * XML-mapped update field naming an action, destination database, field, original and target
 * values and an XML file, with an optional data value and a method that copies it.
 */
using System;
using System.Xml.Serialization;

namespace ValteRen
{
    [XmlRoot("UpdateField")]
    public class clsUpdateField
    {
        public const string sActionInitialize = "initialize";
        public const string sActionSaveScript = "copy lists to xml";
        public const string sActionUpdate = "update";
        public clsDataValueElement Value;
        public string Action;
        public string DestinationDatabase;
        public string Field;
        public string Name;
        public string OriginalValue;
        public string TargetValue;
        public string XmlFile;

        /// <summary>
        /// Value is copied through clsDataValueElement.Clone, which also copies its query, so the
        /// copy's Value is a separate object while the string members are shared.
        /// </summary>
        public clsUpdateField Clone()
        {
            clsUpdateField newUpdateField = new clsUpdateField();
            if (Value != null)
            {
                newUpdateField.Value = Value.Clone();
            }
            newUpdateField.Action = Action;
            newUpdateField.DestinationDatabase = DestinationDatabase;
            newUpdateField.Field = Field;
            newUpdateField.Name = Name;
            newUpdateField.OriginalValue = OriginalValue;
            newUpdateField.TargetValue = TargetValue;
            newUpdateField.XmlFile = XmlFile;

            return newUpdateField;
        }
    }
}
