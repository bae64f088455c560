using System;
using System.Collections.Generic;
using BeaconRCM;

namespace BeaconRCM
{
    /// <summary>
    /// Comparer to sort projects in such a way that the first one in the array is the project
    /// called "All Projects", and the second one is the project called "AS-Built" and
    /// then the rest are sorted in normal alphabetical order.
    /// e.g., [0] = All Projects
    /// [1] = AS-Built
    /// [2] = Ankh-Morpork
    /// [3] = zYx
    /// </summary>
    public class ProjectComparer_AllProjects_AsBuilt_Remaining : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(object x, object y)
        {
            if (!(x is ProjectInformation) || !(y is ProjectInformation))
            { return 0; }
            else if (x == null)
            { return -1; }
            else if (y == null)
            { return 1; }
            else if ((((ProjectInformation)x).ProjectName.ToUpper() == "ALL PROJECTS") && (((ProjectInformation)y).ProjectName.ToUpper() == "ALL PROJECTS"))
            { return 0; }
            else if (((ProjectInformation)x).ProjectName.ToUpper() == "ALL PROJECTS")
            { return -1; }
            else if (((ProjectInformation)y).ProjectName.ToUpper() == "ALL PROJECTS")
            { return 1; }				
            else
            {
                // compile the regex to match "AS-BUILT", "As-Built", "AS_Built", etc.
                System.Text.RegularExpressions.Regex regexStandard = new System.Text.RegularExpressions.Regex(@"\A\s*(?i)((as)[\s\-]*(built))\s*\z");
                if (regexStandard.IsMatch(((ProjectInformation)x).ProjectName) && regexStandard.IsMatch(((ProjectInformation)y).ProjectName))
                { return 0; }
                else if (regexStandard.IsMatch(((ProjectInformation)x).ProjectName))
                { return -1; }
                else if (regexStandard.IsMatch(((ProjectInformation)y).ProjectName))
                { return 1; }
                else
                { return (new System.Collections.CaseInsensitiveComparer()).Compare(((ProjectInformation)x).ProjectName, ((ProjectInformation)y).ProjectName); }
            }			
        }
    }
}
