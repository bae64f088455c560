using System;
using System.Collections;
using System.Xml.Serialization;

namespace ValteRen
{
    /// <summary>
    /// This file contains the clsMultiRun definition, which is a serializable element for the ConnectionParameters xml file.
    /// multiRunPairArray holds the key value pairs of this run.
    /// </summary>
    [XmlRoot("MultiRun")]
    public class clsMultiRun
    {
        /// <summary>
        /// Group list
        /// </summary>
        public const string SELECTED_GROUPS = "Selected Reports";
        /// <summary>
        /// ENABLED
        /// </summary>
        public const string ENABLED = "Enabled";
        /// <summary>
        /// NONE
        /// </summary>
        public const string NONE = "None";
        /// <summary>
        /// Only this array is serialized; the Hashtable is rebuilt from it after loading.
        /// </summary>
        [XmlArray("Parameters")]
        public clsMultiRunPair[] multiRunPairArray;

        /// <summary>
        /// The name is not written to xml, so a deserialized run has a null Name until it is set.
        /// </summary>
        [XmlIgnore]
        private string name;//The user specified name of the multiRunPairArray.

        /// <summary>
        /// I use no xml serializable hash objects, this is the hash table containing the key value pairs of this run.
        /// </summary>
        [XmlIgnore]
        public Hashtable LexicalValues
        {
            get { return lexicalValues; }
        }
        /// <summary>
        /// Cache of the pairs; empty after deserialization until InitializeLexicalValues runs.
        /// </summary>
        [XmlIgnore]
        Hashtable lexicalValues = new Hashtable();
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #region Serialization Support
        /// <summary>
        /// Rebuilds the serializable array from the hash table.
        /// </summary>
        private void InitializeMultiRunPairArray()
        {
            // Order of pairs follows Hashtable enumeration, so it may differ from insertion order.
            multiRunPairArray = new clsMultiRunPair[lexicalValues.Keys.Count];
            int i = 0;
            clsMultiRunPair cmrp;
            foreach (String key in lexicalValues.Keys)
            {
                cmrp = new clsMultiRunPair();
                cmrp.key = key;
                // Values are stored as strings, so ToString here returns the value as added.
                cmrp.value = lexicalValues[key].ToString();
                multiRunPairArray[i] = cmrp;
                i++;
            }//foreach
        }
        /// <summary>
        /// Converts the array into a dictionary, keeping the first value of each key.
        /// </summary>
        public void InitializeLexicalValues()
        {
            // Cleared first so stale keys from an earlier array do not survive.
            lexicalValues.Clear();
            clsMultiRunPair cmrp;
            // Throws if multiRunPairArray is null; a null pair or null key would also throw.
            foreach (clsMultiRunPair multirun in multiRunPairArray)
            {
                cmrp = multirun;
                // Duplicate keys keep the first value, e.g. pairs (A,1),(A,2) give A=1.
                if (!(lexicalValues.ContainsKey(cmrp.key)))
                {
                    lexicalValues.Add(cmrp.key, cmrp.value);
                }//if
            }//foreach
        }//InitializeLexicalValues
        #endregion

        #region add\remove\check\get
        public void addLexicalValue(String name, String value)
        {
            // Replaces any existing value so Add cannot throw on a duplicate key.
            if (lexicalValues.ContainsKey(name))
            {
                lexicalValues.Remove(name);
            }
            lexicalValues.Add(name, value);
            // Keeps the serialized array in step with the Hashtable after every change.
            InitializeMultiRunPairArray();
        }//addLexicalValue

        public void removeLexicalValue(String name)
        {
            if (lexicalValues.ContainsKey(name))
            {
                lexicalValues.Remove(name);
            }
            // Rebuilt even when the key was absent.
            InitializeMultiRunPairArray();
        }//removeLexicalValue

        public String getLexicalValue(String name)
        {
            // Lazily loads from the array only when the table is empty and the array has entries,
            // so an emptied table with a stale array reloads it.
            if (lexicalValues.Keys.Count == 0 && multiRunPairArray != null && multiRunPairArray.GetLength(0) != 0)
            {
                InitializeLexicalValues();
            }//if
            if (lexicalValues.ContainsKey(name))
            {
                return lexicalValues[name].ToString();
            }
            // Missing keys return null rather than throwing.
            return null;
        }//getLexicalValue
        #endregion

        public override string ToString()
        {
            return name;
        }//ToString

        /// <summary>
        /// Determines if the MultiRun is enabled.
        /// </summary>
        /// <returns>The value of the "Enabled" key if present, otherwise true.</returns>
        public bool IsEnabled()
        {
            // A run with no parameters counts as enabled.
            if (multiRunPairArray == null || multiRunPairArray.GetLength(0) == 0)
            {
                return true;
            }

            foreach (clsMultiRunPair multirun in multiRunPairArray)
            {
                if (multirun != null)
                {
                    // Key match ignores case, so "enabled" or "ENABLED" are both found; the first
                    // match wins.
                    if ((!String.IsNullOrEmpty(multirun.key)) && (multirun.key.ToUpper() == ENABLED.ToUpper()))
                    {
                        // Reads the array directly, so it does not depend on LexicalValues being
                        // loaded.
                        return clsGlobal.IsTrueString(multirun.value);
                    }
                }
            }

            // Without an "Enabled" key the run is enabled.
            return true;
        }
        #region Friend Classes
        [XmlRoot("MultiRunPair")]
        public class clsMultiRunPair
        {
            public string key;
            public string value;
        }
        #endregion
    }
}
