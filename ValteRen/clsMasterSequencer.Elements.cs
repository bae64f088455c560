/*
 * Implements the element-level helpers of the sequencer, working on the shared clsmastersequence
 * object: its MasterElement list, GroupingElement groups and ConfigurationElement settings. One
 * group of methods looks up names, groups and the next query, and picks each element's most recent
 * run status per filter so that past elapsed times for the current database can be summed. Another
 * group rewrites query SQL by replacing #Key# tags with configuration values, while keeping
 * backslash-escaped tags intact. The rest builds new master elements (queries, regions, control
 * flags), keeps a list of unique truncated names, records postconditions for later precondition
 * checks, and prepares an Access counts table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data.OleDb;

namespace ValteRen
{
    public partial class clsMasterSequencer
    {
        /// <summary>
        /// Maps a navigation tab id to its grouping's display name. It returns an empty string when
        /// no groupings exist and the tab id itself when no grouping matches, so callers always get
        /// a usable label. The first grouping in array order wins.
        /// </summary>
        public string getNameFromNavTab(string navTab)
        {
            if (clsmastersequence.GroupingElement == null)
                return string.Empty;

            // The match is exact and case-sensitive, because Equals is called on the grouping's
            // NavTab.
            foreach (clsGrouping grouping in clsmastersequence.GroupingElement)
            {
                if (grouping.NavTab.Equals(navTab))
                    return grouping.Name;
            }
            return navTab;
        }
        /// <summary>
        /// Chooses which name identifies an element by its Type. This name is the key that
        /// findGroupForMasterElement and getElementPreviousRuntime compare against, so changing it
        /// changes how run times are matched to groups. Types with no name rule, including unit
        /// blend, give an empty string.
        /// </summary>
        public static string getElementName(clsMasterElement element) {
            string result = String.Empty;
            switch (element.Type) {
                // For disabled queries and active queries alike, a query named "compact" is
                // identified by its Title and any other query by its Name. For example, Name
                // "compact" with Title "Shrink" gives "Shrink".
                case clsMasterSequencer.sElementTypeDisabledQuery:
                    if (element.Query.Name.Equals("compact"))
                        result = element.Query.Title;
                    else result = element.Query.Name;
                    break;
                case clsMasterSequencer.sElementTypeQuery:
                    if (!element.Query.Name.Equals("compact"))
                        result = element.Query.Name;
                    else result = element.Query.Title;
                    break;
                case "report":
                    result = element.Report.Name;
                    break;
                case clsMasterSequencer.sElementTypeImport:
                    result = element.Import.Name;
                    break;
                case "output":
                    result = element.Output.Name;
                    break;
                case clsMasterSequencer.sElementTypeDataTransfer:
                    result = element.DataTransfer.Name;
                    break;
                case clsMasterSequencer.sElementTypeUnitBlend:
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// True only when the filter exactly and case-sensitively equals
        /// clsUtility.currentDatabaseName. A null filter gives false. The run-time sums use this to
        /// count only statuses recorded for the current database.
        /// </summary>
        public static Boolean verifyFilter(string filter) {
            if (filter != null && filter.Equals(clsUtility.currentDatabaseName))
                return true;
            return false;
        }
        /// <summary>
        /// Retorna a soma dos runtimes mais recentes, para o banco atual, dos elementos do grupo especificado
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public DateTime getGroupPreviousRuntime(string group) {
            // Any exception during the walk is caught below, and the method then returns a default
            // DateTime instead of a partial sum.
            try {
                // The sum starts from a default DateTime, and each elapsed duration is added to
                // it. The result's time of day is therefore the total, and the day part only moves
                // forward when the total exceeds 24 hours.
                DateTime runTime = new DateTime();
                foreach (clsMasterElement element in clsmastersequence.MasterElement) {
                    // The two per-filter dictionaries are shared fields and are emptied at the
                    // start and end of each element. This way one element's latest statuses never
                    // mix with another's.
                    elementPreviousRunTimePerElementForStatus.Clear();
                    elementPreviousRunTimeDateForStatus.Clear();
                    string elementName = getElementName(element);
                    // Elements outside the requested group, or elements with no status list, are
                    // skipped before any of their dates are parsed.
                    string groupName = findGroupForMasterElement(clsmastersequence.GroupingElement, elementName);

                    if (groupName == null || !groupName.Equals(group) || element.ElementStatusList == null)
                        continue;
                    foreach (clsElementStatus status in element.ElementStatusList.ElementStatus) {
                        clsElementStatus tempElementStatus = status;
                        String tempFilter = tempElementStatus.Filter;
                        // Statuses with no filter cannot be grouped by filter, so they are ignored
                        // entirely.
                        if (tempFilter == null)
                            continue;
                        // A status whose StartTime is missing or cannot be parsed competes with a
                        // default DateTime. It only wins a filter if no other status for that
                        // filter exists.
                        DateTime tempStartTime = new DateTime();
                        if (tempElementStatus.StartTime != null)
                        {
                            // Parsed start times are cached by their raw string in
                            // bufferedDateTimePerString, so a repeated timestamp string is
                            // converted only once across calls.
                            if(bufferedDateTimePerString.ContainsKey(tempElementStatus.StartTime)){
                                tempStartTime = (DateTime)bufferedDateTimePerString[tempElementStatus.StartTime];
                            }else{
                                try
                                {
                                    // The first attempt uses the shared culture. If that throws
                                    // FormatException, dateTimeCreator tries a day/month/year
                                    // layout. If that throws as well, a message box reports the
                                    // string and nothing is cached.
                                    tempStartTime = Convert.ToDateTime(
                                        tempElementStatus.StartTime, culture);
                                    bufferedDateTimePerString.Add(tempElementStatus.StartTime, tempStartTime);
                                }
                                catch (FormatException ex)
                                {
                                    try
                                    {
                                        tempStartTime = dateTimeCreator(tempElementStatus.StartTime);
                                        bufferedDateTimePerString.Add(tempElementStatus.StartTime, tempStartTime);
                                    }
                                    catch {
                                        MessageBox.Show("Incorrect date format for element:" + tempElementStatus.StartTime + " e:" + ex);
                                    }
                                }
                            }
                        }
                        // Keeps, for each filter, the status with the strictly latest start time.
                        // On equal times the status seen first stays. For example, two "DB1"
                        // statuses starting at 10:00 and 11:00 on the same day leave the 11:00 one
                        // in both dictionaries.
                        if (elementPreviousRunTimePerElementForStatus.ContainsKey(tempFilter))
                        {
                            if (tempStartTime > (DateTime)(elementPreviousRunTimeDateForStatus[tempFilter]))
                            {
                                //qual é o  query mais novo para esse filtro?
                                elementPreviousRunTimePerElementForStatus.Remove(tempFilter);
                                elementPreviousRunTimeDateForStatus.Remove(tempFilter);

                                elementPreviousRunTimePerElementForStatus.Add(tempFilter, tempElementStatus);
                                elementPreviousRunTimeDateForStatus.Add(tempFilter, tempStartTime);
                            }
                        }
                        else
                        {
                            //primeira ocorrencia
                            elementPreviousRunTimePerElementForStatus.Add(tempFilter, tempElementStatus);
                            elementPreviousRunTimeDateForStatus.Add(tempFilter, tempStartTime);
                        }
                    }

                    // The summing step only runs when elementPreviousRunTimePerGroup already has
                    // an entry for this group. Without that entry the method returns the default
                    // DateTime even though the statuses were scanned.
                    if (elementPreviousRunTimePerGroup.ContainsKey(group)) {

                        foreach(string filter in elementPreviousRunTimePerElementForStatus.Keys) {
                            clsElementStatus element2 = (clsElementStatus)elementPreviousRunTimePerElementForStatus[filter];
                            // Only the kept status whose filter is the current database
                            // contributes, so at most one elapsed time is added per element.
                            if (!verifyFilter(element2.Filter))
                                continue;

                            string time = element2.ElapsedTime;
                            try
                            {
                                // ElapsedTime is read as a time of day, and its TimeOfDay is added
                                // as a duration. Values that parse to the default DateTime or
                                // earlier are skipped. Parse errors are swallowed per status. For
                                // example, "00:05:00" and "00:03:00" on two elements give a total
                                // of 8 minutes.
                                if ((time != null) && (time.Length > 0)
                                    && !(DateTime.Parse(
                                    time, culture) <= new DateTime()))
                                    runTime = runTime +
                                        (DateTime.Parse(
                                        time, culture)).TimeOfDay;
                            }
                            catch
                            {
                            }
                        }
                        
                    }
                    elementPreviousRunTimePerElementForStatus.Clear();
                    elementPreviousRunTimeDateForStatus.Clear();
                }
                return runTime;
            } catch (Exception) {
                return new DateTime();
            }
        }
        /// <summary>
        /// Retorna a soma dos runtimes mais recentes, para o banco atual, da query/report em questão.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public DateTime getElementPreviousRuntime(string element)
        {
            // Same latest-status-per-filter selection as getGroupPreviousRuntime, but it selects
            // by element name instead of group. It walks every element with that name and adds up
            // their contributions.
            DateTime runTime = new DateTime();
            foreach (clsMasterElement currentElement in clsmastersequence.MasterElement)
            {
                string elementName = getElementName(currentElement);

                // The comparison uses the names from getElementName, so a "compact" query is found
                // by its Title.
                if (!element.Equals(elementName) || currentElement.ElementStatusList == null)
                    continue;
                foreach (clsElementStatus status in currentElement.ElementStatusList.ElementStatus)
                {
                    String tempFilter = status.Filter;
                    DateTime tempStartTime = new DateTime();
                    if (status.StartTime != null)
                    {
                        if (bufferedDateTimePerString.ContainsKey(status.StartTime))
                        {
                            tempStartTime = (DateTime)bufferedDateTimePerString[status.StartTime];
                        }
                        else
                        {
                            try
                            {
                                tempStartTime = Convert.ToDateTime(
                                    status.StartTime, culture);
                                bufferedDateTimePerString.Add(status.StartTime, tempStartTime);
                            }
                            catch (FormatException ex)
                            {
                                try
                                {
                                    tempStartTime = dateTimeCreator(status.StartTime);
                                    bufferedDateTimePerString.Add(status.StartTime, tempStartTime);
                                }
                                catch
                                {
                                    MessageBox.Show("Incorrect date format for query:" + status.StartTime + " e:" + ex);
                                }
                            }
                        }
                    }
                    // Unlike the group version, statuses with a null filter still get their
                    // StartTime parsed and cached before being skipped here.
                    if(tempFilter != null){
                        if (elementPreviousRunTimePerElementForStatus.ContainsKey(tempFilter))
                        {
                            if (tempStartTime > (DateTime)(elementPreviousRunTimeDateForStatus[tempFilter]))
                            {
                                //qual é o  query mais novo para esse filtro?
                                elementPreviousRunTimePerElementForStatus.Remove(tempFilter);
                                elementPreviousRunTimeDateForStatus.Remove(tempFilter);

                                elementPreviousRunTimePerElementForStatus.Add(tempFilter, status);
                                elementPreviousRunTimeDateForStatus.Add(tempFilter, tempStartTime);
                            }
                        }
                        else
                        {
                            //primeira ocorrencia
                            elementPreviousRunTimePerElementForStatus.Add(tempFilter, status);
                            elementPreviousRunTimeDateForStatus.Add(tempFilter, tempStartTime);
                        }
                    }
                    
                }
                foreach (string filter in elementPreviousRunTimePerElementForStatus.Keys)
                {
                    clsElementStatus elementStatus = (clsElementStatus)elementPreviousRunTimePerElementForStatus[filter];
                    if (!verifyFilter(elementStatus.Filter))
                        continue;

                    string time = elementStatus.ElapsedTime;
                    DateTime elapsed;
                    // TryParse means a bad ElapsedTime is skipped quietly instead of throwing, and
                    // no lower bound is checked on the parsed value.
                    if ((time != null) && (time.Length > 0)
                        && DateTime.TryParse(time, culture, System.Globalization.DateTimeStyles.None, out elapsed))
                        runTime = runTime +
                            elapsed.TimeOfDay;

                }
                // Clearing after each matching element keeps the shared dictionaries empty for the
                // next element and the next caller.
                elementPreviousRunTimePerElementForStatus.Clear();
                elementPreviousRunTimeDateForStatus.Clear();
            }
            return runTime;
        }

        /// <summary>
        /// Returns the status with the latest parseable StartTime under the shared culture. It can
        /// change the element: when the status list is missing or empty, a list holding one new
        /// blank status is attached and that status is returned, so the result is never null.
        /// </summary>
        public static clsElementStatus getMostRecentStatus(clsMasterElement element)
        {
            if (element.ElementStatusList == null || element.ElementStatusList.ElementStatus == null
                || element.ElementStatusList.ElementStatus.Length == 0)
            {
                element.ElementStatusList = new clsElementStatusList();
                element.ElementStatusList.ElementStatus = new clsElementStatus[1];
                element.ElementStatusList.ElementStatus[0] = new clsElementStatus();
            }
            clsElementStatus[] elementStatuses = element.ElementStatusList.ElementStatus;
            clsElementStatus mostRecentElementStatus = null;
            foreach (clsElementStatus elementStatus in elementStatuses)
            {
                // The first status becomes the initial candidate without any parsing.
                if(mostRecentElementStatus == null){
                    mostRecentElementStatus = elementStatus;
                    continue;
                }
                // A later status replaces the candidate only when both start times convert and the
                // newer one is strictly later. If either conversion throws, that status is
                // skipped, so a candidate whose own time cannot be parsed stays in place.
                try
                {
                    DateTime mostRecentDateTime = Convert.ToDateTime(mostRecentElementStatus.StartTime, culture);
                    DateTime elementStatusDateTime = Convert.ToDateTime(elementStatus.StartTime, culture);
                    if (mostRecentDateTime < elementStatusDateTime)
                    {
                        mostRecentElementStatus = elementStatus;
                    }
                }
                catch (Exception)
                {
                }
            }
            return mostRecentElementStatus;
        }

        //meio gambi, datas as vezes estao saindo fora do formato. estes é um workaround:
        private DateTime dateTimeCreator(string date)
        {
            // Fallback parser for start times that the culture rejects. It expects at least three
            // space-separated parts: a day/month/year date, a time, and a further token. Part two
            // and part three are joined and parsed for the time of day, and the date part is split
            // on slashes into day, month and year.
            DateTime d = new DateTime();
            string[] strDateTime = date.Split(
                new char[1] { ' ' });
            // With fewer than three parts this indexing throws. The exception escapes to the
            // caller, which in the run-time methods shows a message box.
            string temp = strDateTime[1] + " " + strDateTime[2];
            d = Convert.ToDateTime(temp, culture);
            string[] strData = strDateTime[0].Split(
                new char[1] { '/' });
            DateTime d2 = new DateTime();
            try
            {
                // Builds midnight of the given year, month and day, then adds the parsed time of
                // day. If the date numbers are invalid, a message box is shown and the default
                // DateTime is returned. The callers cache that default value.
                d2 = new DateTime(Int32.Parse(strData[2]), Int32.Parse(strData[1]), Int32.Parse(strData[0]), 0, 0, 0);
                d2 = d2 + d.TimeOfDay;
            }
            catch (Exception e) {
                MessageBox.Show("dateTimeCreator::" + e.Message);
            }

            return d2;
        }

        /// <summary>
        /// Replaces originalQueries with a snapshot of each element's SQL text, adding null for
        /// elements without a query. Null elements add nothing, so positions line up with
        /// MasterElement only when no element is null.
        /// </summary>
        public void resetInitialQueries() {
            originalQueries = new ArrayList();
            if (clsmastersequence.MasterElement != null)
            {
                foreach (clsMasterElement element in clsmastersequence.MasterElement)
                {
                    if (element != null)
                    {
                        if (element.Query != null)
                        {
                            originalQueries.Add(element.Query.Sql);
                        }
                        else
                        {
                            originalQueries.Add(null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Asks every query in the sequence to run its own MD5_Sql step, skipping null elements and
        /// elements without a query.
        /// </summary>
        void MD5_Queries()
        {
            if (clsmastersequence != null && clsmastersequence.MasterElement != null)
                foreach (
                    clsMasterElement t_masterElement in
                        clsmastersequence.MasterElement)
                {
                    if (t_masterElement != null && t_masterElement.Query != null)
                    {
                        t_masterElement.Query.MD5_Sql();
                    }
                }
        }

        /// <summary>
        /// Reduces each query's DestinationDatabase to its file name, using Path.GetFileName. For
        /// example, "dir\out.mdb" becomes "out.mdb". Empty or null destinations are left as they
        /// are.
        /// </summary>
        void CleanDestinationDatabases()
        {
            if(clsmastersequence != null && clsmastersequence.MasterElement != null)
                foreach(
                    clsMasterElement t_masterElement in
                        clsmastersequence.MasterElement)
                {
                    if(t_masterElement != null && t_masterElement.Query != null 
                        && !string.IsNullOrEmpty(t_masterElement.Query.DestinationDatabase))
                    {
                        t_masterElement.Query.DestinationDatabase = Path.GetFileName(t_masterElement.Query.DestinationDatabase);
                    }
                }
        }

        /// <summary>
        /// Name of the first element that carries a query, or an empty string when none do.
        /// Elements of other types are passed over.
        /// </summary>
        public string FirstQuery()
        {
            foreach (clsMasterElement masterElement in clsmastersequence.MasterElement)
            {
                if (masterElement.Query != null) return masterElement.Query.Name;
            }
            return "";
        }

        /// <summary>
        /// Returns the name of the next query-bearing element after the first one whose query name
        /// equals the argument, or an empty string if none follows. With queries A, B, C in order:
        /// "A" gives "B", "C" gives "" and "X" gives "".
        /// </summary>
        public string QuerySuccessor(string query)
        {
            bool found = false;
            foreach (clsMasterElement masterElement in clsmastersequence.MasterElement)
            {
                if (masterElement.Query != null)
                {
                    if (found) return masterElement.Query.Name;
                    // The found flag is checked before the name test, so the matching query itself
                    // is never returned. Elements without a query between two queries are skipped.
                    if (masterElement.Query.Name == query) found = true;
                }
            }
            return "";
        }

        /// <summary>
        /// Copies the element's success statements into a new condition and appends it to
        /// arraylistPostconditions, where EvaluatePrecondition later looks for them. Nothing is
        /// added when there is no postcondition or no success block.
        /// </summary>
        void AddSuccessPostcondition(clsMasterElement element)
        {
            if ((element.Postcondition == null) || (element.Postcondition.Success == null)) return;
            clsCondition condition = new clsCondition();
            condition.arraylistStatements = new ArrayList();
            foreach (clsStatement statement in element.Postcondition.Success.Statement)
            {
                condition.arraylistStatements.Add(statement);
            }
            arraylistPostconditions.Add(condition);
        }
        /// <summary>
        /// Same as AddSuccessPostcondition, but it copies the Fail statements instead.
        /// </summary>
        void AddFailPostcondition(clsMasterElement element)
        {
            if ((element.Postcondition == null) || (element.Postcondition.Fail == null)) return;
            clsCondition condition = new clsCondition();
            condition.arraylistStatements = new ArrayList();
            foreach (clsStatement statement in element.Postcondition.Fail.Statement)
            {
                condition.arraylistStatements.Add(statement);
            }
            arraylistPostconditions.Add(condition);
        }

        /// <summary>
        /// Decides whether an element may run. An element without a precondition always may.
        /// Otherwise only the first precondition statement counts: it is true when some recorded
        /// postcondition has a first statement with the same text, and the result is inverted when
        /// that statement's operator is sOperatorAbsent.
        /// </summary>
        bool EvaluatePrecondition(clsMasterElement element)
        {
            if (element.Precondition == null) return true;

            clsCondition condition = new clsCondition();
            condition.arraylistStatements = new ArrayList();
            foreach (clsStatement statement in element.Precondition.Statement)
            {
                condition.arraylistStatements.Add(statement);
            }

            bool absent = false;
            string sstatement = "";
            if (condition.arraylistStatements.Count > 0)
            {
                clsStatement statement = (clsStatement)condition.arraylistStatements[0];
                sstatement = statement.Statement;
                absent = statement.Operator == sOperatorAbsent;
            }
            // An empty or missing statement text leaves the evaluation false, even when the
            // operator is absent.
            bool evaluation = false;
            if (!String.IsNullOrEmpty(sstatement))
            {
                for (int i = 0; i < arraylistPostconditions.Count; i++)
                {
                    clsCondition postcondition = (clsCondition)arraylistPostconditions[i];
                    if (postcondition.arraylistStatements != null && postcondition.arraylistStatements.Count > 0)
                    {
                        clsStatement statement = (clsStatement)postcondition.arraylistStatements[0];
                        if (sstatement == statement.Statement)
                        {
                            evaluation = true;
                            break;
                        }
                    }
                }
                // Worked cases: text "X" recorded with a normal operator gives true, and recorded
                // with absent gives false. Text "X" not recorded with a normal operator gives
                // false, and not recorded with absent gives true.
                if (!evaluation)
                {
                    if (absent)
                        evaluation = true;
                }
                else
                {
                    if (absent)
                        evaluation = false;
                }
            }
            return evaluation;
        }

        /// <summary>
        /// String-only substitution. Each #Key# from the configuration elements is replaced by its
        /// getValue result. Then any remaining #...# span is cut out, and finally the known tags
        /// are removed. A null query returns null. Escaped tags get no special handling here,
        /// unlike the clsQuery overload.
        /// </summary>
        public string DoLexicalSubstitution(string query)
        {
            string result = query;
            if (result != null)
            {
                foreach (clsConfigurationElement configurationelement in clsmastersequence.ConfigurationElement)
                {
                    if (!string.IsNullOrEmpty(configurationelement.Key))
                    {
                        string replacement = "#" + configurationelement.Key + "#";
                        string substitution = configurationelement.getValue();
                        result = result.Replace(replacement, substitution);
                    }
                }
            }

            if (result == null)
                return null;
            // Repeatedly removes the text from one '#' to the next '#', including both marks. For
            // example, "a #x# b" becomes "a  b". A lone '#' with no partner ends the loop and
            // stays in the result.
            bool loop2 = true;
            while (loop2)
            {
                // A null query has already returned null before this point.
                int first = result.IndexOf("#");
                int last = 0;
                if (first != -1)
                {
                    last = result.IndexOf("#", first + 1);
                    if (last != -1)
                    {
                        result = result.Substring(0, first) + result.Substring(last + 1);
                    }
                    else
                    {
                        loop2 = false;
                    }
                }
                else
                {
                    loop2 = false;
                }
            }
            // now remove unfilled tags
            foreach (clsConfigurationElement configurationelement in clsmastersequence.ConfigurationElement)
            {
                if (!string.IsNullOrEmpty(configurationelement.Key))
                {
                    string replacement = "";
                    if (configurationelement != null)
                    {
                        replacement = "#" + configurationelement.Key + "#";
                        result = result.Replace(replacement, "");
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Convenience overload that runs the full substitution with a fresh lexical list and drops
        /// that list, returning only the rewritten SQL.
        /// </summary>
        public string DoLexicalSubstitution(ref clsQuery query)
        {
            List<clsQueryLexical> querylexicals = new List<clsQueryLexical>();
            return DoLexicalSubstitution(ref query, ref querylexicals);
        }
        /// <summary>
        /// Fills query.RunSqlBuffer from query.Sql by replacing #Key# tags with substitution
        /// values, and returns the buffer. querylexicals is replaced with a new list of the keys
        /// whose tag actually changed the SQL. It returns null, with the buffer untouched, when the
        /// query is null, its SQL is empty, or there are no configuration elements.
        /// </summary>
        public string DoLexicalSubstitution(ref clsQuery query, ref List<clsQueryLexical> querylexicals)
        {
            if (query == null || string.IsNullOrEmpty(query.Sql) || clsmastersequence.ConfigurationElement == null)
                return null;

            query.RunSqlBuffer = query.Sql;
            querylexicals = new List<clsQueryLexical>();

            // The placeholder is made once from the original SQL, so it cannot clash with text
            // already present while escaped tags are protected in every replace below.
            string escapedPlaceholder = GenerateEscapedplaceholder(query.RunSqlBuffer);
            foreach (clsConfigurationElement configurationelement in clsmastersequence.ConfigurationElement)
            {
                // Elements without a Type take no part in substitution. Their tags are still
                // blanked by the second pass below.
                if (configurationelement.Type == null)
                    continue;
                if (!string.IsNullOrEmpty(configurationelement.Key))
                {
                    string replacement = "";
                    if (configurationelement != null)
                    {
                        replacement = "#" + configurationelement.Key + "#";
                    }
                    if (configurationelement.Key == "Loop_Tags_Not_All_Nonactive")
                    {
                        configurationelement.checkFilter(clsUtility.currentDatabaseName);
                    }
                    // A tag is substituted only when a current database is set, the element's Type
                    // is "substitution" in any letter case, and either checkFilter accepts the
                    // current database or a non-empty OverrideValue exists.
                    if (clsUtility.currentDatabaseName != null
                        && configurationelement != null
                        && configurationelement.Type.ToUpper() == "substitution".ToUpper()
                        && (configurationelement.checkFilter(clsUtility.currentDatabaseName)
                        // necessario verificar agora se tambem existe um valor de substituição vindo do 
                        //excel, mesmo que o currentfilter nao contenha o nome do filtro. isto é necessario pq os filtros de 
                        //project/unit agora veem do excel, e por isto a informaçao no arquivo do masterseq nao existe, necessitando
                        //checar o OverrideValue
                            || configurationelement.OverrideValue != null && configurationelement.OverrideValue.Length > 0
                            ))
                    {
                        string substitution = configurationelement.getValue();
                        clsQueryLexical querylexical = new clsQueryLexical();
                        querylexical.name = configurationelement.Key;
                        // The per-key fallback runs only when getValue gives nothing, or when the
                        // key is one of the two row-number limiters. Those limiters are always
                        // replaced with an empty string, whatever their value.
                        if (String.IsNullOrEmpty(substitution) || configurationelement.Key == "_oracle_rownum_limiter" ||
                            configurationelement.Key == "_sqlserver_rownum_limiter")
                        {
                            string subst = String.Empty;

                            switch(configurationelement.Key) {
                                case ("_oracle_rownum_limiter"):
                                case ("_sqlserver_rownum_limiter"):
                                    substitution = "";
                                    break;
                                case ("_P_Filter"):
                                    // Filter keys first try getConfigurationValue for the same
                                    // key, and use the matching stored substitution field only
                                    // when that value is empty. The same pattern repeats for each
                                    // plant, area, unit and project filter below.
                                    subst = getConfigurationValue("_P_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionplantfilter;
                                    break;
                                case ("_PA_Filter"):
                                    subst = getConfigurationValue("_PA_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionplantareafilter;
                                    break;
                                case ("_PAU_Filter"):
                                    subst = getConfigurationValue("_PAU_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionplantareaunitfilter;
                                    break;
                                case ("_Project_Filter"):
                                    subst = getConfigurationValue("_Project_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionprojectfilter;
                                    break;
                                case ("_Project_P_Filter"):
                                    subst = getConfigurationValue("_Project_P_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionprojectplantfilter;
                                    break;
                                case ("_Project_PA_Filter"):
                                    subst = getConfigurationValue("_Project_PA_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionprojectplantareafilter;
                                    break;
                                case ("_Project_PAU_Filter"):
                                    if (!debugbreakonce_flag)
                                    {
                                        debugbreakonce_flag = true;
                                    }
                                    subst = getConfigurationValue("_Project_PAU_Filter");
                                    if (subst.Length > 0)
                                        substitution = subst;
                                    else
                                        substitution = substitutionprojectplantareaunitfilter;
                                    break;
                                case ("_Job_Number_Filter"):
                                    // Builds a clause like "FIELD = 'value' and " from the global
                                    // job number and the _Job_Number_Field element. Fields
                                    // containing UDF_C, UDF_D or NAME in any letter case get the
                                    // value in single quotes; others get it unquoted. If the field
                                    // element or its value is missing, the substitution stays as
                                    // getValue returned it.
                                    string jobnumber = clsGlobal.variables.GetStringValue("job number");
                                    if (!String.IsNullOrEmpty(jobnumber))
                                    {
                                        clsConfigurationElement element = clsConfigurationElement.FindConfigurationElement(clsmastersequence, "_Job_Number_Field");
                                        if (element != null && element.Value != null)
                                        {
                                            if (element.Value.ToUpper().Contains("UDF_C") || element.Value.ToUpper().Contains("UDF_D") || element.Value.ToUpper().Contains("NAME"))
                                                substitution = element.Value + " = '" + clsGlobal.Quote(jobnumber) + "' and ";
                                            else
                                                substitution = element.Value + " = " + clsGlobal.Quote(jobnumber) + " and ";
                                        }
                                    }
                                    else // quando nao tem job number, field stays empty
                                        substitution = string.Empty;
                                    break;
                                // No fallback for this key, so an empty value stays empty and the
                                // tag is blanked.
                                case ("_UDT_SUPPORT_Filter"):
                                    break;
                                default:
                                    break;
                            }
                        }
                        // The lexical records the substitution text even when it is empty. It is
                        // kept only if the buffer actually changed, meaning the tag was present
                        // without an escape.
                        querylexical.lexical = substitution;
                        string temp = query.RunSqlBuffer;
                        ReplaceExceptEscaped(ref query.RunSqlBuffer, replacement, substitution, escapedPlaceholder);
                        if (temp != query.RunSqlBuffer)
                            querylexicals.Add(querylexical);
                    }
                }
            }
            // second pass for removing unfilled #name# type.
            foreach (clsConfigurationElement configurationelement in clsmastersequence.ConfigurationElement)
            {
                string replacement = "";
                if (configurationelement != null)
                {
                    replacement = "#" + configurationelement.Key + "#";
                    ReplaceExceptEscaped(ref query.RunSqlBuffer, replacement, string.Empty, escapedPlaceholder);
                }
            }
            // Finally turns each escaped "\#Key#" back into a literal "#Key#". This is how SQL
            // keeps a tag-like text without having it substituted.
            foreach (clsConfigurationElement configurationelement in clsmastersequence.ConfigurationElement)
            {
                string replacement = "#" + configurationelement.Key + "#";
                query.RunSqlBuffer = query.RunSqlBuffer.Replace("\\" + replacement, replacement);
            }

            return query.RunSqlBuffer;
        }

        /// <summary>
        /// Makes a "#" + GUID + "#" token that does not occur in the given text. A new GUID is
        /// drawn until that holds. An empty or null text gets an empty placeholder.
        /// </summary>
        public static string GenerateEscapedplaceholder(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            string escapedPlaceholder = "";
            do
            {
                escapedPlaceholder = "#" + Guid.NewGuid().ToString() + "#";
            } while (!string.IsNullOrEmpty(s) && s.Contains(escapedPlaceholder));
            return escapedPlaceholder;
        }

        /// <summary>
        /// Replaces the tag everywhere except where it is preceded by a backslash. Escaped copies
        /// are swapped to the placeholder, the plain copies are replaced, and the placeholder is
        /// then swapped back. For example, with tag "#A#" and value "1", "x=#A# y=\#A#" becomes
        /// "x=1 y=\#A#". The placeholder must not occur in s, or that text would also be turned
        /// into an escaped tag.
        /// </summary>
        public static void ReplaceExceptEscaped(ref string s, string forreplacement, string substitution, string escapedplaceholder)
        {
            s = s.Replace("\\" + forreplacement, escapedplaceholder);
            s = s.Replace(forreplacement, substitution);
            s = s.Replace(escapedplaceholder, "\\" + forreplacement);
        }

        /// <summary>
        /// Entry point that clears querylexicals for a null query and otherwise delegates. The
        /// caller reads the rewritten SQL from query.RunSqlBuffer, because the return value is
        /// dropped here.
        /// </summary>
        public void SubstituteLexicals(ref clsQuery query, ref List<clsQueryLexical> querylexicals)
        {
            if (query == null)
            {
                querylexicals = null;
                return;
            }
            DoLexicalSubstitution(ref query, ref querylexicals);
        }

        /// <summary>
        /// Returns the first master element whose Type is exactly "report", or null if none is.
        /// </summary>
        public clsMasterElement ReportElement()
        {
            bool report1 = false;
            foreach (clsMasterElement masterElement in clsmastersequence.MasterElement)
            {
                string mtype = masterElement.Type;
                if (mtype != null) switch (mtype)
                    {
                        case "report":
                            report1 = true;
                            return masterElement;
                    }
                if (report1)
                    break;
            }
            return null;
        }

        /// <summary>
        /// Appends a new query element holding a clone of the query, so later edits to the caller's
        /// query do not reach the sequence. A null query still adds an element, just without a
        /// Query. The flag is stored as the string "1" or "0".
        /// </summary>
        private void AddQueryToMasterSequence(clsMasterSequence mastersequence, clsQuery query, 
            bool donotupdatequerieslistview, string category)
        {
            if (mastersequence == null) return;
            clsMasterElement element = new clsMasterElement();
            element.Type = sElementTypeQuery;
            if (query != null)
            {
                element.Query = query.Clone();
            }
            element.DoNotUpdateQueriesListview = donotupdatequerieslistview ? "1" : "0";
            element.Category = category;
            clsMasterElement.AppendElement(ref mastersequence.MasterElement, element);
        }

        /// <summary>
        /// Adds one query element per list entry, in list order, with the same flag and category. A
        /// null list adds nothing.
        /// </summary>
        private void AddQueriesToMasterSequence(clsMasterSequence mastersequence, List<clsQuery> queries, 
            bool donotupdatequerieslistview, string category)
        {
            if (queries == null) return;
            foreach (clsQuery query in queries)
            {
                AddQueryToMasterSequence(mastersequence, query, donotupdatequerieslistview, category);
            }
        }

        /// <summary>
        /// Appends a region element from exactly two parameters, a name and a boundary. Any other
        /// count throws. A boundary of sRegionBegin sets Begin to "1", sRegionEnd sets End to "1",
        /// and any other value leaves both unset.
        /// </summary>
        private void AddRegionToMasterSequence(clsMasterSequence mastersequence, clsParameter[] parameters)
        {
            if (mastersequence == null) return;
            clsRegionElement region = new clsRegionElement();
            if (parameters == null || parameters.Length != 2)
            {
                throw new Exception("clsMasterSequencer::AddRegionToMasterSequence - missing parameter or too many parameters");
            }
            foreach (clsParameter parameter in parameters)
            {
                if (parameter.Name == sParameterName) region.Name = parameter.Value;
                if (parameter.Name == sParameterBoundary)
                {
                    string pv = parameter.Value;
                    if (pv != null) switch (pv)
                        {
                            case sRegionBegin:
                                region.Begin = "1";
                                break;
                            case sRegionEnd:
                                region.End = "1";
                                break;
                        }
                }
            }
            clsMasterElement element = new clsMasterElement();
            element.Type = "region";
            element.Region = region.Clone();
            clsMasterElement.AppendElement(ref mastersequence.MasterElement, element);
        }

        [Obsolete]
        private void AddControlParameterToMasterSequence(clsMasterSequence mastersequence, clsControlParameterElement controlparameter, bool donotupdatequerieslistview)
        {
            if (controlparameter == null) return;
            clsMasterElement element = new clsMasterElement();
            element.Type = sElementTypeControlParameter;
            element.ControlParameter = controlparameter.Clone();
            element.DoNotUpdateQueriesListview = donotupdatequerieslistview ? "1" : "0";
            clsMasterElement.AppendElement(ref mastersequence.MasterElement, element);
        }

        /// <summary>
        /// Only the update-listview and do-not-create-empty-table flags are accepted. Any other
        /// flag name returns without adding an element.
        /// </summary>
        private void AddFlagToMasterSequence(clsMasterSequence mastersequence, 
            string flag, string value, bool donotupdatequerieslistview)
        {
            clsControlParameterElement controlparameter = new clsControlParameterElement();
            switch (flag)
            {
                case sControlParameterUpdateQueriesListview:
                    controlparameter.Parameter = clsMasterSequencer.sControlParameterUpdateQueriesListview;
                    controlparameter.Value = value;
                    break;
                case sControlParameterDoNotCreateEmptyTable:
                    controlparameter.Parameter = clsMasterSequencer.sControlParameterDoNotCreateEmptyTable;
                    controlparameter.Value = value;
                    break;
                default:
                    return;
            }
            AddControlParameterToMasterSequence(mastersequence, controlparameter, donotupdatequerieslistview);
        }

        /// <summary>
        /// Like AddQueriesToMasterSequence, but it fills a plain list with cloned query elements
        /// and sets no flag or category. clsGlobal.DoEvents is called once after the whole list.
        /// </summary>
        private void AddQueryElements(List<clsMasterElement> masterelements, List<clsQuery> queries)
        {
            if (queries == null) return;
            foreach (clsQuery query in queries)
            {
                clsMasterElement element = new clsMasterElement();
                element.Type = sElementTypeQuery;
                if (query != null)
                {
                    element.Query = query.Clone();
                }
                masterelements.Add(element);
            }
            clsGlobal.DoEvents();
        }

        /// <summary>
        /// Returns the name of the first group whose MasterElements list contains the exact element
        /// name, or null when there are no groups or no match. If the same element is listed in two
        /// groups, the earlier group wins.
        /// </summary>
        string findGroupForMasterElement(clsGrouping[] grouping, string masterElementName)
        {
            if (grouping == null)
            {
                return null;
            }
            foreach (clsGrouping group in grouping)
            {
                foreach (string element in group.MasterElements)
                {
                    if (element.Equals(masterElementName))
                    {
                        return group.Name;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Position of an exact match in uniquetruncatednames, or -1 when the list is missing or
        /// has no match. string.Compare here is case-sensitive.
        /// </summary>
        private int FindUniqueTruncatedName(string name)
        {
            if (uniquetruncatednames != null)
            {
                int index = 0;
                foreach (string uniquetruncatedname in uniquetruncatednames)
                {
                    if (string.Compare(uniquetruncatedname, name) == 0)
                    {
                        return index;
                    }
                    index++;
                }
            }
            return -1;
        }

        /// <summary>
        /// Truncates the name with clsGlobal.Left and adds it if unused. On a clash it shortens the
        /// name by five more characters and appends a three-digit counter in parentheses, starting
        /// at (002). The counter rises until the candidate is unused, and the five-character suffix
        /// keeps the result within truncatedlength.
        /// </summary>
        private void AddUniqueTruncatedName(string name, int truncatedlength)
        {
            string truncatedname = clsGlobal.Left(name, truncatedlength);
            if (FindUniqueTruncatedName(truncatedname) < 0)
            {
                // The list is created lazily only on this path. The clash path can rely on it
                // existing, because a clash means FindUniqueTruncatedName found an entry.
                if (uniquetruncatednames == null)
                {
                    ClearUniqueTruncatedNames();
                }
                uniquetruncatednames.Add(truncatedname);
            }
            else
            {
                int num = 2;
                do
                {
                    truncatedname = clsGlobal.Left(name, truncatedlength - 5) + "(" + num.ToString("D3") + ")";
                    num++;
                } while (!(FindUniqueTruncatedName(truncatedname) < 0));
                uniquetruncatednames.Add(truncatedname);
            }
        }

        private void ClearUniqueTruncatedNames()
        {
            if (uniquetruncatednames != null)
            {
                uniquetruncatednames.Clear();
            }
            else
            {
                uniquetruncatednames = new List<string>();
            }
        }

        /// <summary>
        /// Returns the entry just added by AddUniqueTruncatedName. Both of its paths append exactly
        /// one entry, so it is always the last item.
        /// </summary>
        private string CreateUniqueTruncatedName(string name, int truncatedlength)
        {
            AddUniqueTruncatedName(name, truncatedlength);
            string uniquename = uniquetruncatednames[uniquetruncatednames.Count - 1];
            return uniquename;
        }

        /// <summary>
        /// Builds a standalone control-parameter element and does not append it to any sequence.
        /// </summary>
        private clsMasterElement CreateControlParameterElement(string parameter, string value)
        {
            clsMasterElement masterelement = new clsMasterElement();
            masterelement.Type = sElementTypeControlParameter;
            masterelement.ControlParameter = new clsControlParameterElement();
            masterelement.ControlParameter.Parameter = parameter;
            masterelement.ControlParameter.Value = value;
            return masterelement;
        }
        /// <summary>
        /// Appends a control parameter that sets the update-queries-listview flag to "0".
        /// </summary>
        private void AddInhibitListview(clsMasterSequence mastersequence, bool donotupdatequerieslistview)
        {
            clsControlParameterElement controlparameter = new clsControlParameterElement();
            controlparameter.Parameter = clsMasterSequencer.sControlParameterUpdateQueriesListview;
            controlparameter.Value = "0";
            AddControlParameterToMasterSequence(mastersequence, controlparameter, donotupdatequerieslistview);
        }

        /// <summary>
        /// Makes sure the counts table exists in the destination Access database. A one-row probe
        /// select reads TableName, the count field, Name and SubName. If it succeeds, the
        /// connections are closed and the method returns; any exception from the probe is taken to
        /// mean the table is missing.
        /// </summary>
        private void InitializeFindCounts(string destinationdatabase, string countstable, string countfield)
        {
            if (String.IsNullOrEmpty(countstable))
            {
                throw new Exception("error - clsMasterSequencer::InitializeFindCounts - counts table name missing");
            }
            OleDbConnection database = new OleDbConnection(clsAccess.sConnectionString + destinationdatabase);
            clsAccess.OpenWithLog(database, @"clsMasterSequencer::InitializeFindCounts", false);
            string sql = "select top 1 TableName,[" + countfield + "],Name,SubName from [" + countstable + "]";
            OleDbCommand command = new OleDbCommand(sql, database);
            try
            {
                OleDbDataReader datareader = command.ExecuteReader();
                datareader.Read();
                clsGlobal.CloseTableLoggedThread(ref datareader, ref command);
                clsAccess.CloseWithLog(ref database, @"clsMasterSequencer::InitializeFindCounts", false);
                return;
            }
            catch (Exception)
            {
                // table does not exist
            }
            // Creates the table inside a transaction, with the count field as a double and three
            // further text(255) columns besides TableName. The connection is then closed and
            // disposed.
            OleDbTransaction transaction = database.BeginTransaction();
            sql = "create table [" + countstable + "] "
                + "(TableName text(255),[" + countfield + "] double,Name text(255),SubName text(255),CountTable text(255))";
            clsAccess.CreateAccessTable(database, transaction, countstable, sql);
            transaction.Commit();
            database.Close();
            database.Dispose();
            database = null;
        }

        /// <summary>
        /// True when any unconditional-table parameter's Value matches the table name, ignoring
        /// letter case. False when no such list is set.
        /// </summary>
        private bool TableIsUnconditional(string table)
        {
            if (tableunconditional == null) return false;
            foreach (clsParameter parameter in tableunconditional)
            {
                if (parameter.Value.ToUpper() == table.ToUpper())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
