/*
 * Builds, checks and parses tag names from a unit's ordered list of name components, and collects
 * tag revisions for groups of tags. GetName, NameIsValid and ParseName each walk
 * unit.TagComponents in order, switching on each component's attribute to reach the matching Tag
 * field; ParseName writes parsed chunks back through AssignComponent. GroupByTagAndProject sorts
 * tags into GroupTags using ContainsTagWithSameProject, and GetAllTagRevisionsForAGroup then loads
 * each member's revisions from MELRADEX or the local database into one shared list. That list is
 * kept free of duplicates with ContainsTagRevision, and can be cut to each member's highest
 * revision through GetHighestRevision.
 */
using System;
using System.Collections;
using BeaconRCM;

namespace BeaconRCM
{
    public class TagUtility
    {
        /// <summary>
        /// Approval as kept in a tag's or loop's DeletedState: approving stores 0, unapproving 1.
        /// </summary>
        public enum ApprovalState
        {
            Approved = 0,
            ToBeApproved = 1
        }

        /// <summary>
        /// Assigns a value the proper attribute of the provided tag
        /// </summary>
        /// <param name="tag">Tag object to assign a value to</param>
        /// <param name="attribute">Attribute to set (ex. TagNumber)</param>
        /// <param name="value">The value to set the attribute to</param>
        private static void AssignComponent(Tag tag, NameComponent.NameOrder attribute, string value)
        {
            // Attributes without a case leave the tag untouched; ParseName relies on this switch
            // to store each chunk in the field its component names.
            switch (attribute)
            {
                case NameComponent.NameOrder.AreaName:
                    tag.AreaName = value;
                    break;
                case NameComponent.NameOrder.ComponentNumber:
                    tag.ComponentNumber = value;
                    break;
                case NameComponent.NameOrder.ComponentPrefix:
                    tag.ComponentPrefix = value;
                    break;
                case NameComponent.NameOrder.ComponentSuffix:
                    tag.ComponentSuffix = value;
                    break;
                case NameComponent.NameOrder.Equipment:
                    tag.Equipment = value;
                    break;
                case NameComponent.NameOrder.FreeSegment:
                    tag.FreeSegment = value;
                    break;
                case NameComponent.NameOrder.InstrumentType:
                    tag.InstrumentType = value;
                    break;
                case NameComponent.NameOrder.Line:
                    tag.Line = value;
                    break;
                case NameComponent.NameOrder.LoopFunction:
                    tag.LoopFunction = value;
                    break;
                case NameComponent.NameOrder.LoopMeasuredVar:
                    tag.LoopMeasuredVar = value;
                    break;
                case NameComponent.NameOrder.LoopNumber:
                    tag.LoopNumber = value;
                    break;
                case NameComponent.NameOrder.LoopParameterArea:
                    tag.LoopParameterArea = value;
                    break;
                case NameComponent.NameOrder.LoopSuffix:
                    tag.LoopSuffix = value;
                    break;
                case NameComponent.NameOrder.PID:
                    tag.PID = value;
                    break;
                case NameComponent.NameOrder.PlantName:
                    tag.PlantName = value;
                    break;
                case NameComponent.NameOrder.TagNumber:
                    tag.TagNumber = value;
                    break;
                case NameComponent.NameOrder.UnitName:
                    tag.UnitName = value;
                    break;
                case NameComponent.NameOrder.UnitNumber:
                    tag.UnitNumber = value;
                    break;
            }
        }

        /// <summary>
        /// Generates a tag based on the provided tag attributes and the name formats for the unit
        /// </summary>
        /// <param name="tag">Tag object containing the values to combine to create the tag name</param>
        /// <returns>String containing the name of the tag</returns>
        public static string GetName(Tag tag)
        {
            // With no unit the name stays empty, so an empty string is returned rather than null.
            string tagName = string.Empty;
            if (tag.Unit != null)
            {
                // count is 1-based, so last is true only on the final component; with three
                // components, only the third GenerateValue call gets true.
                int count = 1;
                bool last;
                foreach (NameComponent component in tag.Unit.TagComponents)
                {
                    last = count == tag.Unit.TagComponents.Count;
                    // Pieces are appended in the unit's component order; an attribute without a
                    // case adds nothing to the name.
                    switch (component.Attribute)
                    {
                        case NameComponent.NameOrder.AreaName:
                            tagName += component.GenerateValue(tag.AreaName, last);
                            break;
                        case NameComponent.NameOrder.ComponentNumber:
                            tagName += component.GenerateValue(tag.ComponentNumber, last);
                            break;
                        case NameComponent.NameOrder.ComponentPrefix:
                            tagName += component.GenerateValue(tag.ComponentPrefix, last);
                            break;
                        case NameComponent.NameOrder.ComponentSuffix:
                            tagName += component.GenerateValue(tag.ComponentSuffix, last);
                            break;
                        case NameComponent.NameOrder.Equipment:
                            tagName += component.GenerateValue(tag.Equipment, last);
                            break;
                        case NameComponent.NameOrder.FreeSegment:
                            tagName += component.GenerateValue(tag.FreeSegment, last);
                            break;
                        case NameComponent.NameOrder.InstrumentType:
                            tagName += component.GenerateValue(tag.InstrumentType, last);
                            break;
                        case NameComponent.NameOrder.Line:
                            tagName += component.GenerateValue(tag.Line, last);
                            break;
                        case NameComponent.NameOrder.LoopFunction:
                            tagName += component.GenerateValue(tag.LoopFunction, last);
                            break;
                        case NameComponent.NameOrder.LoopMeasuredVar:
                            tagName += component.GenerateValue(tag.LoopMeasuredVar, last);
                            break;
                        case NameComponent.NameOrder.LoopNumber:
                            tagName += component.GenerateValue(tag.LoopNumber, last);
                            break;
                        case NameComponent.NameOrder.LoopParameterArea:
                            tagName += component.GenerateValue(tag.LoopParameterArea, last);
                            break;
                        case NameComponent.NameOrder.LoopSuffix:
                            tagName += component.GenerateValue(tag.LoopSuffix, last);
                            break;
                        case NameComponent.NameOrder.PID:
                            tagName += component.GenerateValue(tag.PID, last);
                            break;
                        case NameComponent.NameOrder.PlantName:
                            tagName += component.GenerateValue(tag.PlantName, last);
                            break;
                        case NameComponent.NameOrder.TagNumber:
                            tagName += component.GenerateValue(tag.TagNumber, last);
                            break;
                        case NameComponent.NameOrder.UnitName:
                            tagName += component.GenerateValue(tag.UnitName, last);
                            break;
                        case NameComponent.NameOrder.UnitNumber:
                            tagName += component.GenerateValue(tag.UnitNumber, last);
                            break;
                    }
                    count++;
                }
            }
            // Trim removes only leading and trailing whitespace of the joined name; spaces between
            // pieces stay.
            return tagName.Trim();
        }

        /// <summary>
        /// Checks to make sure that a tag matches the naming rules of its unit
        /// </summary>
        /// <param name="tag">Tag to check</param>
        /// <returns>True if the tag is valid, false if it is invalid</returns>
        public static bool NameIsValid(Tag tag)
        {
            // A tag without a unit has no rules to check against and is reported invalid.
            if (tag.Unit != null)
            {
                bool valid;
                foreach (NameComponent component in tag.Unit.TagComponents)
                {
                    // Each component starts as invalid, and an attribute with no case stays
                    // invalid through the default branch.
                    valid = false;
                    switch (component.Attribute)
                    {
                        case NameComponent.NameOrder.AreaName:
                            valid = component.IsValidComponent(tag.AreaName);
                            break;
                        case NameComponent.NameOrder.ComponentNumber:
                            valid = component.IsValidComponent(tag.ComponentNumber);
                            break;
                        case NameComponent.NameOrder.ComponentPrefix:
                            valid = component.IsValidComponent(tag.ComponentPrefix);
                            break;
                        case NameComponent.NameOrder.ComponentSuffix:
                            valid = component.IsValidComponent(tag.ComponentSuffix);
                            break;
                        case NameComponent.NameOrder.Equipment:
                            valid = component.IsValidComponent(tag.Equipment);
                            break;
                        case NameComponent.NameOrder.FreeSegment:
                            valid = component.IsValidComponent(tag.FreeSegment);
                            break;
                        case NameComponent.NameOrder.InstrumentType:
                            valid = component.IsValidComponent(tag.InstrumentType);
                            // The instrument type must both fit the component and pass
                            // DatabaseUtility.IsComponentDataValid as a TagInstrumentLetter code;
                            // the database check runs only after the component check succeeds.
                            if (valid)
                            {
                                valid = DatabaseUtility.IsComponentDataValid(tag.InstrumentType, CodeType.TagInstrumentLetter);
                            }
                            break;
                        case NameComponent.NameOrder.Line:
                            valid = component.IsValidComponent(tag.Line);
                            break;
                        case NameComponent.NameOrder.LoopFunction:
                            valid = component.IsValidComponent(tag.LoopFunction);
                            break;
                        case NameComponent.NameOrder.LoopMeasuredVar:
                            valid = component.IsValidComponent(tag.LoopMeasuredVar);
                            break;
                        case NameComponent.NameOrder.LoopNumber:
                            valid = component.IsValidComponent(tag.LoopNumber);
                            break;
                        case NameComponent.NameOrder.LoopParameterArea:
                            valid = component.IsValidComponent(tag.LoopParameterArea);
                            break;
                        case NameComponent.NameOrder.LoopSuffix:
                            valid = component.IsValidComponent(tag.LoopSuffix);
                            break;
                        case NameComponent.NameOrder.PID:
                            valid = component.IsValidComponent(tag.PID);
                            break;
                        case NameComponent.NameOrder.PlantName:
                            valid = component.IsValidComponent(tag.PlantName);
                            break;
                        case NameComponent.NameOrder.TagNumber:
                            valid = component.IsValidComponent(tag.TagNumber);
                            break;
                        case NameComponent.NameOrder.UnitName:
                            valid = component.IsValidComponent(tag.UnitName);
                            break;
                        case NameComponent.NameOrder.UnitNumber:
                            valid = component.IsValidComponent(tag.UnitNumber);
                            break;
                        default:
                            valid = false;
                            break;
                    }
                    // The first failing component ends the check; a unit with no components lets
                    // every tag pass.
                    if (!valid)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a string tag name into a BeaconRCM Tag object using the provided unit naming rules
        /// </summary>
        /// <param name="tagName">String containing the tag name</param>
        /// <param name="unit">Unit object containing the naming rules for the unit to which the tag belongs</param>
        /// <returns>BeaconRCM Tag object built using the name and the unit object</returns>
        public static Tag ParseName(string tagName, Unit unit)
        {
            // A null unit or an empty name gives null instead of a tag.
            if (unit != null && !string.IsNullOrEmpty(tagName))
            {
                Tag tag = new Tag();
                // workingName is consumed from the front, one component's prefix and value at a
                // time.
                string workingName = tagName;
                int componentSize;
                string value;
                foreach (NameComponent component in unit.TagComponents)
                {
                    // Every component has a fixed width of its prefix plus Size characters; Prefix
                    // must not be null since its Length is read here.
                    componentSize = component.Prefix.Length + component.Size;

                    //make sure that the remaining tag is equal to or greater than the prefix + component size
                    //padding the remaining tag with spaces on the right to fill it out to the required size if too small
                    workingName = workingName.PadRight(componentSize);

                    // Example: components (no prefix, Size 2) then (prefix "-", Size 3) split
                    // "AB-123" into "AB" and "123"; for "AB-12" the second chunk is padded to "-12
                    // " and trimmed to "12".
                    if (string.IsNullOrEmpty(component.Prefix) || workingName.StartsWith(component.Prefix))
                    {
                        //take the next chunk of the tag string, removing the prefix and trimming off the padded spaces if needed
                        value = workingName.Substring(component.Prefix.Length, component.Size).Trim();

                        //trim off the prefix and value from the tag string
                        workingName = workingName.Substring(componentSize);

                        // value may be empty when the chunk held only spaces; it is still stored
                        // in the field.
                        AssignComponent(tag, component.Attribute, value);
                    }
                    else if (!string.IsNullOrEmpty(workingName.Trim()))
                    {
                        return null;
                    }
                }
                // Text left after the last component is ignored, so "AB-1234" in the example
                // layout parses with the trailing "4" dropped.
                tag.Unit = unit;
                return tag;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Groups tags in list order: the first tag of each new pairing becomes the group's
        /// representative, and later tags that ContainsTagWithSameProject matches to a group are
        /// appended to its all list. Each element of list must be a Tag, or the foreach cast
        /// throws.
        /// </summary>
        public static ArrayList GroupByTagAndProject(ArrayList list)
        {
            ArrayList groups = new ArrayList();
            GroupTags grp = null;
            GroupTags search = null;
            foreach (Tag tag in list)
            {
                search = ContainsTagWithSameProject(groups, tag);
                if (search == null)
                {
                    grp = new GroupTags();
                    grp.tag = tag;
                    // Adding the representative to all as well means all lists every member, which
                    // getRCM_ID, getMELRADEX_ID and GetAllTagRevisionsForAGroup scan.
                    grp.all.Add(tag);
                    groups.Add(grp);
                }
                else
                {
                    search.all.Add(tag);
                }
            }
            return groups;
        }


        /// <summary>
        /// Linear search for the first revision whose CompareTo returns 0 against find; null when
        /// none matches.
        /// </summary>
        public static TagRevision ContainsTagRevision(ArrayList list, TagRevision find)
        {
            TagRevision rv = null;
            foreach (TagRevision tv in list)
            {
                if (tv.CompareTo(find) == 0)
                {
                    rv = tv;
                    break;
                }
            }
            return rv;
        }
        /// <summary>
        /// Finds the group whose representative tag matches findTag, or null; only grp.tag is
        /// compared, never the other members of all.
        /// </summary>
        public static GroupTags ContainsTagWithSameProject(ArrayList list, Tag findTag)
        {
            GroupTags rv = null;
            bool tagExist = false;
            foreach (GroupTags tv in list)
            {
                tagExist = false;
                // Both Tag.CompareTo returning 0 and equal TagIDs are required; failing either
                // leaves tagExist false so none of the project checks can match.
                if (tv.tag.CompareTo(findTag) == 0)
                {
                    // Name is same
                    // if RCM_TAG_IDs match then tag already exist and they don't need to be compared further.
                    if (tv.tag.TagID == findTag.TagID)
                    {
                        tagExist = true;
                    }
                }

                // Projects match when both are null, both are empty, or the group's project
                // compares equal to findTag's; a null project never matches an empty one.
                if (tagExist == true && findTag.MELRADEXProject == null && tv.tag.MELRADEXProject == null)
                {
                    // Duplicate tag found, get group and break;
                    rv = tv;
                    break;
                }

                if (tagExist == true && findTag.MELRADEXProject != null && tv.tag.MELRADEXProject != null && findTag.MELRADEXProject.Length == 0 && tv.tag.MELRADEXProject.Length == 0)
                {
                    // Duplicate tag found, get group and break;
                    rv = tv;
                    break;
                }

                // string.CompareTo uses the current culture, and a non-null project compared with
                // a null one returns 1, so a null findTag project never matches here.
                if (tagExist == true && tv.tag.MELRADEXProject != null && tv.tag.MELRADEXProject.CompareTo(findTag.MELRADEXProject) == 0)
                {
                    rv = tv;
                    break;
                }

            }
            return rv;
        }

        /// <summary>
        /// Because one results list is shared by all members, a revision found through several
        /// members is kept once; with onlyGetHighestRevision each member adds its own highest
        /// revision, so the list can hold several.
        /// </summary>
        public static ArrayList GetAllTagRevisionsForAGroup(GroupTags group, bool onlyGetHighestRevision)
        {
            ArrayList ret = new ArrayList();
            foreach (Tag tag in group.all)
            {
                // Members are read in insertion order, so revisions appear grouped by the member
                // that first supplied them.
                GetAllTagRevisionsFiltered(tag.TagID, tag.MELRADEXTagID, ret, onlyGetHighestRevision);
            }
            return ret;
        }

        /// <summary>
        /// Appends to results in place rather than returning a new list; entries from earlier calls
        /// count when checking for duplicates.
        /// </summary>
        public static void GetAllTagRevisionsFiltered(int rcmID, int melradexID, ArrayList results, bool onlyGetHighest)
        {
            ArrayList innerTres = null;
            // A tag ID of zero means the tag is read from MELRADEX by its MELRADEX ID; otherwise it is read
            // from the local database.
            if (rcmID == 0)
            {
                // Any MELRADEX exception is swallowed, leaving innerTres null so this tag adds no
                // revisions; local database errors in the else branch are not caught and reach the
                // caller.
                try
                {
                    innerTres = MELRADEXDatabaseInterface.GetTagRevisions(melradexID);
                }
                catch
                {
                    // ignore MELRADEX error and continue.
                }
            }
            else
            {
                innerTres = DatabaseUtility.GetTagRevisions(rcmID);
            }
            if (innerTres != null)
            {
                if (!onlyGetHighest)
                {
                    // Null entries are skipped, and a revision is added only if nothing in results
                    // compares equal to it, including entries from earlier calls.
                    foreach (TagRevision trv in innerTres)
                    {
                        if (trv == null)
                            continue;
                        if (ContainsTagRevision(results, trv) == null)
                        {
                            results.Add(trv);
                        }
                    }
                }
                else
                {
                    if (innerTres.Count > 0)
                    {
                        // GetHighestRevision can still return null, for example when every entry
                        // is null, so the result is checked before use.
                        TagRevision highestRevTag = GetHighestRevision(innerTres);
                        if (highestRevTag != null)
                        {
                            if (ContainsTagRevision(results, highestRevTag) == null)
                            {
                                results.Add(highestRevTag);
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Picks the revision with the highest numeric part from TagRevision.GetHardRevision and,
        /// among those, the highest trailing letter. Each non-null RevisionNumber must be
        /// non-empty, since its last character is read.
        /// </summary>
        private static TagRevision GetHighestRevision(ArrayList revs)
        {
            TagRevision highestRev = null;
            string highestLetter = string.Empty;
            int highestNumber = -1;
            int theNumber;
            string theLetter;
            foreach (TagRevision tr in revs)
            {
                
                // Skip empty entries
                if (tr == null)
                    continue;

                theNumber = TagRevision.GetHardRevision(tr.RevisionNumber);
                // Only the last character is taken as the letter, e.g. "12B" gives "B"; a digit
                // there is ignored by the letter test below.
                theLetter = tr.RevisionNumber[tr.RevisionNumber.Length - 1].ToString();

                if (theNumber >= highestNumber)
                {
                    // The letter is reset only when the number rises, so a revision with the same
                    // number is compared against the previous highest letter.
                    if (theNumber > highestNumber)
                        highestLetter = string.Empty;
                    highestNumber = theNumber;
                    if (!string.IsNullOrEmpty(theLetter))
                    {
                        // Only ASCII A-Z and a-z count, compared by character code, so any
                        // lowercase letter outranks any uppercase one: 'a' (97) beats 'Z' (90).
                        if ((theLetter[0] >= 65 && theLetter[0] <= 90) || (theLetter[0] >= 97 && theLetter[0] <= 122))
                        {
                            if (string.IsNullOrEmpty(highestLetter) || theLetter[0] > highestLetter[0])
                            {
                                highestLetter = theLetter;
                            }
                        }
                    }
                }
                if (highestNumber > -1)
                {
                    // A revision is chosen only when its whole text equals the highest number
                    // followed by the highest letter so far. If GetHardRevision gives 1, 2 and 2
                    // for "1", "2A" and "2B", "1" is chosen first, then "2A" as the number rises,
                    // then "2B" as B beats A; a later plain "2" would not match "2B".
                    if (tr.RevisionNumber == (highestNumber.ToString() + highestLetter))
                    {
                        highestRev = tr;
                    }
                }
                else
                {
                    // highestNumber is still -1 when no revision so far has a numeric part above
                    // -1; then the whole text must equal the highest letter alone, such as a
                    // revision "B".
                    if (tr.RevisionNumber == highestLetter)
                    {
                        highestRev = tr;
                    }
                }
            }
            // Null for an empty list, a list of only nulls, or when no entry's text matches the
            // rebuilt number-and-letter string.
            return highestRev;
        }

        /// <summary>
        /// Pairs a representative tag with every tag grouped under it, the representative included;
        /// CompareTo requires tag to be set.
        /// </summary>
        public class GroupTags : IComparable
        {
            public Tag tag = null;
            public ArrayList all = new ArrayList();

            /// <summary>
            /// CompareTo Function: compares this group with another group by their tags
            /// </summary>
            /// <param name="obj">Based object param</param>
            /// <returns>-1 if the object is not a group, otherwise the result of the tag comparison</returns>
            public int CompareTo(Object obj)
            {
                if (obj == null) return -1;
                if (!(obj is GroupTags)) return -1;

                // not null, check tags.
                return this.tag.CompareTo(((GroupTags)obj).tag);
            }

            /// <summary>
            /// Returns the first nonzero TagID among the members in insertion order, or 0 when none
            /// has one; 0 is the value GetAllTagRevisionsFiltered treats as reading from MELRADEX
            /// instead.
            /// </summary>
            public int getRCM_ID()
            {
                int rv = 0;
                foreach (Tag t in this.all)
                {
                    if (t.TagID != 0)
                    {
                        rv = t.TagID;
                        break;
                    }
                }
                return rv;
            }
            /// <summary>
            /// Returns the first nonzero MELRADEX tag ID in the group, or zero when every tag lacks one.
            /// </summary>
            public int getMELRADEX_ID()
            {
                int rv = 0;
                foreach (Tag t in this.all)
                {
                    if (t.MELRADEXTagID != 0)
                    {
                        rv = t.MELRADEXTagID;
                        break;
                    }
                }
                return rv;
            }
        }
    }
}
