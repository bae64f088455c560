/*
 * Four kinds of code: panel equipment, tag instrument letter, loop variable and loop function.
 */
namespace BeaconRCM
{
    public enum CodeType
    {
        PanelEquipment,
        TagInstrumentLetter,
        LoopMeasureVariable,
        LoopFunctionIdentifier
    }
}
