/*
 * Parses a spreadsheet defined name's reference text into a sheet name and start/end column and
 * row strings, then finds which other parsed names lie wholly inside its cell range.
 * ExtractComponents must run on every object first, because the child searches read the fields it
 * fills. ColumnNumber turns column letters into zero-based numbers for the range tests.
 * ChildDefinedNames returns the children sorted by row and then column, while
 * ChildDefinedNamesAsHashTable keys them by the last dot-separated part of their name.
 */
using System;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections;

namespace ValteRen
{
    ///////////////////////////////////////////////////////////////////
    public class clsDefinedName
    {
        // Fields
        public string name;
        public string worksheet;
        public string startcolumn;
        public string startrow;
        /// <summary>
        /// These stay null for a single-cell reference, and the child searches then treat the start
        /// cell as the end.
        /// </summary>
        public string endcolumn = null;
        public string endrow = null;

        /// <summary>
        /// Character code of 'A'; subtracting it maps 'A' to zero.
        /// </summary>
        private static int IntValueofA = Convert.ToInt32('A');

        public clsDefinedName()
        {

        }

        public void ExtractComponents(DefinedName definedname)
        {
            name = (string)definedname.Name;

            String defn = definedname.InnerText;
            // Text before the '!' is the sheet name with the surrounding single quotes removed, so
            // 'Sheet 1'!$B$3:$D$10 gives Sheet 1.
            worksheet = defn.Split('!')[0].Trim('\'');
            try
            {
                // Splitting on '$' leaves an empty first item, so $B$3:$D$10 gives "", B, 3:, D,
                // 10: the start is B/3 after the colon is trimmed, and the end is D/10. $B$3 gives
                // only three items and leaves the end fields null. Text without '!' throws here
                // and is swallowed, leaving the coordinates unset.
                string[] items = defn.Split('!')[1].Split('$');
                this.startcolumn = items[1];
                this.startrow = items[2].TrimEnd(':');
                if (items.Length > 3)
                {
                    this.endcolumn = items[3];
                    this.endrow = items[4];
                }
            }
            catch (Exception) //Oops! Probably null reference exception
            {
                //We don't need to worry about worksheet and/or defn being blank
            }
        }

        /// <summary>
        /// Every letter except the last counts one higher and is weighted by a power of 26. So A is
        /// 0, Z is 25, AA is 1*26+0 = 26, AB is 27 and AAA is 676+26+0 = 702. Lowercase input is
        /// uppercased first.
        /// </summary>
        public static int ColumnNumber(string column)
        {
            string upper = column.ToUpper();
            int val = 0;
            for (int i=0; i<upper.Length; i++)
            {
                int bit_value = Convert.ToInt32(upper[i]) - IntValueofA;
                int power = upper.Length - 1 - i;

                if (power > 0)
                {
                    bit_value++;
                }

                if (power != 0)
                {
                    val += bit_value * (int)Math.Pow(26, power);
                }
                else
                {
                    val += bit_value;
                }
            }
            return val;
        }

        /// <summary>
        /// Collects every other defined name whose start and end cells both lie inside this range,
        /// bounds inclusive. Each is keyed by the lower-cased last dot-separated part of its name,
        /// so Sheet.Block.Cell1 becomes cell1. Names equal to this one, or without a parsed start,
        /// are skipped. Two children with the same key make Hashtable.Add throw.
        /// </summary>
        public Hashtable ChildDefinedNamesAsHashTable(ArrayList alldefinednames)
        {
            Hashtable childhash = new Hashtable();
            string end_column = endcolumn;
            string end_row = endrow;
            // With no end column the range shrinks to the start cell, so only names on that same
            // cell can match.
            if (string.IsNullOrEmpty(endcolumn))
            {
                end_column = startcolumn;
                end_row = startrow;
            }
            int start_column_number = ColumnNumber(startcolumn);
            int end_column_number = ColumnNumber(end_column);
            int start_row_number = Convert.ToInt32(startrow);
            int end_row_number = Convert.ToInt32(end_row);

            for (int i = 0; i < alldefinednames.Count; i++)
            {
                clsDefinedName patch = (clsDefinedName)alldefinednames[i];
                if (patch.name == this.name)
                {
                    continue;
                }
                if (patch.startcolumn == null || patch.startrow == null)
                {
                    continue;
                }
                string patch_end_column = patch.endcolumn;
                string patch_end_row = patch.endrow;
                if (string.IsNullOrEmpty(patch_end_column)) patch_end_column = patch.startcolumn;
                if (string.IsNullOrEmpty(patch_end_row)) patch_end_row = patch.startrow;
                if (ColumnNumber(patch.startcolumn) >= start_column_number &&
                    Convert.ToInt32(patch.startrow) >= start_row_number &&
                    ColumnNumber(patch_end_column) <= end_column_number &&
                    Convert.ToInt32(patch_end_row) <= end_row_number)
                {
                    string[] split_patch_name = patch.name.Split(new char[] { '.' });
                    string patchname = split_patch_name[split_patch_name.Length - 1];
                    patchname = patchname.ToLower();
                    childhash.Add(patchname, patch);
                }
            }


            return childhash;
        }

        /// <summary>
        /// Uses the same inclusive containment test as ChildDefinedNamesAsHashTable but returns a
        /// list ordered top to bottom, then left to right.
        /// </summary>
        public ArrayList ChildDefinedNames(ArrayList alldefinednames)
        {
            ArrayList childdefinednames = new ArrayList();
            string end_column = endcolumn;
            string end_row = endrow;
            if (string.IsNullOrEmpty(endcolumn))
            {
                end_column = startcolumn;
                end_row = startrow;
            }
            for (int i = 0; i < alldefinednames.Count; i++)
            {
                clsDefinedName patch = (clsDefinedName)alldefinednames[i];
                if (patch.name == this.name)
                {
                    continue;
                }
                if (patch.startcolumn == null || patch.startrow == null)
                {
                    continue;
                }
                string patch_end_column = patch.endcolumn;
                string patch_end_row = patch.endrow;
                if (string.IsNullOrEmpty(patch_end_column)) patch_end_column = patch.startcolumn;
                if (string.IsNullOrEmpty(patch_end_row)) patch_end_row = patch.startrow;
                if (ColumnNumber(patch.startcolumn) >= ColumnNumber(startcolumn) &&
                    Convert.ToInt32(patch.startrow) >= Convert.ToInt32(startrow) &&
                    ColumnNumber(patch_end_column) <= ColumnNumber(end_column) &&
                    Convert.ToInt32(patch_end_row) <= Convert.ToInt32(end_row))
                {
                    InsertByCoordinateOrder(childdefinednames, patch);
                }
            }
            return childdefinednames;
        }

        /// <summary>
        /// Inserts before the first entry on a later row, or on the same row at or right of the new
        /// column. With B3 and D3 present, C3 goes between them, and a name on an equal cell goes
        /// ahead of the existing one. If no such entry exists, the name is appended.
        /// </summary>
        private static void InsertByCoordinateOrder(ArrayList definednames, clsDefinedName newdefinedname)
        {
            for (int i = 0; i < definednames.Count; i++)
            {
                clsDefinedName thisdefinedname = (clsDefinedName)definednames[i];
                int this_col = ColumnNumber(thisdefinedname.startcolumn);
                int this_row = Convert.ToInt32(thisdefinedname.startrow);
                int new_col = ColumnNumber(newdefinedname.startcolumn);
                int new_row = Convert.ToInt32(newdefinedname.startrow);
                if (this_row > new_row || (this_row == new_row && this_col >= new_col))
                {
                    definednames.Insert(i, newdefinedname);
                    return;
                }
            }
            definednames.Add(newdefinedname);
        }
    }
}
