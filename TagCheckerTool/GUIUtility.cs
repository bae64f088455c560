using System;
using System.Windows.Forms;
using System.Drawing;
using BeaconRCM;

namespace TagCheckerTool
{
    public class GUIUtility
    {
        /// <summary>
        /// Compare a and b using n-grams of size binSize
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="binSize"></param>
        /// <returns></returns>
        public static int nGramScore(string a, string b, int binSize)
        {
            int score = 0;
            string B = b.ToUpper();
            for (int i = 0; i <= a.Length-binSize;i++)
            {
                string ab = a.Substring(i, binSize).ToUpper();
                if (B.Contains(ab)) score++;
            }
            return score;
        }

        /// <summary>
        /// Selects the item with the highest trigram score against value; on a tie the earlier item
        /// wins. If nothing scores, or value is shorter than 3 characters, index 0 is chosen, and
        /// an empty list throws.
        /// </summary>
        public static void SelectBestMatch(ComboBox box, string value)
        {
            int maxScore = 0;
            int bestItemIndex = 0;
            for (int i = 0; i < box.Items.Count; i++)
            {
                string item = (string) box.Items[i];
                int iscore = GUIUtility.nGramScore(item, value, 3);
                if (iscore > maxScore) {
                    bestItemIndex=i;
                    maxScore=iscore;
                }
            }
            box.SelectedIndex = bestItemIndex;
        }

        public static string GetFormattedDate(DateTime date)
        {
            // DateTime.MinValue stands for no date and gives null.
            if (date == DateTime.MinValue)
            {
                return null;
            }
            return date.ToString("MMM dd, yyyy");
        }

        public static void ResetLoopReservationImageFlag(DataGridView grid)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                GUIUtility.SetDataGridImageFlag(row, GUIConstant.ValidationFlag.Valid);
            }
        }

        /// <summary>
        /// Adds a row of values and hands it to the grid's RowsAdded handler once its cells hold
        /// the values; Mono's Rows.Add(object[]) raises RowsAdded before it fills the cells.
        /// </summary>
        public static int AddRow(DataGridView grid, object[] values, DataGridViewRowsAddedEventHandler rowsAdded)
        {
            grid.RowsAdded -= rowsAdded;
            int rowIndex = grid.Rows.Add(values);
            grid.RowsAdded += rowsAdded;
            rowsAdded(grid, new DataGridViewRowsAddedEventArgs(rowIndex, 1));
            return rowIndex;
        }

        public static void SetDataGridImageFlag(DataGridViewRow row, GUIConstant.ValidationFlag flagValue)
        {
            // The grid must have a column named "imageFlag"; the flag is stored as its int value.
            row.Cells["imageFlag"].Value = (int)flagValue;
        }

        //Just restrieves the image and poulates the array
        public static void PopulateImageArray( ref Icon[] iconArray )
        {
            // iconArray must hold at least 3 slots; the green, yellow and red order gives the
            // indexes 0, 1 and 2.
            ImageIcon imageConvert = new ImageIcon();

            iconArray[0] = imageConvert.GetImageIcon("TagCheckerTool.Images.dot_green_1.gif");
            iconArray[1] = imageConvert.GetImageIcon("TagCheckerTool.Images.dot_yellow_1.gif");
            iconArray[2] = imageConvert.GetImageIcon("TagCheckerTool.Images.dot_red_1.gif");
        }

        public class ImageIcon
        {
            public Icon GetImageIcon(string imageSource)
            {
                Bitmap tempBitmap = null;
                Icon retImage = null;

                try
                {
                    // The resource names are the embedded manifest names, so renaming or moving an
                    // image file breaks them.
                    // Copied to a 32-bit bitmap: Mono's GetHicon of the GIF's indexed bitmap gives an
                    // icon that cannot be drawn.
                    tempBitmap = new Bitmap(new Bitmap(this.GetType().Assembly.GetManifestResourceStream(imageSource)));

                    // The bitmap is disposed in finally, after the icon handle has been created
                    // from it.
                    retImage = Icon.FromHandle(tempBitmap.GetHicon());
                }
                catch (Exception e)
                {
                    MessageBox.Show("Could not retrieve image icon.");
                    BeaconLogger.post("LoopReservationUserControl::GetImageIcon () Retrieving the image icon has failed due to " + e.Message);
                }
                finally
                {
                    if (tempBitmap != null)
                        tempBitmap.Dispose();
                }
                return retImage;
            }
        }


    }
}
