/*
 * Reads typed values out of DataGridView cells, looks up panels, strips and project names in the
 * RCM database with MELRADEX as a second source, fetches or creates project configuration records,
 * and builds result-count messages and a loop-number upper bound. The typed cell readers share one
 * pattern: unbox the cell value directly, and on any exception fall back to GetCellString and a
 * TryParse. The by-name lookups run DatabaseUtility.SearchAll and then read
 * DatabaseUtility.SearchResult, so they depend on that shared result still holding the output of
 * the search just made.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using BeaconRCM;

namespace TagCheckerTool
{
    class InformationUtility
    {
         public static DateTime GetCellDate(DataGridViewRow row, Enum column)
        {
            DateTime cellDate = DateTime.Now;
            try
            {
                // The cell is found by the enum member's name, so the grid column's Name must
                // match it exactly; a null or non-DateTime value throws on unboxing and sends
                // control to the text fallback.
                DateTime retVal = (DateTime)row.Cells[column.ToString()].Value;
                cellDate = retVal;
            }
            catch
            {
                // Try parsing as text
                string temp = GetCellString(row, column);
                // TryParse assigns cellDate even when it fails, setting it to DateTime.MinValue,
                // so a cell that neither unboxes nor parses returns MinValue.
                DateTime.TryParse(temp, out cellDate);
            }
            return cellDate;
        }


        public static int GetCellInt(DataGridViewRow row, Enum column)
        {
            int x = 0;
            try
            {
                // Unboxing needs an exact boxed int; a string cell holding "42" throws here and is
                // parsed to 42 below, while unparsable text leaves x at 0.
                int retVal = (int)row.Cells[column.ToString()].Value;
                x = retVal;
            }
            catch
            {
                // Try parsing as text
                string temp = GetCellString(row, column);
                int.TryParse(temp, out x);
            }
            return x;
        }

        public static string GetCellString(DataGridViewRow row, Enum column)
        {
            string retVal = string.Empty;
            try
            {
                string temp = string.Empty;
                // Combo box cells are read through FormattedValue, which is the text shown in the
                // cell rather than its underlying value.
                if (row.Cells[column.ToString()] is DataGridViewComboBoxCell)
                {
                    temp = (string)row.Cells[column.ToString()].FormattedValue;
                }
                else
                {
                    temp = (string)row.Cells[column.ToString()].Value;
                }

                // A null, empty or non-string value (the cast throws and is swallowed) yields
                // string.Empty; anything else is trimmed, so "  AB1 " becomes "AB1".
                if (!string.IsNullOrEmpty(temp))
                {
                    retVal = temp.Trim();
                }
            }
            catch
            {
                // Do nothing
            }
            return retVal;
        }

        public static string GetCellString(DataGridViewRow row, int column)
        {
            string retVal = string.Empty;
            try
            {
                string temp = string.Empty;
                // Same logic as the enum overload, but the cell is addressed by column index, so
                // an out-of-range index also ends in string.Empty.
                if (row.Cells[column] is DataGridViewComboBoxCell)
                {
                    temp = (string)row.Cells[column].FormattedValue;
                }
                else
                {
                    temp = (string)row.Cells[column].Value;
                }

                if (!string.IsNullOrEmpty(temp))
                {
                    retVal = temp.Trim();
                }
            }
            catch
            {
                // Do nothing
            }
            return retVal;
        }

        /// <summary>
        /// Tries the RCM database first and falls back to MELRADEX. It throws only when the MELRADEX lookup
        /// throws; a null from MELRADEX is returned as null.
        /// </summary>
        public static WiringPanel getPanelByMelradexID(int melradexID)
        {
            WiringPanel panel = null;
            try
            {
                // An exception and a null result from RCM are treated alike: both lead to the
                // MELRADEX attempt.
                panel = DatabaseUtility.GetPanelByMELRADEXPanelID(melradexID);
            }
            catch (Exception e)
            {
                panel = null;
                BeaconLogger.post("Unable to find panel with melradexID " + melradexID + " in RCM trying MELRADEX");
            }
            if (panel == null)
            {
                try
                {
                    panel = MELRADEXDatabaseInterface.GetPanel(melradexID);
                }
                catch (Exception e)
                {
                    panel = null;
                    BeaconLogger.post("Unable to find panel with melradexID " + melradexID + " in MELRADEX");
                    // The new exception carries only the ID; the MELRADEX exception's own message
                    // is neither logged nor passed on.
                    throw new Exception("Unable to find panel with melradexID " + melradexID);
                }
            }
            return panel;
        }

        public static WiringPanel getPanelByName(string name)
        {
            WiringPanel panel = null;

            // The fixed start date and DateTime.MaxValue end leave the date window practically
            // open, so only the name filter narrows the search; the first result is returned, so
            // with several matches the order of SearchResult decides which panel comes back, and
            // no match returns null.
            DatabaseUtility.SearchAll(new SearchFilterPanel() { NameFilter = name, StartDate = new DateTime(1981, 6, 23), EndDate = DateTime.MaxValue });
            if (DatabaseUtility.SearchResult.Count > 0)
            {
                panel = (WiringPanel)DatabaseUtility.SearchResult[0];
            }
            return panel;

        }

        /// <summary>
        /// Same RCM-then-MELRADEX fallback as getPanelByMelradexID, keyed by project ID string.
        /// </summary>
        public static string getProjectNameByID(string id)
        {
            string projectName = null;

            try
            {
                projectName = DatabaseUtility.GetProjectNameByID(id);
            }
            catch (Exception e)
            {
                projectName = null;
                BeaconLogger.post("Unable to find project with melradexID " + id + " in RCM trying MELRADEX");
            }
            if (projectName == null)
            {
                try
                {
                    // Reached when RCM threw or returned null; a null from MELRADEX is returned to
                    // the caller as is.
                    projectName = MELRADEXDatabaseInterface.GetProjectNameByID(id);
                }
                catch (Exception e)
                {
                    projectName = null;
                    BeaconLogger.post("Unable to find project with ENG_PROJ_ID " + id + " in MELRADEX");
                    throw new Exception("Unable to find project with ENG_PROJ_ID " + id);
                }
            }
            return projectName;
        }

        /// <summary>
        /// Same RCM-then-MELRADEX fallback as getPanelByMelradexID, for strips.
        /// </summary>
        public static Strip getStripByMelradexID(int melradexID)
        {
            Strip strip = null;
            try
            {
                strip = DatabaseUtility.GetStripByMELRADEXStripID(melradexID);
            }
            catch (Exception e)
            {
                strip = null;
                BeaconLogger.post("Unable to find strip with melradexID " + melradexID + " in RCM trying MELRADEX");
            }
            if (strip == null)
            {
                try
                {
                    strip = MELRADEXDatabaseInterface.GetStrip(melradexID);
                }
                catch (Exception e)
                {
                    strip = null;
                    BeaconLogger.post("Unable to find strip with melradexID " + melradexID + " in MELRADEX");
                    throw new Exception("Unable to find strip with melradexID " + melradexID);
                }
            }
            return strip;
        }

        public static Strip getStripByName(string name)
        {
            Strip strip = null;

            // Same search as getPanelByName but for strips; the result is cast to Strip, so
            // SearchResult must hold strips after this filter.
            DatabaseUtility.SearchAll( new SearchFilterStrip() { NameFilter = name, StartDate = new DateTime(1981, 6, 23), EndDate = DateTime.MaxValue });
            if (DatabaseUtility.SearchResult.Count > 0)
            {
                strip = (Strip)DatabaseUtility.SearchResult[0];
            }
            return strip;

        }

        public static ProjectInformation GetProjectInformation(string ProjectName, int melradexProjectPk)
        {
            ProjectInformation projectInformation = null;

            // Negative keys return null without touching the configuration store.
            if (melradexProjectPk < 0)
                return projectInformation;

            try
            {
                projectInformation = ConfigurationUtility.GetProjectInformation(melradexProjectPk);
            }
            catch (Exception e)
            {
                // Only an exception whose message contains "ConfigurationUtility" is treated as a
                // missing record; a new record with the given name and all three dates set to now
                // is saved, then read back so the caller gets the stored copy, and any other
                // exception is rethrown.
                if (e.Message.Contains("ConfigurationUtility"))
                {
                    projectInformation = new ProjectInformation();
                    projectInformation.ProjectName = ProjectName;
                    projectInformation.MELRADEXProjectID = melradexProjectPk;
                    projectInformation.AsBuiltDate = DateTime.Now;
                    projectInformation.ConstructionDate = DateTime.Now;
                    projectInformation.EngineeringEndDate = DateTime.Now;
                    ConfigurationUtility.SetProjectInformation(projectInformation);

                    // If this second read also throws, the exception propagates to the caller.
                    projectInformation = ConfigurationUtility.GetProjectInformation(melradexProjectPk);
                }
                else throw e;
            }
 
            return projectInformation;
        }

        public static ProjectInformation GetProjectInformation(int melradexProjectPk)
        {
            ProjectInformation projectInformation = null;

            if (melradexProjectPk < 0)
                return projectInformation;

            try
            {
                projectInformation = ConfigurationUtility.GetProjectInformation(melradexProjectPk);
            }
            catch (Exception)
            {
                // Unlike the two-argument overload, any failure yields null and no record is
                // created.
                return null;
            }

            return projectInformation;
        }

          public static string getRecordCountMessageLoop( SearchFilterLoop loop)
        {
            string message = string.Empty;
            // A total of zero gives "0 results found"; otherwise, with 25 filtered of 140 total,
            // the message is "Displaying 25 of 140 results".
            if (loop.TotalRecordCount == 0)
            {
                message = "0 results found";
            }
            else
            {
                message = string.Format("Displaying {0} of {1} results", loop.FilteredRecordCount.ToString(),
                                                                            loop.TotalRecordCount.ToString());
            }
            return message;
        }

          public static string getRecordCountMessageTag(SearchFilterTag tag)
          {
              string message = string.Empty;
              // Same wording and zero case as the loop message, read from the tag filter's counts.
              if (tag.TotalRecordCount == 0)
              {
                  message = "0 results found";
              }
              else
              {
                  message = string.Format("Displaying {0} of {1} results", tag.FilteredRecordCount.ToString(),
                                                                              tag.TotalRecordCount.ToString());
              }
              return message;
          }

          public static string getRecordCountMessagePanel(SearchFilterPanel panel)
          {
              string message = string.Empty;
              // Same wording and zero case as the loop message, read from the panel filter's
              // counts.
              if (panel.TotalRecordCount == 0)
              {
                  message = "0 results found";
              }
              else
              {
                  message = string.Format("Displaying {0} of {1} results", panel.FilteredRecordCount.ToString(),
                                                                              panel.TotalRecordCount.ToString());
              }
              return message;
          }


          public static int GetTopLoopRangeValue(int loopNumber)
          {
              // The digit count of loopNumber + 1 is the exponent: 57 gives 58, two digits, so the
              // top is 99; 99 gives 100, three digits, so the top is 999, keeping the top strictly
              // above loopNumber for non-negative input.
              int exponent = System.Convert.ToString(loopNumber+1).Length;
              int TopRange = (int)Math.Pow(10, exponent) - 1;
              return TopRange;
          }

    }

}
