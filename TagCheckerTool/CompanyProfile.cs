/*
 * Holds a company's name, logo and logo height and width as strings, mapped to XML under a
 * CompanyProfile root.
 */
using System.Xml;
using System.Xml.Serialization;

namespace TagCheckerTool
{    
    [System.Xml.Serialization.XmlRootAttribute("CompanyProfile")]
    public class CompanyProfile {
        
             
        public string name;
        
        public string logo;
        
        public string logoHeight;
        
        public string logoWidth;    

    }
}
