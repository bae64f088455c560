/*
 * Saves and restores grid column layouts (width, display order and visibility) in one XML file,
 * keyed by screen, user and grid name. Each call reads the whole file through LoadSettings, which
 * returns an empty GridSettings root when the file is missing or unparseable. Saving removes the
 * matching Grid element, appends a fresh one and writes the whole file back. Both public methods
 * log exceptions and swallow them, so a layout failure does not stop the calling screen.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace TagCheckerTool
{
    /// <summary>
    /// Keeps the layout of each screen's grids (column order, width and visibility) per user, in
    /// an XML file of that user's application data folder: Beacon\GridSettings.xml.
    /// </summary>
    public class SettingsUtility
    {
        private const string SETTINGS_FOLDER = "Beacon";
        private const string SETTINGS_FILE = "GridSettings.xml";

        private static string GetSettingsFilePath()
        {
            // ApplicationData is the current Windows user's application data folder, so each
            // Windows account keeps its own file.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SETTINGS_FOLDER);
            return Path.Combine(folder, SETTINGS_FILE);
        }

        private static XmlDocument LoadSettings()
        {
            XmlDocument doc = new XmlDocument();
            string path = GetSettingsFilePath();
            if (File.Exists(path))
            {
                try
                {
                    doc.Load(path);
                }
                catch (XmlException)
                {
                    // An unreadable file is started again from empty.
                    doc = new XmlDocument();
                }
            }
            // This covers a missing file and a file that failed to parse, so callers can rely on
            // DocumentElement existing.
            if (doc.DocumentElement == null)
            {
                doc.AppendChild(doc.CreateElement("GridSettings"));
            }
            return doc;
        }

        private static XmlElement FindGrid(XmlDocument doc, string screen, string user, string grid)
        {
            // Only direct Grid children of the root are searched. The first element that matches
            // all three attributes is used.
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("Grid"))
            {
                if (element.GetAttribute("screen") == screen && element.GetAttribute("user") == user && element.GetAttribute("name") == grid)
                {
                    return element;
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the saved layout of the grid to the control. Columns that were not saved, and
        /// saved columns the grid no longer has, are left alone.
        /// </summary>
        public static void setDataGridViewSettings(string screen, string user, string grid, DataGridView view)
        {
            try
            {
                XmlElement gridElement = FindGrid(LoadSettings(), screen, user, grid);
                if (gridElement == null)
                {
                    return;
                }
                foreach (XmlElement columnElement in gridElement.SelectNodes("Column"))
                {
                    // The column collection's name indexer returns null for unknown names, so
                    // saved columns the grid no longer has are skipped.
                    DataGridViewColumn column = view.Columns[columnElement.GetAttribute("name")];
                    if (column == null)
                    {
                        continue;
                    }
                    int width;
                    // A non-numeric or non-positive width is ignored and the current width is
                    // kept.
                    if (int.TryParse(columnElement.GetAttribute("width"), out width) && width > 0)
                    {
                        column.Width = width;
                    }
                    int displayIndex;
                    // The range check keeps DisplayIndex inside the column count; setting a value
                    // outside that range would throw.
                    if (int.TryParse(columnElement.GetAttribute("displayIndex"), out displayIndex) && displayIndex >= 0 && displayIndex < view.Columns.Count)
                    {
                        column.DisplayIndex = displayIndex;
                    }
                    bool visible;
                    // bool.TryParse accepts the "True" and "False" text written by the save
                    // method.
                    if (bool.TryParse(columnElement.GetAttribute("visible"), out visible))
                    {
                        column.Visible = visible;
                    }
                }
            }
            catch (Exception e)
            {
                BeaconLogger.post("SettingsUtility::setDataGridViewSettings " + screen + " " + grid + " failed: " + e.Message);
            }
        }

        /// <summary>
        /// Saves the grid's column layout for this screen and user, replacing what was saved before.
        /// </summary>
        public static void saveDataGridViewSettings(string screen, string user, string grid, DataGridView view)
        {
            try
            {
                XmlDocument doc = LoadSettings();
                XmlElement gridElement = FindGrid(doc, screen, user, grid);
                if (gridElement != null)
                {
                    // The old entry is replaced rather than duplicated.
                    doc.DocumentElement.RemoveChild(gridElement);
                }
                gridElement = doc.CreateElement("Grid");
                gridElement.SetAttribute("screen", screen);
                gridElement.SetAttribute("user", user);
                gridElement.SetAttribute("name", grid);
                foreach (DataGridViewColumn column in view.Columns)
                {
                    XmlElement columnElement = doc.CreateElement("Column");
                    columnElement.SetAttribute("name", column.Name);
                    columnElement.SetAttribute("width", column.Width.ToString());
                    columnElement.SetAttribute("displayIndex", column.DisplayIndex.ToString());
                    columnElement.SetAttribute("visible", column.Visible.ToString());
                    gridElement.AppendChild(columnElement);
                }
                doc.DocumentElement.AppendChild(gridElement);

                string path = GetSettingsFilePath();
                // Creates the Beacon folder on the first save; if the folder already exists, this
                // does nothing.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                doc.Save(path);
            }
            catch (Exception e)
            {
                BeaconLogger.post("SettingsUtility::saveDataGridViewSettings " + screen + " " + grid + " failed: " + e.Message);
            }
        }
    }
}
