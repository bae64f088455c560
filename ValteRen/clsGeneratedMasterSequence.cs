/*
 * Pairs a master sequence with its file path and offers lookups over lists of such pairs, plus
 * load and save. Both Find methods match the path case-insensitively and stop at the first hit.
 * LoadXml reads the whole file and decrypts its text through clsEncryptString. It then
 * deserializes the result into a clsMasterSequence, while SaveXML serializes mastersequence
 * straight to xmlfile.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Text;

namespace ValteRen
{
    public class clsGeneratedMasterSequence
    {
        public clsMasterSequence mastersequence = null;
        public string xmlfile;

        /// <summary>
        /// Returns the zero-based position of the first entry whose xmlfile matches, or -1 for a
        /// null list or no match.
        /// </summary>
        public static int FindIndexGeneratedMasterSequence(List<clsGeneratedMasterSequence> generatedmastersequences,string file)
        {
            int retmasterselindex = -1;

            if (generatedmastersequences == null)
                return retmasterselindex;

            int i = 0;
            foreach (clsGeneratedMasterSequence gms in generatedmastersequences)
            {
                // Both sides are lower-cased before comparing, so "A.XML" matches "a.xml".
                if (string.Compare(gms.xmlfile.ToLower(), file.ToLower()) == 0)
                {
                    retmasterselindex = i;
                    break;
                }
                i++;
            }

            return retmasterselindex;
        }

        /// <summary>
        /// Same match rule as FindIndexGeneratedMasterSequence, but returns the sequence itself and
        /// skips null entries; null when nothing matches.
        /// </summary>
        public static clsMasterSequence FindGeneratedMasterSequence(List<clsGeneratedMasterSequence> generatedmastersequences, string file)
        {
            if (generatedmastersequences == null)
                return null;
            foreach (clsGeneratedMasterSequence gms in generatedmastersequences)
            {
                if (gms == null)
                    continue;
                if (string.Compare(gms.xmlfile.ToLower(), file.ToLower()) == 0)
                    return gms.mastersequence;
            }
            return null;
            
        }
        /// <summary>
        /// Static, so the result is only returned, not stored in any instance; callers assign it
        /// themselves. A null or empty path returns null before any file is opened.
        /// </summary>
        public static clsMasterSequence LoadXml(string xmlfile)
        {
            if (String.IsNullOrEmpty(xmlfile))
                return null;
            FileStream fIn = new FileStream(xmlfile, FileMode.Open);
            XmlSerializer reader = new XmlSerializer(typeof(clsMasterSequence));
            reader.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
            reader.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);
            clsMasterSequence mastersequence = new clsMasterSequence();

            //Decrypt file content to get inner xml file. 
            MemoryStream encryptedMemStream = new MemoryStream((int)fIn.Length);
            // One Read call fills the memory stream's buffer, which was sized to the file length.
            fIn.Read(encryptedMemStream.GetBuffer(), 0, (int)fIn.Length);
            System.Text.Encoding AsciiEncoding = System.Text.Encoding.ASCII;
            // Bytes are decoded as ASCII, decrypted as text, then re-encoded as ASCII so
            // XmlSerializer can read them from a stream.
            string text = AsciiEncoding.GetString(encryptedMemStream.GetBuffer());
            string decryptedText = clsEncryptString.DecryptText(text);
            encryptedMemStream.Close();
            byte[] innerXml = System.Text.Encoding.ASCII.GetBytes(decryptedText);

            //Deserialize the inner xml representation. 
            MemoryStream innerMemStream = new MemoryStream(innerXml);
            mastersequence = (clsMasterSequence)reader.Deserialize(innerMemStream);

            fIn.Close();
            return mastersequence;
        }

        private static void XmlSerializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            string debug = "Serializer sees unknown node" + e.Name + "," + e.Text;
        }

        private static void XmlSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            XmlAttribute attr = e.Attr;
        }

        /// <summary>
        /// Overwrites the file at xmlfile, so xmlfile must be set before calling.
        /// </summary>
        public void SaveXML()
        {
            TextWriter writer = new StreamWriter(xmlfile);
            XmlSerializer serializer = new XmlSerializer(typeof(clsMasterSequence));
            serializer.Serialize(writer, mastersequence);
            writer.Close();
        }

        /// <summary>
        /// xmlfile is kept, so a later SaveXML writes the empty sequence to the same path.
        /// </summary>
        public void ClearMasterSequence()
        {
            mastersequence = new clsMasterSequence();
        }

    }
}
