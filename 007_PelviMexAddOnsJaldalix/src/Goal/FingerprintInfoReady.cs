/*
 * Goal type completed by FingerprintInfoReadyInitializer once all three fingerprint properties
 * have reported.
 */
namespace PelviMex.AddOns.Jaldalix.Goal
{
    public class FingerprintInfoReady : GoalBase<FingerprintInfoReady, FingerprintInfoReadyInitializer>
    {
    }
}
