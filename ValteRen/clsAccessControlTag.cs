/*
 * Holds one user name allowed to access an item, copies arrays of such tags, and grants access
 * when the array is null or empty or when any tag's name matches the user regardless of letter
 * case.
 */
using System;
using System.Xml.Serialization;

namespace ValteRen {
    [XmlRoot("AccessControlTag")]
    public class clsAccessControlTag {
        public string AuthorizedUser;


        public clsAccessControlTag Clone() {
            return new clsAccessControlTag { AuthorizedUser = AuthorizedUser };
        }

        public static clsAccessControlTag[] CloneList(clsAccessControlTag[] accesscontroltags) {

            // A null or empty input returns null, not an empty array.
            if (accesscontroltags == null || accesscontroltags.Length == 0) return null;

            clsAccessControlTag[] newaccesssssssscontroltags = new clsAccessControlTag[accesscontroltags.Length];

            for (int ixact = 0; ixact < accesscontroltags.Length; ixact++) {
                newaccesssssssscontroltags[ixact] = accesscontroltags[ixact].Clone();
            }
            return newaccesssssssscontroltags;
        }

        public static bool Authorized(clsAccessControlTag[] accesscontroltags, string user) {

            clsAccessControlTag tag;

            // No tags means no restriction, so every user passes.
            if (accesscontroltags == null || accesscontroltags.Length == 0) return true;

            foreach (clsAccessControlTag t in accesscontroltags) { tag = t; if (tag.Authorized(user)) return true; }

            return false;
        }

        public bool Authorized(string user) {
            // Both sides are upper-cased before comparing, so "ann" matches "ANN".
            return (user.ToUpper() == AuthorizedUser.ToUpper());
        }

    }
}
