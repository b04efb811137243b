/*
 * Named UI themes; Dark and DARK are separate members with distinct values.
 */
namespace meldanix.models.properties
{
    public enum Theme
    {
        classic, 
        ice,
        icebank,
        Default,
        Dark,
        DARK,
        BLACK,
        GREEN_YELLOW
    }

}
