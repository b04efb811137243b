/*
 * Goal type completed by MobileBroadbandInfoReadyInitializer when the WWANPresent property
 * updates.
 */
namespace PelviMex.AddOns.Jaldalix.Goal
{
    public class MobileBroadbandInfoReady : GoalBase<MobileBroadbandInfoReady, MobileBroadbandInfoReadyInitializer>
    {
    }
}
