// The deleted-state values the search filters leave out (SearchFilterLoop: Deleted_State of LOOP;
// SearchFilterTag: Deleted of TAG), written from their uses over DatabaseUtilityConstant.DeletedState:
// 0 is a live row, 1 a deleted row whose name is free for reuse, 2 and 3 deleted rows that stay out.
namespace BeaconRCM
{
    public enum statusType
    {
        changedDeleted = (int)DatabaseUtilityConstant.DeletedState.DeletedFreeForUse,
        newDeleted = (int)DatabaseUtilityConstant.DeletedState.DeletedNeverReuse,
        originalDeleted = (int)DatabaseUtilityConstant.DeletedState.DeletedMELRADEXRejected
    }

    public enum DeleteFlag
    {
        NotApplicable = (int)DatabaseUtilityConstant.DeletedState.DeletedMELRADEXRejected,
        TemporarilyDeleted = (int)DatabaseUtilityConstant.DeletedState.DeletedNeverReuse,
        ReuseableDeleted = (int)DatabaseUtilityConstant.DeletedState.DeletedFreeForUse
    }
}
