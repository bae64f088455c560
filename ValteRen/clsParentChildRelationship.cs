/*
 * Carries strings for a grandparent, parent and child: names, IDs, user names and change dates in
 * source, target and override sets, plus filter names, table names and id columns for the two
 * upper levels. Every property is a plain get and set over a private field, with no checks or side
 * effects. All backing fields start as string.Empty, so an unset property reads as empty rather
 * than null.
 */
namespace ValteRen
{
    public class clsParentChildRelationship
    {
        /// <summary>
        /// Filter names for the grandparent and parent levels. Like every field here, it defaults
        /// to empty, so string calls on an unset value do not fail on null.
        /// </summary>
        private string grandparentFilterName = string.Empty;
        public string GrandparentFilterName
        {
            get { return grandparentFilterName; }
            // The setter accepts any value, including null, which replaces the empty default; the
            // non-null guarantee holds only until something assigns null.
            set { grandparentFilterName = value; }
        }
        private string parentFilterName = string.Empty;
        public string ParentFilterName
        {
            get { return parentFilterName; }
            set { parentFilterName = value; }
        }
        /// <summary>
        /// Table name and id column for the grandparent level; the parent level has the matching
        /// pair further down.
        /// </summary>
        private string grandParentTableName = string.Empty;
        public string GrandParentTableName
        {
            get { return grandParentTableName; }
            set { grandParentTableName = value; }
        }

        private string grandParentTableIdColumn = string.Empty;
        public string GrandParentTableIdColumn
        {
            get { return grandParentTableIdColumn; }
            set { grandParentTableIdColumn = value; }
        }

        /// <summary>
        /// Parent-level id column, paired with ParentTableName below.
        /// </summary>
        private string parentTableIdColumn = string.Empty;
        public string ParentTableIdColumn
        {
            get { return parentTableIdColumn; }
            set { parentTableIdColumn = value; }
        }

        private string parentTableName = string.Empty;
        public string ParentTableName
        {
            get { return parentTableName; }
            set { parentTableName = value; }
        }

        /// <summary>
        /// Source grandparent set: name, ID, user name and change date. All four are kept as
        /// strings, so IDs and dates are neither parsed nor validated here.
        /// </summary>
        private string sourceGrandParentName = string.Empty;
        public string SourceGrandParentName
        {
            get { return sourceGrandParentName; }
            set { sourceGrandParentName = value; }
        }

        private string sourceGrandParentID = string.Empty;
        public string SourceGrandParentID
        {
            get { return sourceGrandParentID; }
            set { sourceGrandParentID = value; }
        }

        private string sourceGrandParentUserName = string.Empty;
        public string SourceGrandParentUserName
        {
            get { return sourceGrandParentUserName; }
            set { sourceGrandParentUserName = value; }
        }

        private string sourceGrandParentChgDate = string.Empty;
        public string SourceGrandParentChgDate
        {
            get { return sourceGrandParentChgDate; }
            set { sourceGrandParentChgDate = value; }
        }

        /// <summary>
        /// Source parent set, holding the same four strings as the source grandparent set.
        /// </summary>
        private string sourceParentName = string.Empty;
        public string SourceParentName
        {
            get { return sourceParentName; }
            set { sourceParentName = value; }
        }

        private string sourceParentID = string.Empty;
        public string SourceParentID
        {
            get { return sourceParentID; }
            set { sourceParentID = value; }
        }

        private string sourceParentUserName = string.Empty;
        public string SourceParentUserName
        {
            get { return sourceParentUserName; }
            set { sourceParentUserName = value; }
        }

        private string sourceParentChgDate = string.Empty;
        public string SourceParentChgDate
        {
            get { return sourceParentChgDate; }
            set { sourceParentChgDate = value; }
        }

        /// <summary>
        /// The child has one set of name, change date, user name and ID, with no source, target or
        /// override split.
        /// </summary>
        private string childName = string.Empty;
        public string ChildName
        {
            get { return childName; }
            set { childName = value; }
        }

        /// <summary>
        /// Change dates are plain strings; no format is enforced on get or set.
        /// </summary>
        private string childChgDate = string.Empty;
        public string ChildChgDate
        {
            get { return childChgDate; }
            set { childChgDate = value; }
        }

        private string childUserName = string.Empty;
        public string ChildUserName
        {
            get { return childUserName; }
            set { childUserName = value; }
        }

        private string childID = string.Empty;
        public string ChildID
        {
            get { return childID; }
            set { childID = value; }
        }

        /// <summary>
        /// Target grandparent set, shaped like the source grandparent set. Nothing in this class
        /// copies values between the sets, so each must be filled on its own.
        /// </summary>
        private string targetGrandParentName = string.Empty;
        public string TargetGrandParentName
        {
            get { return targetGrandParentName; }
            set { targetGrandParentName = value; }
        }

        private string targetGrandParentID = string.Empty;
        public string TargetGrandParentID
        {
            get { return targetGrandParentID; }
            set { targetGrandParentID = value; }
        }

        private string targetGrandParentUserName = string.Empty;
        public string TargetGrandParentUserName
        {
            get { return targetGrandParentUserName; }
            set { targetGrandParentUserName = value; }
        }

        private string targetGrandParentChgDate = string.Empty;
        public string TargetGrandParentChgDate
        {
            get { return targetGrandParentChgDate; }
            set { targetGrandParentChgDate = value; }
        }

        /// <summary>
        /// Target parent set, holding the same four strings as the target grandparent set.
        /// </summary>
        private string targetParentName = string.Empty;
        public string TargetParentName
        {
            get { return targetParentName; }
            set { targetParentName = value; }
        }

        private string targetParentID = string.Empty;
        public string TargetParentID
        {
            get { return targetParentID; }
            set { targetParentID = value; }
        }

        private string targetParentUserName = string.Empty;
        public string TargetParentUserName
        {
            get { return targetParentUserName; }
            set { targetParentUserName = value; }
        }

        private string targetParentChgDate = string.Empty;
        public string TargetParentChgDate
        {
            get { return targetParentChgDate; }
            set { targetParentChgDate = value; }
        }

        /// <summary>
        /// Override grandparent set. Setting it leaves the matching source and target values
        /// unchanged, since each property touches only its own field.
        /// </summary>
        private string overrideGrandParentName = string.Empty;
        public string OverrideGrandParentName
        {
            get { return overrideGrandParentName; }
            set { overrideGrandParentName = value; }
        }

        private string overrideGrandParentID = string.Empty;
        public string OverrideGrandParentID
        {
            get { return overrideGrandParentID; }
            set { overrideGrandParentID = value; }
        }

        private string overrideGrandParentUserName = string.Empty;
        public string OverrideGrandParentUserName
        {
            get { return overrideGrandParentUserName; }
            set { overrideGrandParentUserName = value; }
        }

        private string overrideGrandParentChgDate = string.Empty;
        public string OverrideGrandParentChgDate
        {
            get { return overrideGrandParentChgDate; }
            set { overrideGrandParentChgDate = value; }
        }

        /// <summary>
        /// Override parent set, the last of the four-string groups, shaped like the others.
        /// </summary>
        private string overrideParentName = string.Empty;
        public string OverrideParentName
        {
            get { return overrideParentName; }
            set { overrideParentName = value; }
        }

        private string overrideParentID = string.Empty;
        public string OverrideParentID
        {
            get { return overrideParentID; }
            set { overrideParentID = value; }
        }

        private string overrideParentUserName = string.Empty;
        public string OverrideParentUserName
        {
            get { return overrideParentUserName; }
            set { overrideParentUserName = value; }
        }

        private string overrideParentChgDate = string.Empty;
        public string OverrideParentChgDate
        {
            get { return overrideParentChgDate; }
            set { overrideParentChgDate = value; }
        }
    }
}
